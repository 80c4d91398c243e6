/*
 * Base form that captures the creating thread's SynchronizationContext and uses it to queue
 * parameterless delegates back onto that thread. It also offers message boxes titled with
 * AppConfig.AppName and a helper that attaches help strings through one shared HelpProvider.
 */
using System;
using System.Windows.Forms;
using System.Threading;
using OBVOVO.EZVTransfer.Core;

namespace OBVOVO.EZVTransfer.CoreGUI
{
    public class FormBase : Form
    {
        /// <summary>
        /// Captured in the constructor, so a form built on the UI thread sends work to the UI
        /// thread. If no context is set, a WindowsFormsSynchronizationContext is created.
        /// </summary>
        private SynchronizationContext synContext;
        protected HelpProvider _help = new HelpProvider();

        protected FormBase()
        {
            synContext = SynchronizationContext.Current;

            if (synContext == null)
            {
                // für Windows Forms anlegen, wenn noch keiner gesetzt ist
                synContext = new WindowsFormsSynchronizationContext();
            }
        }

        public void DoWorkThreadSafe(Delegate d)
        {
            DoWorkThreadSafe(d, true);
        }

        /// <summary>
        /// Post queues the work and returns at once, so the caller does not wait for d. d is called
        /// with no arguments, so it must take no parameters, and any exception it throws happens on
        /// the context's thread rather than the caller's. When doEvents is true,
        /// Application.DoEvents then processes pending window messages.
        /// </summary>
        public void DoWorkThreadSafe(Delegate d, bool doEvents)
        {
            if (doEvents)
            {
                synContext.Post(state =>
                   {
                       d.DynamicInvoke(new object[] { });
                       Application.DoEvents();
                   }, null);
            }
            else
            {
                synContext.Post(state =>
                   {
                       d.DynamicInvoke(new object[] { });
                   }, null);
            }
        }

        protected void WarningBox(string msg)
        {
            System.Windows.Forms.MessageBox.Show(msg, AppConfig.AppName + " - Warnung",
                System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
        }

        protected void ErrorBox(string msg)
        {
            System.Windows.Forms.MessageBox.Show(msg, AppConfig.AppName + " - Fehler",
                System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
        }

        protected void InfoBox(string msg)
        {
            System.Windows.Forms.MessageBox.Show(msg, AppConfig.AppName + " - Information",
                System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
        }

        /// <summary>
        /// Registers s as the help text shown for c through the shared _help provider.
        /// </summary>
        protected void setHelpString(Control c, string s)
        {
            _help.SetShowHelp(c, true);
            _help.SetHelpString(c, s);
        }
    }
}
