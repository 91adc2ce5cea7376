/*
 * Exercises the knowledge base web application over HTTP through KBSite, which keeps cookies
 * between requests and posts forms back together with the page's hidden fields. Each test makes
 * its own draft through Submit with a random code, so tests share the site but not articles. Edits
 * go through ASP.NET client callbacks, aimed either at ids scraped from the edit page or at ids
 * named directly. Results are checked both in the callback replies and in later GETs of the
 * article. One test builds a storage copy of its own and hands its path to the upload handler.
 */
using System;
using System.IO;
using System.Net.Http;
using System.Text.RegularExpressions;
using Gizmox.WebGUI.Forms.KB.Engine.Data;
using Xunit;

namespace Gizmox.Tests.KB
{
    /// <summary>
    /// The knowledge base on the running site (SITE_URL, application kb/).
    /// </summary>
    public class KBSiteTests
    {
        /// <summary>
        /// xUnit creates a new instance for each test, so every test gets its own client and cookie
        /// session.
        /// </summary>
        private readonly KBSite mobjSite = new KBSite();

        private static string Edit(string strCode)
        {
            return "KB.aspx?article=" + strCode + "&view=articleedit";
        }

        /// <summary>
        /// Returns the first id quoted in a WebForm_DoCallback('…') call that ends with strEnd, or
        /// an empty string when no call matches.
        /// </summary>
        private static string Target(string strPage, string strEnd)
        {
            return Regex.Match(strPage, "WebForm_DoCallback\\('([^']*" + Regex.Escape(strEnd) + ")'").Groups[1].Value;
        }

        [Fact]
        public void MainViewShowsCategoriesAndSubmitLink()
        {
            string strPage = mobjSite.Get("KB.aspx");
            Assert.Contains("Controls", strPage);
            Assert.Contains("Submit your article", strPage);
            Assert.Contains("view=articlesubmit", strPage);
        }

        [Fact]
        public void SubmitNeedsCodeAndTitleThenOpensTheEditor()
        {
            string strForm = "KB.aspx?view=articlesubmit";
            // Each case gets exactly one field wrong: an empty code, an empty title, and then a
            // code holding a hyphen, which the message rejects as outside the allowed characters.
            Assert.Contains("Article code cannot be empty", mobjSite.PostSubmit(strForm, "", "x"));
            Assert.Contains("Article title cannot be empty.", mobjSite.PostSubmit(strForm, "abc", ""));
            Assert.Contains("can only contain", mobjSite.PostSubmit(strForm, "a-b", "x"));

            string strCode = mobjSite.Submit("controls.forms", "Submitted title");
            // LastUrl holds the address HttpClient ended on after following the redirect, which
            // here is the article's edit view.
            Assert.Contains("view=articleedit", mobjSite.LastUrl);
            Assert.Contains("Submitted title", mobjSite.Get("KB.aspx?article=" + strCode));
        }

        [Fact]
        public void ArticleIsEditedInPlace()
        {
            string strCode = mobjSite.Submit("controls.forms", "Edit me");
            string strEdit = Edit(strCode);
            string strPage = mobjSite.Get(strEdit);
            // action=edit returns the editor markup. action=submit stores the URL-encoded text and
            // returns the field as it is now shown, so the reply already holds the new title.
            Assert.Contains("VWGEditor", mobjSite.Callback(strEdit, Target(strPage, "KBArticleTitle"), "action=edit"));
            Assert.Contains("New title", mobjSite.Callback(strEdit, Target(strPage, "KBArticleTitle"), "action=submit&kb_field_text=New%20title"));
            mobjSite.Callback(strEdit, Target(strPage, "KBArticleDescription"), "action=submit&kb_field_text=About%20forms");
            // Repeating kb_field_type sends several types at once; the reply lists their display
            // names joined as "How to, Sample".
            Assert.Contains("How to, Sample", mobjSite.Callback(strEdit, Target(strPage, "KBArticleTypes"), "action=submit&kb_field_type=howto&kb_field_type=sample"));
            Assert.Contains("MIT License", mobjSite.Callback(strEdit, Target(strPage, "KBArticleLicense"), "action=submit&kb_field_license=mit"));
            // Each submit on the last placeholder appends one element of the chosen kind. This
            // gives header, paragraph, code, image and download elements, each numbered 1, in that
            // order.
            foreach (string strOption in new string[] { "header", "paragraph", "code", "image", "download" })
            {
                mobjSite.Callback(strEdit, "KBView$last_placeholder", "action=submit&KBView_last_placeholder_option=" + strOption);
            }
            mobjSite.Callback(strEdit, "KBView$HeaderElement1", "action=submit&kb_field_text=Getting%20started&kb_field_header_type=Heading1");
            mobjSite.Callback(strEdit, "KBView$CodeElement1", "action=submit&kb_field_code=int%20x%3B&kb_field_language=csharp");
            // Moving the code element up swaps it with the paragraph above. The order becomes
            // header, code, paragraph, as the next lines check by where each id first appears.
            Assert.Contains("action:moveup", mobjSite.Callback(strEdit, "KBView$CodeElement1", "action=moveup"));
            strPage = mobjSite.Get(strEdit);
            // Each id is searched together with its closing quote, so KBView$CodeElement1 cannot
            // match a longer id that starts the same way.
            int intCode = strPage.IndexOf("KBView$CodeElement1'");
            Assert.True(strPage.IndexOf("KBView$HeaderElement1'") < intCode && intCode < strPage.IndexOf("KBView$ParagraphElement1'"));
            Assert.Contains("action:delete", mobjSite.Callback(strEdit, "KBView$ParagraphElement1", "action=delete"));

            strPage = mobjSite.Get(strEdit);
            Assert.Contains("New title", strPage);
            Assert.Contains("About forms", strPage);
            // The deleted paragraph is gone, while the image and download elements, never edited,
            // are still rendered.
            Assert.DoesNotContain("KBView$ParagraphElement1'", strPage);
            Assert.True(strPage.IndexOf("KBView$ImageElement1'") > 0 && strPage.IndexOf("KBView$DownloadElement1'") > 0);
            // The public view formats the C# code element, so the keyword int comes back inside a
            // kwrd span.
            Assert.Contains("<span class=\"kwrd\">int</span>", mobjSite.Get("KB.aspx?article=" + strCode));
        }

        [Fact]
        public void CodeWithoutFormatterIsShownAsText()
        {
            string strCode = mobjSite.Submit("controls.forms", "Python");
            string strEdit = Edit(strCode);
            mobjSite.Callback(strEdit, "KBView$last_placeholder", "action=submit&KBView_last_placeholder_option=code");
            // Uri.EscapeDataString carries the < and the spaces through the callback argument. For
            // python, the view shows the code HTML-encoded inside a plain pre.
            mobjSite.Callback(strEdit, "KBView$CodeElement1", "action=submit&kb_field_code=" + Uri.EscapeDataString("if a<b: print(a)") + "&kb_field_language=python");
            Assert.Contains("<pre>if a&lt;b: print(a)</pre>", mobjSite.Get("KB.aspx?article=" + strCode));
        }

        [Fact]
        public void UploadedFileIsViewedAndDownloaded()
        {
            string strCode = mobjSite.Submit("controls.forms", "Upload");
            string strQuery = "type=Articles&code=" + strCode + "&storage=storage";
            MultipartFormDataContent objForm = new MultipartFormDataContent();
            objForm.Add(new ByteArrayContent(new byte[] { 1, 2, 3, 4 }), "kb_file", "data.bin");
            // Success of an upload is read from the script alert that names the stored file.
            Assert.Contains("alert('data.bin')", mobjSite.Send(objForm, "KB.ashx?action=upload&author=anonymous&" + strQuery).Content.ReadAsStringAsync().Result);

            // A new client without the session cookie fetches the file, so view and download work
            // outside the upload session.
            HttpClient objClient = new HttpClient();
            HttpResponseMessage objView = objClient.GetAsync(KBSite.Url + "KB.ashx?action=view&res=data.bin&" + strQuery).Result;
            Assert.Equal(new byte[] { 1, 2, 3, 4 }, objView.Content.ReadAsByteArrayAsync().Result);
            HttpResponseMessage objDownload = objClient.GetAsync(KBSite.Url + "KB.ashx?action=download&res=data.bin&" + strQuery).Result;
            // Download differs from view by its octet-stream type and an attachment
            // Content-Disposition. GetValues returns the header's values one by one, so they are
            // joined before searching.
            Assert.Equal("application/octet-stream", objDownload.Content.Headers.ContentType.MediaType);
            Assert.Contains("attachment", string.Join(";", objDownload.Content.Headers.GetValues("Content-Disposition")));
            // An unknown action gets exactly this reply text.
            Assert.Equal("Unkown action.", objClient.GetStringAsync(KBSite.Url + "KB.ashx?action=other").Result);

            string strEdit = Edit(strCode);
            mobjSite.Callback(strEdit, "KBView$last_placeholder", "action=submit&KBView_last_placeholder_option=image");
            // The image element set to the uploaded resource links to it through res=data.bin.
            Assert.Contains("res=data.bin", mobjSite.Callback(strEdit, "KBView$ImageElement1", "action=submit&kb_field_type=Resource&kb_field_resource=data.bin"));
        }

        [Fact]
        public void UploadIsTakenOnlyFromAnAuthorWhoMayEditTheArticle()
        {
            // A private storage copy whose path goes to the handler in the storage parameter, so
            // the edit to the group file below touches no other test.
            ArticleStorage objStorage = KBStorageTests.NewStorage();
            objStorage.CreateArticle(objStorage.Anonymous, "shared", "Shared");
            objStorage.CreateAuthor(null, "reader");
            // Everyone may create articles, but edit only their own.
            string strGroup = Path.Combine(objStorage.StoragePath, "Groups", "everyone", "group.dat");
            // With edit and publish removed from everyone, reader may only create. The anonymous
            // author, who created the shared article, can still edit it as their own.
            File.WriteAllText(strGroup, File.ReadAllText(strGroup).Replace("<Permission Code=\"articles.edit\" />", "").Replace("<Permission Code=\"articles.publish\" />", ""));

            string strQuery = "KB.ashx?action=upload&type=Articles&code=shared&storage=" + Uri.EscapeDataString(objStorage.StoragePath) + "&author=";
            foreach (string strAuthor in new string[] { "reader", "anonymous" })
            {
                MultipartFormDataContent objForm = new MultipartFormDataContent();
                objForm.Add(new ByteArrayContent(new byte[] { 1 }), "kb_file", strAuthor + ".bin");
                string strAnswer = mobjSite.Send(objForm, strQuery + strAuthor).Content.ReadAsStringAsync().Result;
                // Only the anonymous upload may be accepted: the alert must appear exactly when
                // the author is anonymous.
                Assert.Equal(strAuthor == "anonymous", strAnswer.Contains("alert('" + strAuthor + ".bin')"));
            }
        }

        [Fact]
        public void PublishedArticleIsFoundBySearchCategoryAndAuthor()
        {
            string strTitle = "Findable " + Guid.NewGuid().ToString("N");
            string strCode = mobjSite.Submit("controls.grids", strTitle);
            string strLink = "article=" + strCode;
            // A fresh submission is a draft, listed under :drafts but not yet found by a search on
            // its title.
            Assert.Contains(strLink, mobjSite.Get("KB.aspx?query=:drafts"));
            Assert.DoesNotContain(strLink, mobjSite.Get("KB.aspx?query=" + Uri.EscapeDataString(strTitle)));

            // Posting __EVENTTARGET with the submit action's id raises that control's postback
            // handler, as clicking the link would; the article then lists under :submitted.
            mobjSite.Post(Edit(strCode), "__EVENTTARGET", "KBView$KBActionsControl$kb_action_submit");
            Assert.Contains(strLink, mobjSite.Get("KB.aspx?query=:submitted"));

            // Publishing takes the article off :submitted. It can then be found by its title, by
            // the parent category controls of controls.grids, and by the anonymous author.
            mobjSite.Post(Edit(strCode), "__EVENTTARGET", "KBView$KBActionsControl$kb_action_publish");
            Assert.DoesNotContain(strLink, mobjSite.Get("KB.aspx?query=:submitted"));
            Assert.Contains(strLink, mobjSite.Get("KB.aspx?query=" + Uri.EscapeDataString(strTitle)));
            Assert.Contains(strLink, mobjSite.Get("KB.aspx?category=controls"));
            Assert.Contains(strLink, mobjSite.Get("KB.aspx?author=anonymous"));
        }

        [Fact]
        public void CommentsAreAddedToTheArticle()
        {
            string strCode = mobjSite.Submit("controls.forms", "Commented");
            string strView = "KB.aspx?article=" + strCode;
            string strPage = mobjSite.Get(strView);
            Assert.Contains("No comments.", strPage);
            // Only the endings of the comment field names are known, so Name reads the full names
            // from the page. The body holds angle brackets so the next assertions can show it is
            // HTML-encoded when displayed.
            strPage = mobjSite.Post(strView, KBSite.Name(strPage, "KBCommentTitle"), "First", KBSite.Name(strPage, "KBCommentBody"), "Body <1>", KBSite.Name(strPage, "KBCommentAdd"), "Add comment");
            Assert.Contains("VWGCommentTitle\">First", strPage);
            Assert.Contains("Body &lt;1&gt;", strPage);
        }
    }
}
