/*
 * Starts the configuration window on an STA thread with visual styles, and routes unhandled
 * exceptions on the UI thread to the core logger.
 */
namespace OBVOVO.EZVTransfer.Config
{
	using System;
	using System.Windows.Forms;

	static class Program
	{
		/// <summary>
		/// Der Haupteinstiegspunkt für die Anwendung.
		/// </summary>
		[STAThread]
		static void Main()
		{
			Application.EnableVisualStyles();
			Application.SetCompatibleTextRenderingDefault(false);
			Application.ThreadException += Core.Logger.UnhandledException;
			Application.Run(new FormConfig());
		}
	}
}
