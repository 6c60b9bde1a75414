// Part of the stand-in for the PelveTix platform, which is not here: builds a menu from the menu
// layers of the container and keeps what the signed-in user may see (policy and custom check).
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Routing;
using Microsoft.Extensions.Logging;
using PelveTix.Shared.Server.Configuration;
using PelveTix.Shared.Server.Services.Menu;

namespace PelveTix.Base.Server.Services;

/// <summary>A visible node of a built menu: a link (Url) or a sub menu (Children).</summary>
public class MenuViewNode
{
    public string Title { get; set; }
    public string Url { get; set; }
    public string ItemClass { get; set; }
    public string HtmlPrepend { get; set; }
    public bool IsSubMenu { get; set; }
    public List<MenuViewNode> Children { get; set; } = new List<MenuViewNode>();
}

/// <summary>URLs of controller actions for the current request (area route values work).</summary>
public class MenuUrlBuilder : IMenuUrlBuilder
{
    private readonly LinkGenerator _linkGenerator;
    private readonly HttpContext _httpContext;

    public MenuUrlBuilder(LinkGenerator linkGenerator, HttpContext httpContext)
    {
        _linkGenerator = linkGenerator;
        _httpContext = httpContext;
    }

    /// <summary>The action's path; "#" when no route reaches it.</summary>
    public string Action(string action, string controller, object routeValues)
    {
        return _linkGenerator.GetPathByAction(_httpContext, action, controller, routeValues) ?? "#";
    }
}

public class MenuService
{
    private readonly ConfigurationItemsContainer _container;
    private readonly IAuthorizationService _authorizationService;
    private readonly LinkGenerator _linkGenerator;
    private readonly ILogger<MenuService> _logger;

    public MenuService(ConfigurationItemsContainer container, IAuthorizationService authorizationService, LinkGenerator linkGenerator, ILogger<MenuService> logger)
    {
        _container = container;
        _authorizationService = authorizationService;
        _linkGenerator = linkGenerator;
        _logger = logger;
    }

    /// <summary>
    /// Every layer applicable to the menu applied in LayerOrder to a root sub menu; then only the
    /// nodes the user passes (policy, custom check), sub menus without visible items left out.
    /// </summary>
    public async Task<List<MenuViewNode>> GetMenuAsync(HttpContext httpContext, string menuIdentifier)
    {
        var root = new SubMenu(menuIdentifier);
        var urlBuilder = new MenuUrlBuilder(_linkGenerator, httpContext);
        foreach (MenuLayerBase layer in _container.MenuLayers.Where(x => x.IsApplicableForMenuIdentifier(menuIdentifier)).OrderBy(x => x.LayerOrder))
        {
            layer.Apply(root, urlBuilder);
        }

        return await GetVisibleChildrenAsync(root, httpContext);
    }

    // Local methods
    private async Task<List<MenuViewNode>> GetVisibleChildrenAsync(SubMenu subMenu, HttpContext httpContext)
    {
        var nodes = new List<MenuViewNode>();
        foreach (MenuNode child in subMenu.Children)
        {
            if (!await IsAllowedAsync(child, httpContext))
            {
                continue;
            }

            var node = new MenuViewNode { Title = child.Title, ItemClass = child.ItemClass };
            if (child is SubMenu childSubMenu)
            {
                node.IsSubMenu = true;
                node.HtmlPrepend = childSubMenu.HtmlPrepend;
                node.Children = await GetVisibleChildrenAsync(childSubMenu, httpContext);
                if (node.Children.Count == 0)
                {
                    continue;
                }
            }
            else
            {
                node.Url = ((MenuItem)child).Url;
            }

            nodes.Add(node);
        }

        return nodes;
    }

    private async Task<bool> IsAllowedAsync(MenuNode node, HttpContext httpContext)
    {
        try
        {
            if (node.PolicyName != null && !(await _authorizationService.AuthorizeAsync(httpContext.User, node.PolicyName)).Succeeded)
            {
                return false;
            }

            return node.CustomAccessCheck == null || node.CustomAccessCheck(httpContext.User, httpContext, httpContext.RequestServices);
        }
        catch (Exception ex)
        {
            _logger.LogWarning(ex, "Menu item {Title} hidden: its access check failed", node.Title);
            return false;
        }
    }
}
