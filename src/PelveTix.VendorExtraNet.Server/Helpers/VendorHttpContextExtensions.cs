/*
 * Extension methods on HttpContext store, read and delete two cookies holding a JSON-serialized
 * CurrentVendorInfo and SourceVendorInfo. Each cookie name is the configured cookie prefix plus a
 * fixed suffix, and options come from cookie settings read through AppSettingsHelper on each call.
 * Writers serialize the object and optionally encrypt it with a label matching the cookie. Readers
 * decrypt with that same label and fall back to a new, not-valid instance when the cookie is
 * missing, empty, or does not decrypt with a Success result.
 */
using Microsoft.AspNetCore.Authentication.Cookies;
using Microsoft.AspNetCore.Http;
using PelveTix.Auth.Contract.SharedInterfaces;
using PelveTix.Shared.Core.Helpers.Cryption;
using PelveTix.Shared.Core.SharedImplementations.AuthContract;
using PelveTix.Shared.Server.Configuration;

namespace PelveTix.VendorExtraNet.Server.Helpers;

public static class VendorHttpContextExtensions
{
    private const string CookieCurrentVendorInfo = "CurrentVendorInfo";
    private const string CookieSourceVendorInfo = "SourceVendorInfo";

    // Methods
    public static string GetCurrentVendorInfoCookieName(this HttpContext context)
    {
        CookiesSettings cookieAppSettings = GetCookieAppSettings();
        // With a prefix of "App." the name becomes "App.CurrentVendorInfo". The same prefix must
        // be in effect when reading, writing and deleting, or the calls address different cookies.
        return cookieAppSettings.Prefix + "CurrentVendorInfo";
    }

    public static CurrentVendorInfo GetCurrentVendorInfoCookie(this HttpContext context)
    {
        string cookieName = GetCurrentVendorInfoCookieName(context);
        string value = context.Request.Cookies[cookieName];
        if (!string.IsNullOrEmpty(value))
        {
            // The "CurrentVendorInfo" label must match the one passed to Encrypt in
            // AddCurrentVendorInfoCookie. A null result, or any result type other than Success,
            // skips deserialization.
            AuthCryptionDecryptResult authCryptionDecryptResult = CryptionHelper.TryDecrypt("CurrentVendorInfo", value);
            if ((authCryptionDecryptResult != null) && (authCryptionDecryptResult.Result == AuthCryptionDecryptResultType.Success))
            {
                return JsonConverter.DeserializeObject<CurrentVendorInfo>(authCryptionDecryptResult.DecryptedString!);
            }
        }

        // A default instance has a null id and name and IsValid false, which callers can test
        // instead of handling null.
        return new CurrentVendorInfo();
    }

    public static void AddCurrentVendorInfoCookie(this HttpContext context, CurrentVendorInfo currentVendorInfo, CookieOptions? cookieOptions = null, bool encryptValue = false)
    {
        string text = JsonConverter.SerializeObject(currentVendorInfo);
        // Without explicit options, the cookie expires one minute after the configured expiration
        // span and takes the configured domain, if one is set.
        cookieOptions ??= context.GetCookieOptions();

        // Encryption is off by default, so the cookie then holds plain JSON.
        // GetCurrentVendorInfoCookie returns stored data only when TryDecrypt with the
        // "CurrentVendorInfo" label reports Success.
        string value = encryptValue ? CryptionHelper.Encrypt("CurrentVendorInfo", text) : text;
        string currentVendorInfoCookieName = GetCurrentVendorInfoCookieName(context);
        context.Response.Cookies.Append(currentVendorInfoCookieName, value, cookieOptions);
    }

    public static void DeleteCurrentVendorInfoCookie(this HttpContext context)
    {
        CookieOptions deleteCookieOptions = context.GetDeleteCookieOptions();
        string currentVendorInfoCookieName = context.GetCurrentVendorInfoCookieName();
        // Deletion depends on the delete options carrying the same domain used when the cookie was
        // appended, since browsers match cookies by name, domain and path.
        context.Response.Cookies.Delete(currentVendorInfoCookieName, deleteCookieOptions);
    }

    public static string GetSourceVendorInfoCookieName(this HttpContext context)
    {
        string text = GetCookieAppSettings().Prefix + "SourceVendorInfo";
        return text;
    }

    public static SourceVendorInfo GetSourceVendorInfoCookie(this HttpContext context)
    {
        string sourceVendorInfoCookieName = context.GetSourceVendorInfoCookieName();
        string value = context.Request.Cookies[sourceVendorInfoCookieName];
        if (!string.IsNullOrEmpty(value))
        {
            AuthCryptionDecryptResult authCryptionDecryptResult = CryptionHelper.TryDecrypt("SourceVendorInfo", value);
            // Uses the "SourceVendorInfo" label, matching AddSourceVendorInfoCookie; any failure
            // yields a default SourceVendorInfo with IsValid false.
            if ((authCryptionDecryptResult != null) && (authCryptionDecryptResult.Result == AuthCryptionDecryptResultType.Success))
            {
                return JsonConverter.DeserializeObject<SourceVendorInfo>(authCryptionDecryptResult.DecryptedString!);
            }
        }

        return new SourceVendorInfo();
    }

    public static void AddSourceVendorInfoCookie(this HttpContext context, SourceVendorInfo sourceVendorInfo, CookieOptions? cookieOptions = null, bool encryptValue = false)
    {
        string text = JsonConverter.SerializeObject(sourceVendorInfo);
        cookieOptions ??= context.GetCookieOptions();

        string value = encryptValue ? CryptionHelper.Encrypt("SourceVendorInfo", text) : text;
        string sourceVendorInfoCookieName = GetSourceVendorInfoCookieName(context);
        context.Response.Cookies.Append(sourceVendorInfoCookieName, value, cookieOptions);
    }

    public static void DeleteSourceVendorInfoCookie(this HttpContext context)
    {
        CookieOptions deleteCookieOptions = context.GetDeleteCookieOptions();
        string sourceVendorInfoCookieName = context.GetSourceVendorInfoCookieName();
        context.Response.Cookies.Delete(sourceVendorInfoCookieName, deleteCookieOptions);
    }

    public static CookieOptions GetCookieOptions(this HttpContext context)
    {
        CookiesSettings cookieAppSettings = GetCookieAppSettings();
        CookieOptions cookieOptions = new CookieOptions
        {
            Expires = DateTimeOffset.UtcNow.AddMinutes(cookieAppSettings.ExpirationInMinutes + 1)
        };
        // Domain stays unset when the setting is null or empty, which leaves the cookie host-only.
        if (!string.IsNullOrEmpty(cookieAppSettings.Domain))
        {
            cookieOptions.Domain = cookieAppSettings.Domain;
        }

        return cookieOptions;
    }

    public static CookieOptions GetDeleteCookieOptions(this HttpContext context)
    {
        var cookieAppSettings = GetCookieAppSettings();
        return new CookieOptions()
        {
            Expires = DateTimeOffset.UtcNow.AddYears(-20),
            Domain = cookieAppSettings.Domain
        };
    }

    /// <summary>
    /// Each access creates a new AuthContractJsonConverter instance.
    /// </summary>
    public static IAuthContractJsonConverter JsonConverter => new AuthContractJsonConverter();

    // Local methods
    private static CookiesSettings GetCookieAppSettings()
    {
        var appSettings = AppSettingsHelper.GetAppSettings();
        return appSettings.CookiesSettings;
    }

    private static ChunkingCookieManager CreateChunkManager()
    {
        return new ChunkingCookieManager();
    }
}
