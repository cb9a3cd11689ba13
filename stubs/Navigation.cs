// Stand-in for the Ixtetor.Galralin framework: the menus that the registered contributors build (see _Layout).
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Localization;

namespace Ixtetor.Galralin.UI.Navigation;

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
