/*
 * Serves server-utility calls for the native host context. Path mapping goes to the context's
 * current request, and HTML and URL encoding and decoding go to HttpUtility. The machine name
 * comes from the environment.
 */
using System;
using System.IO;
using System.Web;
using Gizmox.WebGUI.Hosting;

namespace App
{
    internal class NativeServerUtility : HostServerUtility
    {
        /// <summary>
        /// The context itself is kept, not its request, so each MapPath call uses whatever request
        /// the context holds at that moment.
        /// </summary>
        private readonly NativeHostContext mobjNativeHostContext;

        internal NativeServerUtility(NativeHostContext objNativeHostContext)
        {
            this.mobjNativeHostContext = objNativeHostContext;
        }

        public override string MapPath(string path)
        {
            // The cast throws InvalidCastException if the context's request is not a
            // NativeRequest.
            return ((NativeRequest)this.mobjNativeHostContext.Request).MapPath(path);
        }

        public override string MachineName
        {
            get
            {
                return Environment.MachineName;
            }
        }

        public override string HtmlDecode(string s)
        {
            return HttpUtility.HtmlDecode(s);
        }

        public override void HtmlDecode(string s, TextWriter output)
        {
            HttpUtility.HtmlDecode(s, output);
        }

        public override string HtmlEncode(string s)
        {
            return HttpUtility.HtmlEncode(s);
        }

        public override void HtmlEncode(string s, TextWriter output)
        {
            HttpUtility.HtmlEncode(s, output);
        }

        public override string UrlDecode(string s)
        {
            return HttpUtility.UrlDecode(s);
        }

        public override void UrlDecode(string s, TextWriter output)
        {
            // A null string writes nothing. Otherwise the whole decoded string from the string
            // overload is written. The HTML writer overloads instead hand the output straight to
            // HttpUtility.
            if (s != null)
            {
                output.Write(this.UrlDecode(s));
            }
        }

        public override string UrlEncode(string s)
        {
            return HttpUtility.UrlEncode(s);
        }

        public override void UrlEncode(string s, TextWriter output)
        {
            // A null string writes nothing to output, as in UrlDecode.
            if (s != null)
            {
                output.Write(this.UrlEncode(s));
            }
        }

        /// <summary>
        /// Unlike UrlEncode, this encodes only the path part of a URL, so a space becomes %20
        /// rather than a plus sign.
        /// </summary>
        public override string UrlPathEncode(string s)
        {
            return HttpUtility.UrlPathEncode(s);
        }
    }
}
