/*
 * Starts the Silverlight application with MainPage as its root visual and, when no debugger is
 * attached, turns unhandled exceptions into a JavaScript error in the hosting page instead of
 * letting them stop the application.
 */
namespace ExportGridToPDFDemo
{
    using System;
    using System.Windows;
    using System.Windows.Browser;

    public partial class App : Application
    {
        #region Constructor

        public App()
        {
            this.Startup += this.Application_Startup;
            this.Exit += this.Application_Exit;
            this.UnhandledException += this.Application_UnhandledException;

            this.InitializeComponent();
        }

        #endregion

        #region Methods

        private void Application_Startup(object sender, StartupEventArgs e)
        {
            this.RootVisual = new MainPage();
        }

        private void Application_Exit(object sender, EventArgs e)
        {
        }

        private void Application_UnhandledException(object sender, ApplicationUnhandledExceptionEventArgs e)
        {
            //It is also useful to consider logging exceptions - via a web service, a database, an isolated storage file... 

            // Only prevent debugging exceptions if we want to run without the debugger
            if (!System.Diagnostics.Debugger.IsAttached)
            {
                // Marking the exception handled keeps the application running, and the report is
                // queued on the dispatcher so it runs after this handler returns.
                e.Handled = true;
                Deployment.Current.Dispatcher.BeginInvoke(() => this.ReportErrorToDOM(e));
            }
        }

        private void ReportErrorToDOM(ApplicationUnhandledExceptionEventArgs e)
        {
            try
            {
                string errMsg = e.ExceptionObject.Message + e.ExceptionObject.StackTrace;
                // Makes the text fit inside the double-quoted script literal below: backslashes
                // are doubled first so the later \n escapes stay single, double quotes become
                // apostrophes, and each line break form becomes \n, so a "x" followed by CRLF ends
                // up as 'x'\n.
                errMsg = errMsg.Replace(@"\", @"\\").Replace('"', '\'').Replace("\r\n", @"\n").Replace("\n", @"\n").Replace("\r", @"\n");

                System.Windows.Browser.HtmlPage.Window
                    .Eval("throw new Error(\"Unhandled Error in Silverlight Application " + errMsg + "\");");
            }
            catch (Exception)
            {
            }

        }

        #endregion

    }
}
