#region
using System;
using StartComp.Exceptions;
using Microsoft.WindowsAPICodePack.Dialogs;
using StartComp.Properties;
using System.Windows.Forms;
#endregion

namespace StartComp.Tools
{
	/// <summary>
	/// Provides methods to show modal messages, with an appropriate
	/// caption, title, icon and buttons (that do something).
	/// </summary>
	public static class Messager
	{
		/// <summary>
		/// Shows a critical error message. When no owner window handle is
		/// available, a plain message box without a parent window is shown instead
		/// of a task dialog.
		/// </summary>
		/// <param name="ownerWindowHandle">Handle of the owner window, or <see cref="IntPtr.Zero"/>.</param>
		/// <param name="message">The text to show.</param>
		public static void ShowCriticalErrorTaskDialog(IntPtr ownerWindowHandle, string message)
		{
			// A zero handle means no owner window is known, so the plain MessageBox fallback is
			// used instead of a task dialog.
			if (ownerWindowHandle == IntPtr.Zero)
			{
				// There is no reliable top visible Handle, so just show a standard messagebox with no icons and no custom buttons.
				message = StrHlp.FormatCC(Properties.Resources.appCriticalErrorOccured, message);
				// Casting zero to MessageBoxOptions means that no extra options are set.
				MessageBox.Show(message, Properties.Resources.error, MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1,
				                (MessageBoxOptions)0);
			}
			else
			{
				// The task dialog is disposed when the block ends, which happens only after the
				// modal Show returns.
				using (TaskDialog dialog = new TaskDialog(true))
				{
					dialog.Icon = TaskDialogStandardIcon.Error;
					dialog.Caption = Properties.Resources.error;
					dialog.InstructionText = Properties.Resources.appCriticalErrorInstruction;
					dialog.Text = StrHlp.FormatCC(Properties.Resources.appCriticalErrorOccured, message);
					dialog.StandardButtons = TaskDialogStandardButtons.Ok;
					dialog.StartupLocation = TaskDialogStartupLocation.CenterOwner;
					dialog.OwnerWindowHandle = ownerWindowHandle;
					// Cancelable lets Esc or the close button dismiss the dialog as well as the OK
					// button.
					dialog.Cancelable = true;

					dialog.Show();
				}
			}
		}

		/// <summary>
		/// Shows an error message dialog with an OK button.
		/// </summary>
		/// <param name="message">The text to show. Usually the Message property of an <see cref="System.Exception"/>.</param>
		/// <returns>Always returns <see cref="TaskDialogResult.Ok"/><param>OK</param>.</returns>
		public static TaskDialogResult ShowErrorTaskDialog(string message)
		{
			using (TaskDialog dialog = new TaskDialog(true))
			{
				dialog.Icon = TaskDialogStandardIcon.Error;
				dialog.Caption = Properties.Resources.error;
				dialog.InstructionText = Properties.Resources.appErrorInstruction;
				dialog.Text = StrHlp.FormatCC(Properties.Resources.appErrorOccured, message);
				dialog.StandardButtons = TaskDialogStandardButtons.Ok;
				dialog.StartupLocation = TaskDialogStartupLocation.CenterOwner;
				// The dialog attaches to whatever form Program reports as topmost. CenterOwner
				// depends on that handle.
				dialog.OwnerWindowHandle = Program.FindTopFormHandle();
				dialog.Cancelable = true;

				// With only OK on offer the usual result is Ok, but a cancelable dialog can also
				// return Cancel.
				return dialog.Show();
			}
		}

		/// <summary>
		/// Shows an informational message.
		/// </summary>
		/// <param name="instruction">The instruction. What the user should do or what he should make note of.</param>
		/// <param name="text">The actual text.</param>
		/// <returns>Always returns <see cref="TaskDialogResult.Ok"/><param>OK</param>.</returns>
		public static TaskDialogResult ShowInfoTaskDialog(string instruction, string text)
		{
			using (TaskDialog dialog = new TaskDialog(true))
			{
				dialog.Icon = TaskDialogStandardIcon.Information;
				dialog.Caption = Properties.Resources.information;
				dialog.InstructionText = instruction;
				dialog.Text = text;
				dialog.StandardButtons = TaskDialogStandardButtons.Ok;
				dialog.StartupLocation = TaskDialogStartupLocation.CenterOwner;
				// The owner is looked up at call time, so the dialog centres on the form that is
				// topmost at that moment.
				dialog.OwnerWindowHandle = Program.FindTopFormHandle();
				dialog.Cancelable = true;

				return dialog.Show();
			}
		}
	}
}
