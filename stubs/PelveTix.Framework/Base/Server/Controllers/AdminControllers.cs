// Part of the stand-in for the PelveTix platform, which is not here: the admin pages the platform
// hosts for its modules (impersonation, tenant migration, demo data of the active tenant).
using System.Text;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Logging;
using PelveTix.Auth.Contract.Models;
using PelveTix.Base.Server.Auth;
using PelveTix.Base.Server.Code.Impersonate;
using PelveTix.Shared.Core.Data.Demo;
using PelveTix.Shared.Core.Definitions;
using PelveTix.Shared.Core.Models.Auth.InMemory;
using PelveTix.Shared.Core.Models.TenantMigration;
using PelveTix.Shared.Core.Services;
using PelveTix.Shared.Server.Configuration;
using PelveTix.Shared.Server.Helpers;
using PelveTix.Shared.Server.Services;

namespace PelveTix.Base.Server.Controllers;

public class ImpersonateUserViewModel
{
    public string UserId { get; set; }
    public string DisplayText { get; set; }
    public IImpersonateFilter Filter { get; set; }
}

public class TenantMigrationViewModel
{
    public string TenantId { get; set; }
    public List<(string Service, TenantMigrationInfo Info)> Services { get; set; } = new();
    public string Message { get; set; }
    public List<TenantMigrationLogItem> LogItems { get; set; } = new List<TenantMigrationLogItem>();
}

public class DemoDataViewModel
{
    public string TenantId { get; set; }
    public List<IDemoTestDataSetup> Setups { get; set; } = new List<IDemoTestDataSetup>();
    public string Message { get; set; }
    public List<string> Errors { get; set; } = new List<string>();
}

/// <summary>Sign in as another user, among those every impersonate filter offers.</summary>
[Area("Admin")]
[Authorize(Policy = SharedAppConfigDefinition.Policy_Impersonate)]
public class ImpersonateController : Controller
{
    private readonly InMemoryAuthStore _store;
    private readonly IEnumerable<IImpersonateFilter> _filters;
    private readonly IAccountWebAppService _accountWebAppService;

    public ImpersonateController(InMemoryAuthStore store, IEnumerable<IImpersonateFilter> filters, IAccountWebAppService accountWebAppService)
    {
        _store = store;
        _filters = filters;
        _accountWebAppService = accountWebAppService;
    }

    [HttpGet]
    public IActionResult Index()
    {
        return View("~/Views/Admin/Impersonate.cshtml", GetUsers());
    }

    /// <summary>Signs in as the user, as its own sign-in would, then the offering filter's AfterSuccessLogin.</summary>
    [HttpPost]
    public async Task<IActionResult> Index(string userId)
    {
        ImpersonateUserViewModel offered = GetUsers().FirstOrDefault(x => x.UserId == userId);
        AddUpdateAuthInMemoryUserAccountModel account = _store.FindUser(userId)?.Accounts.FirstOrDefault();
        if (offered == null || account == null)
        {
            return RedirectToAction(nameof(Index));
        }

        AccountSignInResult result = await _accountWebAppService.SignInAsync(HttpContext, account.UserName, account.TestPassword);
        if (!result.Succeeded)
        {
            return RedirectToAction(nameof(Index));
        }

        offered.Filter.AfterSuccessLogin(userId, HttpContext);
        return result.TenantIds.Count > 1
            ? RedirectToAction("ChooseTenantSignedIn", "Account", new { area = "" })
            : LocalRedirect(BaseStartup.StartPath);
    }

    // Local methods
    private List<ImpersonateUserViewModel> GetUsers()
    {
        List<AuthCustomFieldModel> customFields = _store.GetUserCustomFields(HttpContext.GetActiveTenantIdCookie());
        var users = new List<ImpersonateUserViewModel>();
        foreach (IImpersonateFilter filter in _filters.OrderBy(x => x.GetSortOrder()))
        {
            var filterParams = new ImpersonateFilterParams { ActiveUsers = _store.Users.Select(ToSharedUser).ToList(), User = User };
            foreach (AuthSharedUserBaseModel user in filter.Filter(filterParams) ?? new List<AuthSharedUserBaseModel>())
            {
                if (!users.Any(x => x.UserId == user.UserId))
                {
                    users.Add(new ImpersonateUserViewModel { UserId = user.UserId, DisplayText = filter.GetImpersonateDisplayOutputString(user, customFields), Filter = filter });
                }
            }
        }

        return users;
    }

    private static AuthSharedUserBaseModel ToSharedUser(AddUpdateAuthInMemoryUserModel user)
    {
        return new AuthSharedUserBaseModel
        {
            UserId = user.UserId,
            DisplayName = user.DisplayName,
            Roles = user.Roles.Select(x => new AuthSharedUserRoleModel { RoleId = x.Id, Name = x.Name }).ToList(),
            CustomFieldWithStringValueModels = user.CustomFieldWithStringValueModels.ToList()
        };
    }
}

/// <summary>Info, export, import and extermination of the active tenant's data, through every ITenantMigrationService.</summary>
[Area("Admin")]
[Authorize(Policy = BaseStartup.Policy_TenantAdmin)]
public class TenantMigrationController : Controller
{
    private readonly IEnumerable<ITenantMigrationService> _services;

    public TenantMigrationController(IEnumerable<ITenantMigrationService> services)
    {
        _services = services;
    }

    [HttpGet]
    public IActionResult Index()
    {
        return ShowPage(null, null);
    }

    [HttpGet]
    public IActionResult Export(string service)
    {
        string tenantId = HttpContext.GetActiveTenantIdCookie();
        ITenantMigrationService migrationService = Find(service);
        if (migrationService == null || string.IsNullOrEmpty(tenantId))
        {
            return NotFound();
        }

        string json = migrationService.Export(tenantId, new TenantMigrationExportFilter());
        return File(Encoding.UTF8.GetBytes(json ?? string.Empty), "application/json", tenantId + "_" + service + ".json");
    }

    /// <summary>Imports the JSON of an export (text or uploaded file) into the active tenant.</summary>
    [HttpPost]
    public async Task<IActionResult> Import(string service, string json, IFormFile file)
    {
        if (file != null && file.Length > 0)
        {
            using var reader = new StreamReader(file.OpenReadStream(), Encoding.UTF8);
            json = await reader.ReadToEndAsync();
        }

        ITenantMigrationService migrationService = Find(service);
        string tenantId = HttpContext.GetActiveTenantIdCookie();
        if (migrationService == null || string.IsNullOrEmpty(tenantId) || string.IsNullOrWhiteSpace(json))
        {
            return ShowPage("Inget att importera.", null);
        }

        TenantMigrationImportResult result = migrationService.Import(tenantId, json);
        return ShowPage(result.Succeeded ? "Importen är klar." : "Importen gav fel.", result.LogItems);
    }

    [HttpPost]
    public IActionResult Exterminate(string service)
    {
        ITenantMigrationService migrationService = Find(service);
        string tenantId = HttpContext.GetActiveTenantIdCookie();
        if (migrationService == null || string.IsNullOrEmpty(tenantId))
        {
            return ShowPage("Ingen aktiv tenant eller tjänst.", null);
        }

        migrationService.Exterminate(tenantId);
        return ShowPage("Tenantens data är borttagna.", null);
    }

    // Local methods
    private ITenantMigrationService Find(string service)
    {
        return _services.FirstOrDefault(x => x.GetType().Name == service);
    }

    private IActionResult ShowPage(string message, List<TenantMigrationLogItem> logItems)
    {
        string tenantId = HttpContext.GetActiveTenantIdCookie();
        var model = new TenantMigrationViewModel { TenantId = tenantId, Message = message, LogItems = logItems ?? new List<TenantMigrationLogItem>() };
        if (!string.IsNullOrEmpty(tenantId))
        {
            model.Services = _services.Select(x => (x.GetType().Name, x.GetInfo(tenantId))).ToList();
        }

        return View("~/Views/Admin/TenantMigration.cshtml", model);
    }
}

/// <summary>Restores the active tenant's demo data (RestoreData of every demo data setup).</summary>
[Area("Admin")]
[Authorize(Policy = BaseStartup.Policy_TenantAdmin)]
public class DemoDataController : Controller
{
    private readonly ConfigurationItemsContainer _container;
    private readonly ILogger<DemoDataController> _logger;

    public DemoDataController(ConfigurationItemsContainer container, ILogger<DemoDataController> logger)
    {
        _container = container;
        _logger = logger;
    }

    [HttpGet]
    public IActionResult Index()
    {
        return ShowPage(null, new List<string>());
    }

    [HttpPost]
    public IActionResult Restore()
    {
        string tenantId = HttpContext.GetActiveTenantIdCookie();
        if (string.IsNullOrEmpty(tenantId))
        {
            return ShowPage("Ingen aktiv tenant.", new List<string>());
        }

        List<string> errors = BaseStartup.RunDemoTestDataSetups(HttpContext.RequestServices, _container, tenantId, restore: true, _logger);
        return ShowPage(errors.Count == 0 ? "Demodata återställda." : "Återställningen gav fel.", errors);
    }

    // Local methods
    private IActionResult ShowPage(string message, List<string> errors)
    {
        var model = new DemoDataViewModel
        {
            TenantId = HttpContext.GetActiveTenantIdCookie(),
            Setups = _container.DemoTestDataSetups.OrderBy(x => x.GetSortOrder()).ToList(),
            Message = message,
            Errors = errors
        };
        return View("~/Views/Admin/DemoData.cshtml", model);
    }
}
