using System;
using Gizmox.WebGUI.Common.Interfaces;

namespace Gizmox.WebGUI.Forms
{
    /// <summary>
    /// Holds the context of the request being served on this thread; the router sets it.
    /// </summary>
    public static class VWGContext
    {
        [ThreadStatic]
        private static IContext mobjCurrent;

        public static IContext Current
        {
            get { return mobjCurrent; }
            set { mobjCurrent = value; }
        }
    }
}
