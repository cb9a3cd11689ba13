// Stand-in for the Ixtetor.Galralin framework: its services, the page layout, the permission check (a name is
// granted when the configuration lists it under Permissions) and a failed validation answered as 400.
using System.ComponentModel.DataAnnotations;
using System.Security.Claims;
using Ixtetor.Galralin.AspNetCore.Mvc.UI.Layout;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.Filters;
using Microsoft.Extensions.Configuration;

namespace Microsoft.Extensions.DependencyInjection
{
    public static class GalralinServiceCollectionExtensions
    {
        public static IServiceCollection AddGalralin(this IServiceCollection services) => services
            .AddScoped<IPageLayout, PageLayout>()
            .AddSingleton<IAuthorizationService, ConfigurationAuthorizationService>()
            .Configure<MvcOptions>(options => options.Filters.Add<ValidationExceptionFilter>());
    }

    public class ValidationExceptionFilter : IExceptionFilter
    {
        public void OnException(ExceptionContext context) =>
            context.Result ??= context.Exception is ValidationException e ? new BadRequestObjectResult(e.Message) : null;
    }
}

namespace Microsoft.AspNetCore.Authorization
{
    public class ConfigurationAuthorizationService(IConfiguration configuration) : IAuthorizationService
    {
        public Task<AuthorizationResult> AuthorizeAsync(ClaimsPrincipal user, object resource, IEnumerable<IAuthorizationRequirement> requirements) =>
            Task.FromResult(AuthorizationResult.Success());

        public Task<AuthorizationResult> AuthorizeAsync(ClaimsPrincipal user, object resource, string policyName) =>
            Task.FromResult(configuration.GetSection("Permissions").Get<string[]>().Contains(policyName)
                ? AuthorizationResult.Success() : AuthorizationResult.Failed());
    }

    public static class GalralinAuthorizationServiceExtensions
    {
        public static async Task<bool> IsGrantedAsync(this IAuthorizationService authorization, string name) =>
            (await authorization.AuthorizeAsync(null, null, name)).Succeeded;
    }
}

namespace Ixtetor.Galralin.AspNetCore.Mvc.UI.Layout
{
    public interface IPageLayout
    {
        PageContent Content { get; }
    }

    public class PageLayout : IPageLayout
    {
        public PageContent Content { get; } = new();
    }

    public class PageContent
    {
        public string Title { get; set; }
        public string MenuItemName { get; set; }
    }
}
