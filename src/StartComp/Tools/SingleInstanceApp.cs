#region
using System.Windows.Forms;
using Microsoft.VisualBasic.ApplicationServices;
#endregion

namespace StartComp.Tools
{
	/// <summary>
	/// Provides a class which ensures only one instance of the application is
	/// active at any time, and provides a <see cref="System.EventHandler"/> for
	/// <see cref="SingleInstanceApp.StartupNextInstance"/>.
	/// </summary>
	public sealed class SingleInstanceApp : WindowsFormsApplicationBase
	{
		/// <summary>
		/// Private so that no class can initialize it except the class itself.
		/// </summary>
		private SingleInstanceApp()
			: base()
		{
			// This must be set before Run. Otherwise a second start would open a new instance
			// instead of raising StartupNextInstance in the first.
			IsSingleInstance = true;
		}

		/// <summary>
		/// Creates, configures and start the singlinstance instance.
		/// </summary>
		/// <param name="form">The entry form to show on new instances.</param>
		/// <param name="startupHandler">Provides the handler which executes on startup.</param>
		/// <param name="startupNextInstanceHandler">Provides the handler which executes on subsequent attempts to start this instance.</param>
		public static void Run(Form form,
		                       StartupEventHandler startupHandler,
		                       StartupNextInstanceEventHandler startupNextInstanceHandler)
		{
			// The constructor is private, so this method is the only way to start the app in
			// single-instance mode.
			SingleInstanceApp instance = new SingleInstanceApp();

			instance.MainForm = form;

			instance.Startup += startupHandler;
			instance.StartupNextInstance += startupNextInstanceHandler;

			// Run blocks until the main form closes. In a second process it hands the arguments to
			// the first one and then returns.
			instance.Run(System.Environment.GetCommandLineArgs());
		}
	}
}
