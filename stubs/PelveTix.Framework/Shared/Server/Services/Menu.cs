// Part of the stand-in for the PelveTix platform, which is not here: the menu as a plain tree of
// links and sub menus; modules add to it through menu layers.
using System.Security.Claims;
using Microsoft.AspNetCore.Http;

namespace PelveTix.Shared.Server.Services.Menu;

/// <summary>Builds the URL of a controller action (e.g. through IUrlHelper).</summary>
public interface IMenuUrlBuilder
{
    string Action(string action, string controller, object routeValues);
}

/// <summary>A module's changes to a menu; the host applies the layers in <see cref="LayerOrder"/>.</summary>
public abstract class MenuLayerBase
{
    public abstract string LayerHandle { get; }
    public abstract double LayerOrder { get; }
    public abstract bool IsApplicableForMenuIdentifier(string menuIdentifier);
    public abstract void Apply(SubMenu rootNode, IMenuUrlBuilder menuUrlBuilder);
}

/// <summary>A node of the menu: a title, its place, a CSS class and who may see it.</summary>
public abstract class MenuNode
{
    protected MenuNode(string title, double sortOrder, string itemClass)
    {
        Title = title;
        SortOrder = sortOrder;
        ItemClass = itemClass;
    }

    public string Title { get; }
    public double SortOrder { get; }
    public string ItemClass { get; }

    /// <summary>The authorization policy the user must pass; null when none.</summary>
    public string PolicyName { get; private set; }

    /// <summary>An extra check (user, request, services) the user must pass; null when none.</summary>
    public Func<ClaimsPrincipal, HttpContext, IServiceProvider, bool> CustomAccessCheck { get; private set; }

    public MenuNode Policy(string policyName)
    {
        PolicyName = policyName;
        return this;
    }

    public MenuNode RequireCustomAccessCheck(Func<ClaimsPrincipal, HttpContext, IServiceProvider, bool> customAccessCheck)
    {
        CustomAccessCheck = customAccessCheck;
        return this;
    }
}

public class MenuItem : MenuNode
{
    public MenuItem(string title, string url, double sortOrder = default, string itemClass = null)
        : base(title, sortOrder, itemClass)
    {
        Url = url;
    }

    public string Url { get; }
}

public class SubMenu : MenuNode
{
    private readonly List<MenuNode> _children = new List<MenuNode>();

    public SubMenu(string title, double sortOrder = default, string itemClass = null, string htmlPrepend = null)
        : base(title, sortOrder, itemClass)
    {
        HtmlPrepend = htmlPrepend;
    }

    /// <summary>HTML shown before the title (e.g. an icon).</summary>
    public string HtmlPrepend { get; }

    /// <summary>The children by sort order; equal sort orders keep the order they were added in.</summary>
    public IReadOnlyList<MenuNode> Children => _children.OrderBy(x => x.SortOrder).ToList();

    public MenuItem AddLink(string title, string url, double sortOrder = default, string itemClass = null)
    {
        var item = new MenuItem(title, url, sortOrder, itemClass);
        _children.Add(item);
        return item;
    }

    public SubMenu AddSubMenu(string title, double sortOrder = default, string itemClass = null, string htmlPrepend = null)
    {
        var subMenu = new SubMenu(title, sortOrder, itemClass, htmlPrepend);
        _children.Add(subMenu);
        return subMenu;
    }

    public void ClearChildren()
    {
        _children.Clear();
    }
}
