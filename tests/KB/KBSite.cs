using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text.RegularExpressions;

namespace Gizmox.Tests.KB
{
    /// <summary>
    /// Talks to KB.aspx the way a browser and the page script do: pages, form post backs and
    /// ASP.NET client callbacks (__CALLBACKID / __CALLBACKPARAM).
    /// </summary>
    internal class KBSite
    {
        public static readonly string Url = SiteAddress.Url + "kb/";

        private readonly HttpClient mobjClient = new HttpClient(new HttpClientHandler() { CookieContainer = new CookieContainer() });

        public string LastUrl;

        public string Get(string strPath)
        {
            HttpResponseMessage objResponse = mobjClient.GetAsync(Url + strPath).Result;
            LastUrl = objResponse.RequestMessage.RequestUri.ToString();
            return objResponse.Content.ReadAsStringAsync().Result;
        }

        public HttpResponseMessage Send(HttpContent objContent, string strPath)
        {
            return mobjClient.PostAsync(Url + strPath, objContent).Result;
        }

        /// <summary>
        /// Posts the page's form back with the given fields (name, value, name, value...).
        /// </summary>
        public string Post(string strPath, params string[] arrFields)
        {
            Dictionary<string, string> objFields = Hidden(Get(strPath));
            for (int i = 0; i < arrFields.Length; i += 2)
            {
                objFields[arrFields[i]] = arrFields[i + 1];
            }
            HttpResponseMessage objResponse = Send(new FormUrlEncodedContent(objFields), strPath);
            LastUrl = objResponse.RequestMessage.RequestUri.ToString();
            return objResponse.Content.ReadAsStringAsync().Result;
        }

        /// <summary>
        /// Runs an editor callback: target is the editor's UniqueID, the argument is what
        /// $.KBEditorArguments builds ("action=...&field=value").
        /// </summary>
        public string Callback(string strPath, string strTarget, string strArgument)
        {
            return Post(strPath, "__CALLBACKID", strTarget, "__CALLBACKPARAM", strArgument);
        }

        /// <summary>
        /// Posts the submit form of the page with an article code and title.
        /// </summary>
        public string PostSubmit(string strPath, string strCode, string strTitle)
        {
            return Post(strPath, "KBView$KBSubmit$KBArticleCode", strCode, "KBView$KBSubmit$KBArticleTitle", strTitle, "KBView$KBSubmit$KBArticleCreate", "Create");
        }

        /// <summary>
        /// Creates a draft article through the submit form and returns its code.
        /// </summary>
        public string Submit(string strCategory, string strTitle)
        {
            string strCode = "t" + Guid.NewGuid().ToString("N").Substring(0, 12);
            PostSubmit("KB.aspx?view=articlesubmit&category=" + strCategory, strCode, strTitle);
            return strCode;
        }

        public static Dictionary<string, string> Hidden(string strPage)
        {
            return Regex.Matches(strPage, "<input type=\"hidden\" name=\"([^\"]+)\" id=\"[^\"]*\" value=\"([^\"]*)\"").Cast<Match>()
                .ToDictionary(m => m.Groups[1].Value, m => WebUtility.HtmlDecode(m.Groups[2].Value));
        }

        public static string Name(string strPage, string strEnd)
        {
            return Regex.Match(strPage, "name=\"([^\"]*" + Regex.Escape(strEnd) + ")\"").Groups[1].Value;
        }
    }
}
