// Stand-in for the Ixtetor.Galralin framework's tag helpers: plain HTML out; attributes they do not know pass through.
using System.Reflection;
using Microsoft.AspNetCore.Html;
using Microsoft.AspNetCore.Mvc.Rendering;
using Microsoft.AspNetCore.Mvc.ViewFeatures;
using Microsoft.AspNetCore.Razor.TagHelpers;

namespace Ixtetor.Galralin.AspNetCore.Mvc.UI.Bootstrap.TagHelpers
{
    public abstract class GalralinTagHelper(string tagName, string html = "") : TagHelper
    {
        public object Text { get; set; }

        [HtmlAttributeName("asp-for")]
        public ModelExpression For { get; set; }

        [ViewContext]
        public ViewContext ViewContext { get; set; }

        public override void Process(TagHelperContext context, TagHelperOutput output)
        {
            output.TagName = tagName;
            output.TagMode = TagMode.StartTagAndEndTag;
            output.PostContent.AppendHtml(html);
        }
    }

    public static class GalralinTagHelperContentExtensions
    {
        // Text comes plain or localized.
        public static TagHelperContent AppendText(this TagHelperContent content, object text) =>
            text is IHtmlContent html ? content.AppendHtml(html) : content.Append(text?.ToString());

        // A labelled text box, or a select when items are given.
        public static TagHelperContent AppendField(this TagHelperContent content, IHtmlGenerator generator, ViewContext viewContext,
            ModelExplorer property, string name, object label, IEnumerable<SelectListItem> items) =>
            content.AppendHtml("<label>").AppendText(label ?? property.Metadata.PropertyName).AppendHtml(" ").AppendHtml(items == null
                ? generator.GenerateTextBox(viewContext, property, name, property.Model, null, null)
                : generator.GenerateSelect(viewContext, property, null, name, items, false, null)).AppendHtml("</label>");
    }
}

namespace Ixtetor.Galralin.AspNetCore.Mvc.UI.Bootstrap.TagHelpers.Card
{
    [HtmlTargetElement("galralin-card")]
    [HtmlTargetElement("galralin-card-body")]
    public class GalralinCardTagHelper() : GalralinTagHelper("div");
}

namespace Ixtetor.Galralin.AspNetCore.Mvc.UI.Bootstrap.TagHelpers.Grid
{
    [HtmlTargetElement("galralin-row")]
    [HtmlTargetElement("galralin-column")]
    public class GalralinGridTagHelper() : GalralinTagHelper("div");
}

namespace Ixtetor.Galralin.AspNetCore.Mvc.UI.Bootstrap.TagHelpers.Table
{
    [HtmlTargetElement("galralin-table")]
    public class GalralinTableTagHelper() : GalralinTagHelper("table", "<tbody></tbody>");
}

namespace Ixtetor.Galralin.AspNetCore.Mvc.UI.Bootstrap.TagHelpers.Button
{
    [HtmlTargetElement("galralin-button")]
    public class GalralinButtonTagHelper() : GalralinTagHelper("button")
    {
        public string Icon { get; set; }

        public override void Process(TagHelperContext context, TagHelperOutput output)
        {
            base.Process(context, output);
            output.Content.AppendText(Text ?? Icon);
        }
    }
}

namespace Ixtetor.Galralin.AspNetCore.Mvc.UI.Bootstrap.TagHelpers.Form
{
    public class SelectItemsAttribute(string itemsListPropertyName) : Attribute
    {
        public string ItemsListPropertyName { get; } = itemsListPropertyName;
    }

    // A select's options come from the list that the property's [SelectItems] names.
    [HtmlTargetElement("galralin-input")]
    [HtmlTargetElement("galralin-select")]
    public class GalralinInputTagHelper(IHtmlGenerator generator) : GalralinTagHelper(null)
    {
        public object Label { get; set; }

        public override void Process(TagHelperContext context, TagHelperOutput output)
        {
            var model = For.ModelExplorer.Container.Model;
            var list = model.GetType().GetProperty(For.Metadata.PropertyName).GetCustomAttribute<SelectItemsAttribute>()?.ItemsListPropertyName;
            output.TagName = null;
            output.Content.AppendField(generator, ViewContext, For.ModelExplorer, For.Name, Label, !context.TagName.EndsWith("select") ? null
                : list == null ? [] : (IEnumerable<SelectListItem>)model.GetType().GetProperty(list).GetValue(model));
        }
    }
}

namespace Ixtetor.Galralin.AspNetCore.Mvc.UI.Bootstrap.TagHelpers.Modal
{
    // A modal's form: its title, a field for each property of the model but its Id (a select where the page model has
    // <X>LookupListRequired for the property <X>Id), a place for errors and a Save button.
    [HtmlTargetElement("galralin-modal")]
    public class GalralinModalTagHelper(IHtmlGenerator generator) : GalralinTagHelper("form")
    {
        public override void Process(TagHelperContext context, TagHelperOutput output)
        {
            base.Process(context, output);
            output.Attributes.SetAttribute("method", "post");
            output.Content.AppendHtml("<h3>").AppendText(Text).AppendHtml("</h3>");
            var page = ViewContext.ViewData.Model;
            foreach (var property in For.ModelExplorer.Properties.Where(property => property.Metadata.PropertyName != "Id"))
            {
                var name = property.Metadata.PropertyName;
                output.Content.AppendField(generator, ViewContext, property, For.Name + "." + name, null,
                    (IEnumerable<SelectListItem>)page.GetType().GetProperty(name.Replace("Id", "LookupListRequired"))?.GetValue(page));
            }
            output.Content.AppendHtml("<output></output><button>Save</button>").AppendHtml(generator.GenerateAntiforgery(ViewContext));
        }
    }
}

namespace Ixtetor.Galralin.AspNetCore.Mvc.UI.Bundling.TagHelpers
{
    [HtmlTargetElement("galralin-script")]
    public class GalralinScriptTagHelper() : Bootstrap.TagHelpers.GalralinTagHelper("script");
}
