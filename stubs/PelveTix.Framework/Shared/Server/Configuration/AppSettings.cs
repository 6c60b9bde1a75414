// Part of the stand-in for the PelveTix platform, which is not here: the platform's "AppSettings"
// section (cookies, application URL, auth mode) and how it is read.
using Microsoft.Extensions.Configuration;
using PelveTix.Shared.Core.Configuration;

namespace PelveTix.Shared.Server.Configuration;

public class AppSettings
{
    public const string SectionName = "AppSettings";

    public string ApplicationUrl { get; set; }
    public CookiesSettings CookiesSettings { get; set; } = new CookiesSettings();
    public AuthSettings AuthSettings { get; set; } = new AuthSettings();
}

public class CookiesSettings
{
    /// <summary>Put before the name of every cookie the platform and modules set.</summary>
    public string Prefix { get; set; } = string.Empty;
    public int ExpirationInMinutes { get; set; } = 60;
    private string _domain;

    /// <summary>The cookies' domain; null (no Domain attribute) when not configured or empty, since "domain=" is refused by cookie clients.</summary>
    public string Domain
    {
        get => _domain;
        set => _domain = string.IsNullOrEmpty(value) ? null : value;
    }
}

public class AuthSettings
{
    public AuthModeType AuthModeType { get; set; } = AuthModeType.InMemory;
}

/// <summary>Where users sign in: the in-memory store, or an external identity provider.</summary>
public enum AuthModeType
{
    InMemory,
    External
}

public static class AppSettingsHelper
{
    /// <summary>The "AppSettings" section bound to <see cref="AppSettings"/> (defaults when the section is missing).</summary>
    public static AppSettings GetAppSettings()
    {
        AppSettings appSettings = SettingsHelper.GetConfigurationSection(AppSettings.SectionName).Get<AppSettings>() ?? new AppSettings();
        appSettings.CookiesSettings ??= new CookiesSettings();
        appSettings.AuthSettings ??= new AuthSettings();
        return appSettings;
    }
}
