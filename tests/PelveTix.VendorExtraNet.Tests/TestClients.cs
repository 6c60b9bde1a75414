/*
 * Creates clients against the test host and signs them in by posting the login form. Each client
 * keeps cookies, so the session from SignIn carries over to later requests on the same client.
 * SignedIn follows redirects so that it can tell where sign-in ended up.
 */
using System.Net;
using System.Text.RegularExpressions;
using Microsoft.AspNetCore.Mvc.Testing;

namespace PelveTix.VendorExtraNet.Tests;

/// <summary>
/// Clients of the program under test, signed in through /Account/Login as a user would be.
/// </summary>
public static class TestClients
{
    public static HttpClient Anonymous(this AppFixture app, bool followRedirects = false)
    {
        return app.CreateClient(new WebApplicationFactoryClientOptions { AllowAutoRedirect = followRedirects, HandleCookies = true });
    }

    /// <summary>Signs in (password = user name unless given) and fails the test if that did not work.</summary>
    public static async Task<HttpClient> SignedIn(this AppFixture app, string user, string password = null)
    {
        var client = app.Anonymous(followRedirects: true);
        // Without an explicit password, the user name doubles as the password, e.g.
        // SignedIn("alice") posts alice/alice.
        var response = await client.SignIn(user, password ?? user);
        Assert.True(response.StatusCode == HttpStatusCode.OK, $"Sign-in of {user}: {response.StatusCode}");
        // With redirects followed, RequestMessage is the last request made, so landing on the
        // login page means the credentials were refused.
        Assert.DoesNotContain("/Account/Login", response.RequestMessage!.RequestUri!.AbsolutePath);
        return client;
    }

    public static async Task<HttpResponseMessage> SignIn(this HttpClient client, string user, string password)
    {
        var form = new Dictionary<string, string> { ["UserName"] = user, ["Password"] = password };
        // Fetching the page first sets the antiforgery cookie and yields the token that must be
        // posted alongside it.
        var loginPage = await client.GetStringAsync("/Account/Login");
        var token = Regex.Match(loginPage, "name=\"__RequestVerificationToken\"[^>]*value=\"([^\"]+)\"");
        // If the page has no token field, the form is posted without one.
        if (token.Success)
        {
            form["__RequestVerificationToken"] = token.Groups[1].Value;
        }

        return await client.PostAsync("/Account/Login", new FormUrlEncodedContent(form));
    }

    public static Task<HttpResponseMessage> PostForm(this HttpClient client, string url, params (string Key, string Value)[] fields)
    {
        // Fields are tuples rather than a dictionary, so a key may be repeated.
        return client.PostAsync(url, new FormUrlEncodedContent(fields.Select(f => new KeyValuePair<string, string>(f.Key, f.Value))));
    }
}
