/*
 * Rewrites URLs in CMS rich text and in single links so that they resolve outside the CMS. Upload
 * paths get the configured domain prefixed. Links carrying an n2page node ID become either a
 * configured routing URL or a ContentBase route with that ID. Absolute http, https and ftp URLs
 * are returned unchanged.
 */
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace PelveTix.VendorExtraNet.Server.Areas.VendorExtraNet.Code.N2;

public class N2RichTextUrlFixer
{
    private readonly string _domain;
    private readonly IDictionary<string, string> _specificNodeIdRoutingUrls;

    public N2RichTextUrlFixer(string domain, IDictionary<string, string> specificNodeIdRoutingUrls)
    {
        _domain = domain;
        _specificNodeIdRoutingUrls = specificNodeIdRoutingUrls;
    }

    public string FixCmsRichTextUrls(string richTextContent)
    {
        // This runs before FixContentUrls. With a non-empty domain, the prefixed upload paths no
        // longer start with "/", so the regex pass skips them.
        string newRichTextContent = richTextContent.Replace("=\"/upload/", $"=\"{_domain}/upload/");

        newRichTextContent = FixContentUrls(newRichTextContent);

        return newRichTextContent;
    }

    public string FixContentUrl(string url)
    {
        return FixContentUrl2(url);
    }

    public string FixImageUrl(string url)
    {
        string result = url;

        if (url.StartsWith("/upload/"))
        {
            result = _domain + url;
        }

        return result;
    }

    protected string FixContentUrls(string richTextContent)
    {
        Regex regex = new Regex("(?<name>src|href)=\"(?<value>/[^\"]*)\"", RegexOptions.IgnoreCase);
        MatchCollection matches = regex.Matches(richTextContent);

        foreach (Match match in matches)
        {
            string url = match.Groups["value"].Value;
            string newUrl = FixContentUrl2(url);

            if (newUrl != url)
            {
                // Replace swaps every quoted occurrence of the URL, so a link repeated in the
                // content is rewritten on its first match.
                richTextContent = richTextContent.Replace($"\"{url}\"", $"\"{newUrl}\"");
            }
        }

        return richTextContent;
    }

    private string FixContentUrl2(string url)
    {
        if (string.IsNullOrEmpty(url))
        {
            return null;
        }

        if ((url.StartsWith("http://")) || (url.StartsWith("https://")) || (url.StartsWith("ftp://")))
        {
            return url;
        }

        // "/about/news/?n2page=3417" => "3417"
        string nodeIdPrefix = "?n2page=";
        if (!url.Contains(nodeIdPrefix))
        {
            return url;
        }

        int nodeIdStart = url.IndexOf(nodeIdPrefix) + nodeIdPrefix.Length;
        // Everything after the prefix becomes the node ID, so "/a/?n2page=12&x=1" yields "12&x=1".
        string nodeId = url.Substring(nodeIdStart, url.Length - nodeIdStart);

        if (_specificNodeIdRoutingUrls != null)
        {
            // The first key found anywhere in the URL, in the dictionary's enumeration order,
            // wins, and its value is returned as it stands.
            foreach (var keyValuePair in _specificNodeIdRoutingUrls)
            {
                if (url.Contains(keyValuePair.Key))
                {
                    return keyValuePair.Value;
                }
            }
        }

        return "/ContentBase/Index?nodeId=" + nodeId;
    }
}
