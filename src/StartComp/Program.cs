using System;
using System.Threading;
using System.Windows.Forms;
using Microsoft.VisualBasic.ApplicationServices;
using StartComp.Data;
using StartComp.Forms;
using StartComp.Tools;

namespace StartComp
{
	/// <summary>
	/// Starts the single instance of the application with the main window.
	/// </summary>
	internal static class Program
	{
		private static SCMainForm mainForm;

		[STAThread]
		private static void Main()
		{
			Application.EnableVisualStyles();
			Application.SetCompatibleTextRenderingDefault(false);
			Thread.CurrentThread.CurrentUICulture = SCConfiguration.GetCulture();

			Application.ThreadException += (sender, e) => ReportCriticalError(e.Exception);
			AppDomain.CurrentDomain.UnhandledException += (sender, e) => ReportCriticalError((Exception)e.ExceptionObject);

			mainForm = new SCMainForm();
			SingleInstanceApp.Run(mainForm, Startup, StartupNextInstance);
		}

		/// <summary>
		/// Returns the handle of the main window, or IntPtr.Zero when it does not exist.
		/// </summary>
		internal static IntPtr FindMainFormHandle()
		{
			return mainForm != null && mainForm.IsHandleCreated ? mainForm.Handle : IntPtr.Zero;
		}

		/// <summary>
		/// Returns the handle of the most recently opened visible form, or IntPtr.Zero when none is open.
		/// </summary>
		internal static IntPtr FindTopFormHandle()
		{
			for (int index = Application.OpenForms.Count - 1; index >= 0; index--)
			{
				Form form = Application.OpenForms[index];
				if (form.Visible && form.IsHandleCreated)
				{
					return form.Handle;
				}
			}
			return IntPtr.Zero;
		}

		private static void Startup(object sender, StartupEventArgs e)
		{
			if (SCConfiguration.GetCheckForUpdatesOnStart())
			{
				VersionChecker.CheckForUpdates(new Uri(Properties.Settings.Default.VersionInfoUri));
			}
		}

		private static void StartupNextInstance(object sender, StartupNextInstanceEventArgs e)
		{
			mainForm.ShowHideForm(true);
		}

		private static void ReportCriticalError(Exception exception)
		{
			Messager.ShowCriticalErrorTaskDialog(FindTopFormHandle(), exception.Message);
		}
	}
}
