using System;

namespace Gizmox.Tests
{
    /// <summary>The started site's address (env SITE_URL, default http://127.0.0.1:8080/), ending in "/".</summary>
    internal static class SiteAddress
    {
        public static readonly string Url = (Environment.GetEnvironmentVariable("SITE_URL") ?? "http://127.0.0.1:8080/").TrimEnd('/') + "/";
    }
}
