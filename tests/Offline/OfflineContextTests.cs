/*
 * Tests the offline script builder by generating JavaScript with OfflineContext, running it under
 * node with harness.js from Offline/Data, and comparing the JSON log of calls the harness records
 * with an exact expected string. One test covers variables, functions, loops, conditionals,
 * try/catch, timeouts, events, a schedule box component, JSON fetches and SQL storage. Another
 * checks that images are preloaded in blocks. Two more call the preload images gateway over HTTP
 * on the running site: one reads blocks until an empty array comes back, and one checks that an
 * unknown method or a type that is not a gateway answers 404.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Gizmox.WebGUI.Forms.Offline;
using Xunit;

namespace Gizmox.Tests.Offline
{
    public class OfflineContextTests
    {
        /// <summary>
        /// Gives GetOfflineComponent a fixed ID and client name for the schedule box it wraps.
        /// </summary>
        private class ScheduleBoxComponent : IOfflineComponent
        {
            public long ID { get { return 7; } }
            public string Name { get { return "objSchedule"; } }
        }

        /// <summary>
        /// Gateway path up to the intBlockSize value; the tests add the block size and a render
        /// query that holds the index of the first image to send.
        /// </summary>
        private const string mstrGatewayUrl = "Gizmox.WebGUI.Forms.Offline.PreloadAllImagesGateway.GetPreloadImagesData.wgx/intBlockSize/";

        /// <summary>Runs the code in node against the stand-ins of Data/harness.js; returns what they were asked.</summary>
        internal static string RunInNode(string strCode)
        {
            string strData = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Offline", "Data");
            // GetTempFileName creates an empty file that is then overwritten, and the finally
            // block deletes it whether or not node succeeds.
            string strScript = Path.GetTempFileName();
            File.WriteAllText(strScript, strCode); 
            try
            {
                // The arguments are the harness path, the generated script and the site URL, each
                // in quotes so paths with spaces stay whole.
                ProcessStartInfo objStart = new ProcessStartInfo("node", string.Format("\"{0}\" \"{1}\" \"{2}\"", Path.Combine(strData, "harness.js"), strScript, SiteAddress.Url));
                objStart.UseShellExecute = false;
                objStart.RedirectStandardOutput = true;
                using (Process objNode = Process.Start(objStart))
                {
                    // All output is read before WaitForExit so that node cannot block on a full
                    // pipe; only standard output is redirected.
                    string strOutput = objNode.StandardOutput.ReadToEnd().Trim();
                    objNode.WaitForExit();
                    return strOutput;
                }
            }
            finally
            {
                File.Delete(strScript);
            }
        }

        [Fact]
        public void ScriptRunsInNodeAndDoesWhatEachCallSays()
        {
            OfflineContext objContext = new OfflineContext();

            // The embedded quotes check that string values are escaped in the generated code; the
            // expected greeting keeps them.
            OfflineVariable strName = objContext.CreateVariable("strName", "Ann \"A\"");
            objContext.StartFunction("greet", "strWho");
            objContext.ReturnValue(new OfflineExpression("\"Hello \" + {0}", objContext.GetParameter("strWho")));
            objContext.EndFunction();
            objContext.Invoke("log", "greeting", objContext.InvokeFunction("greet", strName));

            OfflineVariable intSum = objContext.CreateVariable("intSum", 0);
            // The bound of 4 is exclusive, so the loop adds 0+1+2+3 and intSum becomes 6; the
            // while below then adds 3 twice (6, 9, 12), and 12 is not above 100, so the else
            // branch logs small 12.
            OfflineVariable intIndex = objContext.StartFor("i", 0, 4);
            objContext.AddVariableAssignment(intSum.Name, new OfflineExpression("{0} + {1}", intSum, intIndex));
            objContext.EndFor();
            objContext.StartWhile("{0} < 10", intSum);
            objContext.AddVariableAssignment(intSum.Name, new OfflineExpression("{0} + 3", intSum));
            objContext.EndWhile();
            objContext.StartIf(new OfflineExpression("{0} > 100", intSum));
            objContext.Invoke("log", "big", intSum);
            objContext.StartElse();
            objContext.Invoke("log", "small", intSum);
            objContext.EndIf();

            objContext.StartTry();
            // Calling a function that does not exist throws in node, so the catch logs the error
            // name TypeError.
            objContext.Invoke("missing");
            objContext.EndTry();
            OfflineContext.OfflineException objException = objContext.StartCatch();
            objContext.Invoke("log", "caught", objException.Name);
            objContext.EndCatch();

            // Because it runs from a timeout, the alert shows up in the log after the event, the
            // view and the first getJSON entries.
            objContext.StartTimeout(1);
            objContext.ShowMessageBox("Saved");
            objContext.EndTimeout();

            // In the harness log the event appears as create, set and send entries, in that order.
            OfflineVariable objEvent = objContext.CreateEvent("src1", "Click", "tgt1", true, false);
            objContext.SetEventAttribute(objEvent, "Value", intSum);
            objContext.RaiseEvents();

            OfflineScheduleBox objScheduleBox = objContext.GetOfflineComponent<OfflineScheduleBox>(new ScheduleBoxComponent());
            objScheduleBox.View = "Week";
            objContext.Invoke("log", "view", objScheduleBox.View);

            // Without a timeout the fetch is logged as getJSON with null; with 500 it becomes an
            // ajax call carrying that timeout.
            OfflineVariable objPerson = objContext.GetJSON("person.json");
            objContext.Invoke("log", "json", objPerson["name"]);
            OfflineVariable objTimed = objContext.GetJSON("person.json", 500);
            objContext.Invoke("log", "timed", objTimed["items"]["length"]);

            // Logs the create table statement for ClientSession, with an empty argument list,
            // before any insert.
            objContext.InitializeStorageSchema();
            objContext.ExecuteSQL("insert into ClientSession (Name, Value, Context) values (?, ?, ?)", "user", objPerson["name"], "main");
            OfflineArray arrRows = objContext.ExecuteSQL("select * from ClientSession");
            // Only the inserted row comes back, so the log reads rows 1 with the Value Ann.
            objContext.Invoke("log", "rows", arrRows.Length, arrRows[0]["Value"]);
            objContext.CloseScopes();

            Assert.Equal(
                "[[\"greeting\",\"Hello Ann \\\"A\\\"\"],[\"small\",12],[\"caught\",\"TypeError\"]," +
                "[\"create\",\"src1\",\"Click\",\"tgt1\",true,false],[\"set\",\"Value\",12],[\"send\"]," +
                "[\"view\",\"Week\"],[\"getJSON\",\"person.json\",null],[\"alert\",\"Saved\"],[\"json\",\"Ann\"]," +
                "[\"ajax\",\"person.json\",500],[\"timed\",3]," +
                "[\"sql\",\"create table if not exists ClientSession (Name, Value, Context)\",[]]," +
                "[\"sql\",\"insert into ClientSession (Name, Value, Context) values (?, ?, ?)\",[\"user\",\"Ann\",\"main\"]]," +
                "[\"sql\",\"select * from ClientSession\",[]],[\"rows\",1,\"Ann\"]]",
                RunInNode(objContext.ToCode()));
        }

        [Fact]
        public void PreloadImagesLoadsEveryBlockAndReportsCompletionOnce()
        {
            OfflineContext objContext = new OfflineContext();
            // Block size 2; the expected log shows 1000 as the ajax timeout for each block
            // request.
            objContext.PreloadImages(2, 400, 1000, (objSender, objArgs) => { });

            // Four images in blocks of two give requests at render 0, 2 and 4. The third request
            // loads nothing, and then a single PreloadImagesComplete event reports 4 loaded and 0
            // failed.
            Assert.Equal(
                "[[\"ajax\",\"" + mstrGatewayUrl + "2?render=0\",1000]," +
                "[\"load\",\"img\",\"Resources/Images/contacts.png\"],[\"load\",\"img\",\"Resources/Images/mail.png\"]," +
                "[\"ajax\",\"" + mstrGatewayUrl + "2?render=2\",1000]," +
                "[\"load\",\"img\",\"Resources/Images/msg.gif\"],[\"load\",\"img\",\"Resources/Icons/LogOff.png\"]," +
                "[\"ajax\",\"" + mstrGatewayUrl + "2?render=4\",1000]," +
                "[\"create\",1,\"PreloadImagesComplete\",null,true,true],[\"set\",\"TotalImagesLoaded\",4]," +
                "[\"set\",\"TotalImagesFailedWithError\",0],[\"send\"]]",
                RunInNode(objContext.ToCode()));
        }

        [Fact]
        public void GatewayAnswersEveryImageOfImagesAndIconsOnceBlockByBlock()
        {
            HttpClient objClient = new HttpClient();
            List<string> objSources = new List<string>();
            string strBlock;
            // render is the number of sources gathered so far, so each request starts just after
            // the last image received; the loop ends when the gateway returns an empty array.
            while ((strBlock = objClient.GetStringAsync(SiteAddress.Url + mstrGatewayUrl + "3?render=" + objSources.Count).Result) != "[]")
            {
                MatchCollection objItems = Regex.Matches(strBlock, "{\"src\":\"([^\"]+)\"}");
                // With block size 3, no block may be empty or hold more than three images.
                Assert.InRange(objItems.Count, 1, 3);
                foreach (Match objItem in objItems)
                {
                    objSources.Add(objItem.Groups[1].Value);
                }
            }
            Assert.Equal(new[] { "Resources/Images/contacts.png", "Resources/Images/mail.png", "Resources/Images/msg.gif", "Resources/Icons/LogOff.png" }, objSources);
            // A block size of 0 sends all the rest at once.
            Assert.Equal(3, Regex.Matches(objClient.GetStringAsync(SiteAddress.Url + mstrGatewayUrl + "0?render=1").Result, "\"src\"").Count);
        }

        [Fact]
        public void AnUnknownGatewayMethodOrATypeThatIsNoGatewayIsNotFound()
        {
            HttpClient objClient = new HttpClient();
            // Replacing the method name with None asks for a method the gateway type does not
            // have.
            Assert.Equal(HttpStatusCode.NotFound, objClient.GetAsync(SiteAddress.Url + mstrGatewayUrl.Replace("GetPreloadImagesData", "None") + "3?render=0").Result.StatusCode);
            // MessageBox.Show is addressed like a gateway method on a type that is not a gateway,
            // so it must also answer 404.
            Assert.Equal(HttpStatusCode.NotFound, objClient.GetAsync(SiteAddress.Url + "Gizmox.WebGUI.Forms.MessageBox.Show.wgx/strText/Hello?render=Caption").Result.StatusCode);
        }
    }
}
