/*
 * Drives the running mail site over HTTP as a browser would, and checks each answer for markers in
 * its HTML. Get and Post both store the answered page in mstrPage, and Post takes the form code
 * from that stored page, so every Post must follow a Get or another Post in the same test. xUnit
 * makes a new instance for each test, so each test has its own client and cookie container and
 * starts a fresh session.
 */
using System;
using System.Net;
using System.Net.Http;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Xunit;

namespace Gizmox.Tests.Site
{
    /// <summary>
    /// The mail client on the started site (env SITE_URL, default http://127.0.0.1:8080/), one
    /// browser session per test.
    /// </summary>
    public class MailClientTests
    {
        /// <summary>
        /// The cookie container keeps the session cookie between requests, so the Get and Posts of
        /// one test share one server session.
        /// </summary>
        private readonly HttpClient mobjClient = new HttpClient(new HttpClientHandler { CookieContainer = new CookieContainer() });
        private readonly string mstrUrl = SiteAddress.Url + "MainForm.wgx";
        /// <summary>
        /// Holds the last page answered. FormCode reads it, and a test may edit it to change what
        /// the next Post sends.
        /// </summary>
        private string mstrPage;

        private string Get()
        {
            return mstrPage = mobjClient.GetStringAsync(mstrUrl).Result;
        }

        /// <summary>
        /// Gets the code of the form the last page shows.
        /// </summary>
        private string FormCode()
        {
            return Regex.Match(mstrPage, "name=\"__form\" value=\"(\\w+)\"").Groups[1].Value;
        }

        /// <summary>
        /// Posts the shown form's fields and the clicked control, as its page does.
        /// </summary>
        private string Post(string strEvent, string strUser = "", string strPassword = "")
        {
            // Both text fields are sent every time, empty unless given. __event names the clicked
            // control, such as btnOK, or a menu path such as Menu.0.0.
            var objFields = new Dictionary<string, string> { { "__form", FormCode() }, { "__event", strEvent }, { "txtUserName", strUser }, { "txtPassword", strPassword } };
            // The body is read whatever the status code, so a test that needs the status builds
            // its post by hand.
            return mstrPage = mobjClient.PostAsync(mstrUrl, new FormUrlEncodedContent(objFields)).Result.Content.ReadAsStringAsync().Result;
        }

        private string LogOn(string strUser, string strPassword)
        {
            // The Get loads the log-on form so that Post finds that form's code.
            Get();
            return Post("btnOK", strUser, strPassword);
        }

        [Fact]
        public void OpeningThePageShowsTheLogOnForm()
        {
            string strPage = Get();
            Assert.Contains("id=\"LoginForm\"", strPage);
            Assert.Contains("type=\"password\" name=\"txtPassword\"", strPage);
        }

        [Fact]
        public void EmptyFieldsGetTheirMessagesAndNoLogOn()
        {
            // All three posts share one session. Each reuses the code of the log-on form, which
            // the previous answer still shows.
            Get();
            string strPage = Post("btnOK");
            Assert.Contains(">Insert username.<", strPage);
            Assert.Contains(">Insert password.<", strPage);
            Assert.Contains("id=\"LoginForm\"", strPage);

            strPage = Post("btnOK", "alice@example.com", "");
            // Without the angle brackets, this fails on any occurrence of the text, not only on a
            // label.
            Assert.DoesNotContain("Insert username.", strPage);
            Assert.Contains(">Insert password.<", strPage);

            strPage = Post("btnOK", "", "x");
            Assert.Contains(">Insert username.<", strPage);
            Assert.DoesNotContain("Insert password.", strPage);
        }

        [Fact]
        public void WrongPasswordShowsTheMessage()
        {
            string strPage = LogOn("alice@example.com", "wrong");
            Assert.Contains("<b>Warning</b><p>Username or password incorrect.</p>", strPage);
            Assert.Contains("id=\"LoginForm\"", strPage);
        }

        [Fact]
        public void RightCredentialsShowTheMainFormWithTheFolderTree()
        {
            string strPage = LogOn("alice@example.com", "alice-secret");
            Assert.Contains("id=\"MainForm\"", strPage);
            Assert.Contains(">Username :alice@example.com<", strPage);
            // Node ids follow the tree depth first: INBOX is node1, Projects node2 with Website
            // node3 and Budget node4, then Family node5.
            Assert.Contains("<li id=\"node1\">INBOX<ul><li id=\"node2\">Projects<ul><li id=\"node3\">Website</li><li id=\"node4\">Budget</li></ul></li><li id=\"node5\">Family</li></ul></li>", strPage);
            // The main form stays for the session.
            Assert.Contains("id=\"MainForm\"", Get());
        }

        [Fact]
        public void LogOffShowsTheLogOnFormAndTheOtherAccountItsFolders()
        {
            LogOn("alice@example.com", "alice-secret");
            // Posting Menu.0.0 from the main form logs off, and the following Get confirms that
            // the session now holds the log-on form.
            string strPage = Post("Menu.0.0");
            Assert.Contains("id=\"LoginForm\"", strPage);
            Assert.Contains("id=\"LoginForm\"", Get());

            strPage = Post("btnOK", "bob@example.com", "bob-secret");
            Assert.Contains(">Username :bob@example.com<", strPage);
            Assert.Contains("<ul><li id=\"node11\">INBOX</li><li id=\"node12\">Drafts</li></ul>", strPage);
            // Projects exists only in the first account's tree, so this checks that nothing of
            // that tree carries over.
            Assert.DoesNotContain("Projects", strPage);
        }

        [Fact]
        public void ExitClosesTheLogOnFormAndTheNextPageStartsAgain()
        {
            Get();
            string strPage = Post("btnExit");
            Assert.Contains("WebMail was closed.", strPage);
            Assert.DoesNotContain("id=\"LoginForm\"", strPage);
            Assert.Contains("id=\"LoginForm\"", Get());
        }

        [Fact]
        public void TheAccountsFileAndTheAssembliesAreNotServed()
        {
            Assert.Equal(HttpStatusCode.NotFound, mobjClient.GetAsync(SiteAddress.Url + "App_Data/hMailServer.xml").Result.StatusCode);
            Assert.Equal(HttpStatusCode.NotFound, mobjClient.GetAsync(SiteAddress.Url + "bin/PRIRONOR.Mail.WebClient.dll").Result.StatusCode);
        }

        [Fact]
        public void StalePostOfAnEarlierFormIsIgnored()
        {
            LogOn("alice@example.com", "alice-secret");
            // The log-on form's page posted again (browser back) neither logs on nor raises Click.
            mstrPage = mstrPage.Replace(FormCode(), "0");
            string strPage = Post("btnExit");
            // The stale post must leave the session on the main form, which shows that btnExit had
            // no effect.
            Assert.Contains("id=\"MainForm\"", strPage);
        }

        [Fact]
        public void AFailingEventAnswersWithTheErrorPage()
        {
            LogOn("bob@example.com", "bob-secret");
            // The fields are built by hand rather than through Post, because the test needs the
            // answer's status code.
            var objFields = new Dictionary<string, string> { { "__form", FormCode() }, { "__event", "Menu.0.5" } };
            HttpResponseMessage objResponse = mobjClient.PostAsync(mstrUrl, new FormUrlEncodedContent(objFields)).Result;
            Assert.Equal(HttpStatusCode.InternalServerError, objResponse.StatusCode);
            Assert.Contains("<h1>Error</h1>", objResponse.Content.ReadAsStringAsync().Result);
            // The session goes on with its form.
            Assert.Contains(">Username :bob@example.com<", Get());
        }
    }
}
