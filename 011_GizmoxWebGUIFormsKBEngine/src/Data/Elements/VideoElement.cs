/*
 * Renders a video resource of an article. It reads the element's resource address, tells from it
 * which host serves the video, and writes either an embedded player frame or a Flash embed.
 * Loading, saving and the resource fields come from ResourceElement, and editing uses the plain
 * ResourceElementEditor.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Xml.XPath;
using Gizmox.WebGUI.Forms.KB.Engine.UI;

namespace Gizmox.WebGUI.Forms.KB.Engine.Data.Elements
{
    /// <summary>
    /// A video: a YouTube, Vimeo or Google video address, or a .swf link or resource.
    /// </summary>
    public class VideoElement : ResourceElement
    {
        internal VideoElement(ArticleContent objParent, XPathNavigator objNode, string strPath)
            : base(objParent, objNode, strPath)
        {
        }

        internal VideoElement(ArticleContent objParent, string strCode)
            : base(objParent, strCode)
        {
        }

        protected override string ElementName
        {
            get { return "Video"; }
        }

        /// <summary>
        /// Tells the source by the address.
        /// </summary>
        private VideoViewSourceType SourceType
        {
            get
            {
                // The host checks are lower-cased substring tests run in order. An address that
                // names YouTube counts as YouTube even if it ends in .swf.
                string strUrl = ResourceUrl.ToLowerInvariant();
                if (strUrl.Contains("youtube.com") || strUrl.Contains("youtu.be"))
                {
                    return VideoViewSourceType.YouTube;
                }
                if (strUrl.Contains("vimeo.com"))
                {
                    return VideoViewSourceType.Vimeo;
                }
                if (strUrl.Contains("video.google."))
                {
                    return VideoViewSourceType.Google;
                }
                // This test reads Resource rather than ResourceUrl and ignores case.
                if (Resource.EndsWith(".swf", StringComparison.InvariantCultureIgnoreCase))
                {
                    return VideoViewSourceType.Swf;
                }
                return VideoViewSourceType.Unkown;
            }
        }

        public override Control CreateViewControl()
        {
            if (string.IsNullOrEmpty(Resource))
            {
                return new ArticleMissingContentView("Video element is not definied.");
            }
            string strUrl = ResourceUrl;
            string strId = strUrl.Substring(strUrl.LastIndexOfAny(new char[] { '/', '=' }) + 1);
            switch (SourceType)
            {
                case VideoViewSourceType.YouTube:
                    strUrl = "https://www.youtube.com/embed/" + strId;
                    break;
                case VideoViewSourceType.Vimeo:
                    strUrl = "https://player.vimeo.com/video/" + strId;
                    break;
                // Flash goes into an embed tag instead of an iframe, at the same 640 by 360 size.
                case VideoViewSourceType.Swf:
                    return new LiteralControl(string.Format("<embed src=\"{0}\" type=\"application/x-shockwave-flash\" width=\"640\" height=\"360\"></embed>", HttpUtility.HtmlAttributeEncode(strUrl)));
            }
            // The rebuilt YouTube and Vimeo addresses end here, and so do Google and Unkown, which
            // keep the address unchanged. HtmlAttributeEncode stops quotes in the address from
            // closing src.
            return new LiteralControl(string.Format("<iframe src=\"{0}\" width=\"640\" height=\"360\" frameborder=\"0\" allowfullscreen=\"true\"></iframe>", HttpUtility.HtmlAttributeEncode(strUrl)));
        }

        public override Control CreateEditableControl()
        {
            return new ResourceElementEditor(this);
        }
    }
}
