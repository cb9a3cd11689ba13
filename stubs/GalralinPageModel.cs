// Stand-in for the Ixtetor.Galralin framework: a page model with an object mapper (handing on to Mapster) and NoContent().
using Mapster;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.RazorPages;

namespace Ixtetor.Galralin.AspNetCore.Mvc.UI.RazorPages;

public abstract class GalralinPageModel : PageModel
{
    protected static class ObjectMapper
    {
        public static TDestination Map<TSource, TDestination>(TSource source) => source.Adapt<TDestination>();
    }

    protected virtual NoContentResult NoContent() => new();
}
