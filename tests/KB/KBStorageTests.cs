/*
 * Tests the article storage engine and the code formatters directly, without the web site.
 * NewStorage finds the engine's seed storage by walking up from the test base directory. It copies
 * every .dat file whose path lacks "Articles" into a fresh temporary folder, so each test starts
 * with the seeded authors and groups but no articles. Tests create articles, authors and comments
 * in that copy, and load it again from disk through GetReloaded to check what was written.
 */
using System;
using System.IO;
using System.Linq;
using Gizmox.WebGUI.Forms.KB.Engine.Code;
using Gizmox.WebGUI.Forms.KB.Engine.Data;
using Xunit;

namespace Gizmox.Tests.KB
{
    /// <summary>
    /// The storage rules under the pages, on a copy of the site's seed storage.
    /// </summary>
    public class KBStorageTests
    {
        /// <summary>
        /// Copies the seed storage into a new folder whose name has capitals.
        /// </summary>
        internal static ArticleStorage NewStorage()
        {
            string strSeed = AppDomain.CurrentDomain.BaseDirectory;
            // Climbs parent folders until one holds the engine's project folder; the seed storage
            // sits under its site/storage.
            while (!Directory.Exists(Path.Combine(strSeed, "011_GizmoxWebGUIFormsKBEngine")))
            {
                strSeed = Path.GetDirectoryName(strSeed);
            }
            strSeed = Path.Combine(strSeed, "011_GizmoxWebGUIFormsKBEngine", "site", "storage");
            string strPath = Path.Combine(Path.GetTempPath(), "KB_" + Guid.NewGuid().ToString("N"), "Storage");
            // Seeded articles are left out, so no seeded article can clash with the codes the
            // tests create.
            foreach (string strFile in Directory.GetFiles(strSeed, "*.dat", SearchOption.AllDirectories).Where(f => !f.Contains("Articles")))
            {
                // strFile begins with strSeed, so the remainder, which starts with a separator, is
                // appended to the new root as it is.
                string strTarget = strPath + strFile.Substring(strSeed.Length);
                Directory.CreateDirectory(Path.GetDirectoryName(strTarget));
                File.Copy(strFile, strTarget);
            }
            return ArticleStorage.Get(strPath);
        }

        [Fact]
        public void RepublishedDraftBringsItsTitleAndResources()
        {
            ArticleStorage objStorage = NewStorage();
            ArticleAuthor objAuthor = objStorage.Anonymous;
            Article objArticle = objStorage.CreateArticle(objAuthor, "Mixed", "First");
            objArticle.Publish(objAuthor);

            // A published article hands out a separate draft object, and edits to the draft reach
            // the article only when the draft is published.
            Article objDraft = objArticle.ArticleDraft;
            Assert.NotSame(objArticle, objDraft);
            objDraft.Title = "Second";
            string strFile = Path.GetTempFileName();
            objDraft.AddResource(strFile, "picture.png");
            objDraft.Save(objAuthor);
            objDraft.Publish(objAuthor);

            // Publishing the draft copied its title and resources back into the article. Loading
            // the storage again from disk, under the lower-case code mixed, shows the resource was
            // also saved.
            Assert.Equal("Second", objArticle.Title);
            Assert.Equal("picture.png", objArticle.Resources.Single().Code);
            Assert.Equal("picture.png", ArticleStorage.GetReloaded(objStorage.StoragePath).GetArticle("mixed").Resources.Single().Code);
        }

        [Fact]
        public void PermissionsComeFromTheAuthorsGroups()
        {
            ArticleStorage objStorage = NewStorage();
            ArticleAuthor objAuthor = objStorage.CreateAuthor(null, "Writer");
            // Created with no group given, the author is put into everyone and takes its
            // permissions. An unknown permission is refused, and DemandPermission throws for it.
            Assert.True(objAuthor.HasPermission("articles.publish"));
            Assert.False(objAuthor.HasPermission("articles.unknown"));
            Assert.Throws<ArticlePermissionException>(() => objStorage.DemandPermission(objAuthor, "articles.unknown"));
            ArticleStorage objReloaded = ArticleStorage.GetReloaded(objStorage.StoragePath);
            // After the reload the author is found under its lower-case code and is still a member
            // of everyone, so the membership was written to disk.
            Assert.True(objReloaded.GetAuthor("writer").HasPermission("articles.create"));
            Assert.Contains(objReloaded.GetAuthor("writer"), objReloaded.GetGroup("everyone").Authors);
        }

        [Fact]
        public void CommentRepliesNestUnderTheirComment()
        {
            ArticleStorage objStorage = NewStorage();
            Article objArticle = objStorage.CreateArticle(objStorage.Anonymous, "talk", "Talk");
            objArticle.AddComment("One", "first", objStorage.Anonymous);
            objArticle.AddComment("Two", "second", objStorage.Anonymous);
            // The four-argument overload adds a reply under the comment with code comment1, which
            // is the code the first comment added got.
            objArticle.AddComment("comment1", "Re: One", "reply", objStorage.Anonymous);

            ArticleComments objComments = objArticle.GetComments();
            Assert.Equal(new[] { "One", "Two" }, objComments.Comments.Select(c => c.Title));
            ArticleComment objReply = objComments.Comments.First().Comments.Single();
            Assert.Equal("Re: One", objReply.Title);
            Assert.Same(objReply, objComments.GetComment(objReply.Code));
            // GetComment(null) returns the root collection itself rather than a comment.
            Assert.Same(objComments, objComments.GetComment(null));
        }

        [Fact]
        public void CodeFormatsMarkKeywordsStringsAndComments()
        {
            // The < inside the string literal is HTML-encoded within its str span.
            string strCSharp = new CSharpFormat().FormatCode("string s = \"a<b\"; // done");
            Assert.Contains("<span class=\"kwrd\">string</span>", strCSharp);
            Assert.Contains("<span class=\"str\">\"a&lt;b\"</span>", strCSharp);
            Assert.Contains("<span class=\"rem\">// done</span>", strCSharp);
            Assert.Contains("<span class=\"kwrd\">SELECT</span>", new TsqlFormat().FormatCode("SELECT 1"));
            Assert.Contains("<span class=\"rem\">' note</span>", new VisualBasicFormat().FormatCode("Dim x ' note"));
        }
    }
}
