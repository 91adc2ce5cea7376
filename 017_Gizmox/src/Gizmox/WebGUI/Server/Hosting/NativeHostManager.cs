namespace Gizmox.WebGUI.Server.Hosting
{
    using System;
    using System.Threading;
    using App;

    /// <summary>
    /// Native host manager class
    /// </summary>
    public class NativeHostManager
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="NativeHostManager"/> class.
        /// </summary>
        public NativeHostManager()
        {
        }

        /// <summary>
        /// Runs the session cleaning loop.
        /// </summary>
        public void Work()
        {
            // The loop never ends, so Work blocks its calling thread for good and must run on a
            // thread of its own.
            while (true)
            {
                //  Sleep for a minute - that's the judge frequency.
                System.Threading.Thread.Sleep(TimeSpan.FromMinutes(1));

                //  Do work.
                this.DoWork();
            }
        }

        /// <summary>
        /// Cleans the host sessions.
        /// </summary>
        private void DoWork()
        {
            // An exception here is not caught and ends the loop along with its thread.
            SessionCleaner.CleanSessions();
        }
    }
}
