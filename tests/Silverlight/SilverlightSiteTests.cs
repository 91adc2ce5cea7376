/*
 * Requests the Silverlight handlers of the running site through one HttpClient with a cookie
 * container, and checks each answer by its status, content type, text or leading bytes. The tests
 * cover the host page with its init parameters and debug link; the manifest of tags, themes and
 * packages; file, skin and type resources served as images; localized strings; and the Er XML
 * returned for a failing event or an unknown gateway method. GetText and AssertImage require a 200
 * status before they read the body.
 */
using System;
using System.Net;
using System.Net.Http;
using System.Collections.Generic;
using Xunit;

namespace Gizmox.Tests.Silverlight
{
    /// <summary>
    /// The Silverlight server handlers (018) on the started site (env SITE_URL, default
    /// http://127.0.0.1:8080/), checked by their answers.
    /// </summary>
    public class SilverlightSiteTests
    {
        /// <summary>
        /// The cookie container keeps cookies between requests of one test instance; xUnit creates
        /// a new instance for each test, so tests do not share cookies.
        /// </summary>
        private readonly HttpClient mobjClient = new HttpClient(new HttpClientHandler { CookieContainer = new CookieContainer() });

        private HttpResponseMessage Get(string strPage)
        {
            // .Result blocks until the response arrives; page names are appended directly to
            // SiteAddress.Url.
            return mobjClient.GetAsync(SiteAddress.Url + strPage).Result;
        }

        private string GetText(string strPage)
        {
            HttpResponseMessage objResponse = Get(strPage);
            Assert.Equal(HttpStatusCode.OK, objResponse.StatusCode);
            return objResponse.Content.ReadAsStringAsync().Result;
        }

        /// <summary>
        /// Asserts that a page answers with an image of a format (by its first bytes).
        /// </summary>
        private void AssertImage(string strPage, string strContentType, params byte[] arrMagic)
        {
            HttpResponseMessage objResponse = Get(strPage);
            Assert.Equal(HttpStatusCode.OK, objResponse.StatusCode);
            Assert.Equal(strContentType, objResponse.Content.Headers.ContentType.MediaType);
            byte[] arrContent = objResponse.Content.ReadAsByteArrayAsync().Result;
            // Compares the first arrMagic.Length bytes of the body with the expected bytes; a body
            // shorter than that makes the ArraySegment constructor throw ArgumentException.
            Assert.Equal(arrMagic, new ArraySegment<byte>(arrContent, 0, arrMagic.Length));
        }

        /// <summary>
        /// The four leading bytes of a PNG file, used to tell a PNG body apart from the GIF it may
        /// be made from.
        /// </summary>
        private static readonly byte[] marrPng = { 0x89, (byte)'P', (byte)'N', (byte)'G' };

        [Fact]
        public void PreloadServesTheHostPageWithTheContextVariables()
        {
            string strPage = GetText("MainForm.swgx");
            Assert.Contains("<title>MainForm</title>", strPage);
            Assert.Contains("value=\"ClientBin/Main.xap\"", strPage);
            // The init parameters carry the page name, the .swgx extension and the theme in one
            // comma-separated value.
            Assert.Contains("value=\"page=MainForm,extension=.swgx,theme=Gizmox.WebGUI.Silverlight.Themes.Vista\"", strPage);
            Assert.Contains("href=\"MainForm.swgx?debug=1\"", strPage);
            // When the page is itself requested with debug=1, it still contains a link ending in
            // debug=1.
            Assert.Contains("debug=1\">", GetText("MainForm.swgx?debug=1"));
        }

        [Fact]
        public void ManifestListsTheConfiguredControlsThemesAndPackages()
        {
            string strManifest = GetText("Manifest.swgx");
            // Short tag names map to full control type names with their assembly details, and the
            // manifest begins with the L tag for the label.
            Assert.StartsWith("<MNF><TG N=\"L\" S=\"\" MAP=\"Gizmox.WebGUI.Silverlight.Controls.BindableLabel, Gizmox.WebGUI.Silverlight.Controls, Version=1.0.0.0", strManifest);
            Assert.Contains("<TG N=\"B\" S=\"\" MAP=\"Gizmox.WebGUI.Silverlight.Controls.BindableButton, ", strManifest);
            Assert.Contains("<TG N=\"TB\" ", strManifest);
            Assert.Contains("<THMS><THM N=\"Vista\" ASM=\"Gizmox.WebGUI.Silverlight.Themes.Vista, Version=1.0.0.0, Culture=neutral, PublicKeyToken=null\" /><THM N=\"Gmail\" ", strManifest);
            Assert.Contains("<PCKS><PCK N=\"Main\"><ASM N=\"Gizmox.WebGUI.Silverlight, Version=1.0.0.0, Culture=neutral, PublicKeyToken=null\" />", strManifest);
            Assert.EndsWith("</PCK></PCKS></MNF>", strManifest);
        }

        [Fact]
        public void FileResourceServesImagesIconsAndDataWithGifsAsPng()
        {
            // A GIF requested under its own name is still answered as PNG.
            AssertImage("Images.msg.gif.swgx", "image/png", marrPng);
            // A PNG that is missing is made from the GIF of its name.
            AssertImage("Images.msg.png.swgx", "image/png", marrPng);
            AssertImage("Icons.LogOff.png.swgx", "image/png", marrPng);
            Assert.Contains("<Contact Name=\"Alice\"", GetText("Data.Contacts.xml.swgx"));
            // A name with no matching resource answers 404.
            Assert.Equal(HttpStatusCode.NotFound, Get("Images.none.png.swgx").StatusCode);
        }

        [Fact]
        public void SkinResourceServesTheCurrentThemesImageAsPng()
        {
            // Only the default skins (the Forms assembly) hold it, as Skins.Button.gif.
            AssertImage("Skins.Button.png.swgx", "image/png", marrPng);
            Assert.Equal(HttpStatusCode.NotFound, Get("Skins.None.png.swgx").StatusCode);
        }

        [Fact]
        public void TypeResourceServesAToolboxImageAsJpeg()
        {
            // The toolbox image comes back as JPEG, recognised by its first three bytes, while the
            // Button type answers 404.
            AssertImage("Type.Gizmox.WebGUI.Forms.Skins.ListControlSkin.swgx", "image/jpeg", 0xFF, 0xD8, 0xFF);
            Assert.Equal(HttpStatusCode.NotFound, Get("Type.Gizmox.WebGUI.Forms.Button.swgx").StatusCode);
        }

        [Fact]
        public void LocalizedStringsComeFromTheAssemblyResource()
        {
            string strStrings = GetText("LocalizedStrings.Gizmox.WebGUI.Forms.Commons.Silverlight.LocalizedStrings.xml.swgx");
            Assert.Contains("<String Name=\"Cancel\" Value=\"Cancel\" />", strStrings);
        }

        [Fact]
        public void AFailingEventAnswersAsErXml()
        {
            // A post to an unknown application still answers 200, and the failure is carried in
            // the body.
            HttpResponseMessage objResponse = mobjClient.PostAsync(SiteAddress.Url + "NoSuchApplication.swgx", new FormUrlEncodedContent(new Dictionary<string, string> { { "a", "1" } })).Result;
            Assert.Equal(HttpStatusCode.OK, objResponse.StatusCode);
            // A leading byte order mark is trimmed before the prefix is compared.
            string strAnswer = objResponse.Content.ReadAsStringAsync().Result.TrimStart('\uFEFF');
            Assert.StartsWith("<Er MS=\"No application NoSuchApplication\" SR=\"Gizmox.WebGUI.Server\" TRC=\"", strAnswer);
            // The TRC attribute holds a trace that names the handler where the failure happened.
            Assert.Contains("FormHandler.ProcessRequest", strAnswer);
        }

        [Fact]
        public void AStaticGatewayAnswersThroughTheRouterAndAnUnknownOneAsErXml()
        {
            string strGateway = "Gizmox.WebGUI.Forms.Offline.PreloadAllImagesGateway.GetPreloadImagesData.swgx/intBlockSize/1?render=3";
            // Block size 1 starting at index 3 returns only the fourth image, the LogOff icon.
            Assert.Equal("[{\"src\":\"Resources/Icons/LogOff.png\"}]", GetText(strGateway));
            string strAnswer = GetText(strGateway.Replace("GetPreloadImagesData", "None")).TrimStart('\uFEFF');
            Assert.StartsWith("<Er MS=\"No gateway method Gizmox.WebGUI.Forms.Offline.PreloadAllImagesGateway.None\" SR=\"Gizmox.WebGUI.Server\"", strAnswer);
        }
    }
}
