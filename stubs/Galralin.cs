// Stand-in for the Ixtetor.Galralin framework: services, page layout, page model (mapping by Mapster), DTO base types,
// menus, permission check (granted: what configuration lists under Permissions), validation failures as 400.
using System.ComponentModel.DataAnnotations;
using System.Security.Claims;
using Ixtetor.Galralin.AspNetCore.Mvc.UI.Layout;
using Mapster;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc.Filters;
using Microsoft.AspNetCore.Mvc.RazorPages;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Localization;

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
        /// <summary>
        /// Succeeds for any requirement list, unlike ASP.NET Core's DefaultAuthorizationService,
        /// which runs each requirement through its handlers.
        /// </summary>
        public Task<AuthorizationResult> AuthorizeAsync(ClaimsPrincipal user, object resource, IEnumerable<IAuthorizationRequirement> requirements) =>
            Task.FromResult(AuthorizationResult.Success());

        /// <summary>
        /// Grants a policy name only when it is listed under Permissions in configuration, unlike
        /// DefaultAuthorizationService, which resolves the named policy and evaluates it.
        /// </summary>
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

namespace Ixtetor.Galralin.AspNetCore.Mvc.UI.RazorPages
{
    public abstract class GalralinPageModel : PageModel
    {
        protected static class ObjectMapper
        {
            public static TDestination Map<TSource, TDestination>(TSource source) => source.Adapt<TDestination>();
        }

        protected virtual NoContentResult NoContent() => new();
    }
}

namespace Ixtetor.Galralin.Application.Dtos
{
    public class LimitedResultRequestDto
    {
        public const int MaxMaxResultCount = 1000;

        public int MaxResultCount { get; set; } = MaxMaxResultCount;
    }

    public class PagedResultRequestDto : LimitedResultRequestDto;

    public class PagedResultDto<T>(IReadOnlyList<T> items)
    {
        public IReadOnlyList<T> Items { get; } = items;
    }
}

namespace Ixtetor.Galralin.UI.Navigation
{
    public interface IMenuContributor
    {
        Task ConfigureMenuAsync(MenuConfigurationContext context);
    }

    public class MenuConfigurationContext(ApplicationMenu menu, IServiceProvider serviceProvider)
    {
        public ApplicationMenu Menu { get; } = menu;

        public IStringLocalizer GetLocalizer<T>() => serviceProvider.GetRequiredService<IStringLocalizer<T>>();
    }

    public class ApplicationMenu(string name) : ApplicationMenuItem(name, null);

    public class ApplicationMenuItem(string name, string displayName, string url = null, string icon = null, string requiredPermissionName = null)
    {
        public string Name { get; } = name;
        public string DisplayName { get; } = displayName;
        public string Url { get; } = url;
        public string RequiredPermissionName { get; } = requiredPermissionName;
        public ApplicationMenuItemList Items { get; } = [];

        public void AddItem(ApplicationMenuItem item) => Items.Add(item);
    }

    public class ApplicationMenuItemList : List<ApplicationMenuItem>
    {
        public void AddIfNotContains(ApplicationMenuItem item)
        {
            if (!Exists(existing => existing.Name == item.Name))
            {
                Add(item);
            }
        }
    }
}
