/*
 * Runs a form on its own STA thread and drives it once it is on screen. A Windows Forms timer on
 * that thread checks the open forms every 300 ms, passes the first visible target to objDrive
 * once, then closes it so that objShow can return. The calling thread waits for that thread with a
 * timeout and rethrows any failure.
 */
using System;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace Gizmox.Tests
{
    /// <summary>Shows a form on an STA thread and drives it once it is shown.</summary>
    internal static class Ui
    {
        public static void Run(Action objShow, Func<Form, bool> objIsTarget, Action<Form> objDrive, int intTimeout = 90000)
        {
            Exception objError = null;
            bool blnDriven = false;
            Thread objThread = new Thread(delegate ()
            {
                // This timer ticks through the thread's message loop, so it fires only while
                // objShow is showing a form on this thread.
                System.Windows.Forms.Timer objTimer = new System.Windows.Forms.Timer();
                objTimer.Interval = 300;
                objTimer.Tick += delegate
                {
                    foreach (Form objForm in Application.OpenForms)
                    {
                        if (objForm.Visible && objIsTarget(objForm))
                        {
                            // The timer is stopped before driving, so ticks during a drive that
                            // pumps messages can't drive the form a second time.
                            objTimer.Stop();
                            try { objDrive(objForm); blnDriven = true; }
                            catch (Exception objException) { objError = objException; }
                            finally { if (!objForm.IsDisposed && objForm.Visible) objForm.Close(); }
                            return;
                        }
                    }
                };
                objTimer.Start();
                try { objShow(); }
                catch (Exception objException) { objError = objError ?? objException; }
                objTimer.Stop();
            });
            objThread.SetApartmentState(ApartmentState.STA);
            objThread.Start();
            Assert.True(objThread.Join(intTimeout), "the form did not close");
            if (objError != null) throw new Exception("form run failed", objError);
            Assert.True(blnDriven, "the form was not shown");
        }

        public static T Find<T>(Control objParent, string strName) where T : Control
        {
            // Searches all descendants and takes the first match. With no match, the indexing
            // throws.
            return (T)objParent.Controls.Find(strName, true)[0];
        }

        public static void Shot(Form objForm, string strName)
        {
            string strDir = Environment.GetEnvironmentVariable("VSI_SHOTS");
            if (!string.IsNullOrEmpty(strDir))
            {
                objForm.Refresh();
                System.Diagnostics.Process.Start("import", "-window root " + Path.Combine(strDir, strName + ".png")).WaitForExit();
            }
        }
    }
}
