/*
 * Hosts the Silverlight application. At startup it creates one shared Main view, exposes it to
 * browser script under the name "Main" and makes it the page's root visual. Static members then
 * forward to that view's layout root, busy box, popups panel, session and error list. The explicit
 * IApp members forward to those same statics, so callers that only hold the interface reach the
 * same single Main. Most members need Startup to have run first: until then the static field is
 * null.
 */
using Gizmox.WebGUI.Silverlight.Common.Interfaces;
using Gizmox.WebGUI.Silverlight.Controls;
using Gizmox.WebGUI.Silverlight.State;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Browser;
using System;
namespace Gizmox.WebGUI.Silverlight
{
    public partial class App : Application, IApp
    {
        /// <summary>
        /// Set once in Application_Startup and shared by every static member below; null before
        /// startup.
        /// </summary>
        private static Main mobjMain;
        public App()
        {
            // The handlers are attached before InitializeComponent, so they are in place before
            // any XAML-declared resources load.
            this.Startup += this.Application_Startup;
            this.Exit += this.Application_Exit;
            this.UnhandledException += this.Application_UnhandledException;
            InitializeComponent();
        }
        private void Application_Startup(object sender, StartupEventArgs e)
        {
            mobjMain = new Main();
            // The object is registered before it becomes the root visual, so browser JavaScript
            // can call its scriptable members under the name "Main".
            HtmlPage.RegisterScriptableObject("Main", mobjMain);
            this.RootVisual = mobjMain;
        }
        private void Application_Exit(object sender, EventArgs e)
        {
        }
        private void Application_UnhandledException(object sender, ApplicationUnhandledExceptionEventArgs e)
        {
        }
        /// <summary>
        /// There is no null check, so reading this before Startup throws a NullReferenceException;
        /// BusyBox and Popups behave the same way.
        /// </summary>
        internal static System.Windows.Controls.Panel LayoutRoot
        {
            get
            {
                return mobjMain.LayoutRoot;
            }
        }
        internal static BindableBusyBox BusyBox
        {
            get
            {
                return mobjMain.BusyBox;
            }
        }
        public static BindablePopupsPanel Popups
        {
            get
            {
                return mobjMain.Popups;
            }
        }
        /// <summary>
        /// Unlike the properties above, this returns null instead of throwing when no Main exists
        /// yet.
        /// </summary>
        public static Session Session
        {
            get
            {
                if (mobjMain != null)
                {
                    return mobjMain.Session;
                }
                return null;
            }
        }
        /// <summary>
        /// Does nothing before startup. Otherwise it builds a 400×200 window titled "Application
        /// Error..." at canvas position (300, 100), shows the message in a text box inside a scroll
        /// viewer that scrolls when the text overflows, and adds it to Main's error items so each
        /// call adds another window.
        /// </summary>
        public static void ShowMessage(string strMessage)
        {
            if (mobjMain != null)
            {
                var objWindow = new BindableWindow();
                Canvas.SetLeft(objWindow, 300);
                Canvas.SetTop(objWindow, 100);
                objWindow.Width = 400;
                objWindow.Height = 200;
                objWindow.Text = "Application Error...";
                var objTextBox = new System.Windows.Controls.TextBox();
                objTextBox.Text = strMessage;
                var objScroll = new ScrollViewer();
                objScroll.Content = objTextBox;
                objScroll.HorizontalScrollBarVisibility = ScrollBarVisibility.Auto;
                objScroll.VerticalScrollBarVisibility = ScrollBarVisibility.Auto;
                objWindow.Content = objScroll;
                mobjMain.Errors.Items.Add(objWindow);
            }
        }
        public static void ShowError(Exception objException)
        {
            ShowMessage(objException.ToString());
        }
        /// <summary>
        /// Setting Handled after showing the exception text keeps the runtime from treating the
        /// exception as unhandled.
        /// </summary>
        public void OnUnhandledException(object sender, ApplicationUnhandledExceptionEventArgs e)
        {
            ShowError(e.ExceptionObject);
            e.Handled = true;
        }
        void IApp.AddPopup(object item)
        {
            Popups.Items.Add(item);
        }
        void IApp.RemovePopup(object item)
        {
            Popups.Items.Remove(item);
        }
        void IApp.ShowError(Exception objException)
        {
            ShowError(objException);
        }
        IBusyBox IApp.BusyBox
        {
            get
            {
                return BusyBox;
            }
        }
        System.Windows.Controls.Panel IApp.LayoutRoot
        {
            get
            {
                return LayoutRoot;
            }
        }
        void IApp.ShowMessage(string strMessage)
        {
            ShowMessage(strMessage);
        }
    }
}
