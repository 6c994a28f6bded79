using System;
using System.Windows.Forms;

namespace StartComp.Controls
{
	/// <summary>
	/// Base form that raises events for extra system-menu commands, can refuse moving or opening
	/// the system menu, and hands hotkey, device, DWM and work-area messages to virtual hooks.
	/// </summary>
	public class FormEx : Form
	{
		/// <summary>
		/// Command ids of the extra system-menu items; WndProc compares the whole wParam against
		/// them, so they must not collide with the SC_* values.
		/// </summary>
		protected const int InfoId = 256;
		protected const int HelpId = 257;
		protected const int HistoryId = 259;
		protected const int SettingsId = 260;
		protected const int SearchId = 261;

		private SystemMenu formSystemMenu;
		private bool isSystemMenuAccessible = true;
		private bool isFormMoveable;
		#region Custom events to the form
		public event EventHandler OnInfo;
		public event EventHandler OnHelp;
		public event EventHandler OnHistory;
		public event EventHandler OnSettings;
		public event EventHandler OnSearch;
		#endregion
		protected SystemMenu FormSystemMenu
		{
			get { return this.formSystemMenu; }
			set { this.formSystemMenu = value; }
		}
		protected bool IsFormMoveable
		{
			get { return this.isFormMoveable; }
			set { this.isFormMoveable = value; }
		}
		protected bool IsSystemMenuAccessible
		{
			get { return this.isSystemMenuAccessible; }
			set { this.isSystemMenuAccessible = value; }
		}
		#region Overridden methods of the base class
		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			this.OnInitSystemMenu();
		}
		protected override void WndProc(ref Message m)
		{
			//React to the system menu click
			if (m.Msg == NativeMethods.WM_SYSCOMMAND)
			{
				//When the form is not moveable application should ignore the mouse move of the form.
				if (!IsFormMoveable && (m.WParam.ToInt32() & 0xfff0) == NativeMethods.SC_MOVE)
				{
					return;
				}
				//When the system menu is not accessible application should ignore selection of the system menu.
				if (!IsSystemMenuAccessible && (m.WParam.ToInt32() & 0xfff0) == NativeMethods.SC_KEYMENU)
				{
					return;
				}
				// Unmasked compare: a custom command is swallowed only when a handler is attached,
				// otherwise it falls through to base.WndProc.
				switch (m.WParam.ToInt32())
				{
					case InfoId:
						if (OnInfo != null)
						{
							OnInfo(this, new EventArgs());
							return;
						}
						break;
					case HelpId:
						if (OnHelp != null)
						{
							OnHelp(this, new EventArgs());
							return;
						}
						break;
					case HistoryId:
						if (OnHistory != null)
						{
							OnHistory(this, new EventArgs());
							return;
						}
						break;
					case SettingsId:
						if (this.OnSettings != null)
						{
							OnSettings(this, new EventArgs());
							return;
						}
						break;
					case SearchId:
						if (OnSearch != null)
						{
							OnSearch(this, new EventArgs());
							return;
						}
						break;
				}//end switch
			}
			if (m.Msg == NativeMethods.WM_NCLBUTTONDOWN)
			{
				if (OnNclButtonDown(m))
				{
					return;
				}
			}
			if (m.Msg == NativeMethods.WM_NCRBUTTONDOWN)
			{
				if (m.WParam.ToInt32() == NativeMethods.HTCLOSE)
				{
					if (OnNcrButtonOnCloseDown(m))
					{
						return;
					}
				}
				// Right-click on the caption would open the system menu, so it is dropped when the
				// menu is blocked.
				if (!IsSystemMenuAccessible && (m.WParam.ToInt32() == NativeMethods.HTCAPTION))
				{
					return;
				}
			}
			if ((m.Msg == NativeMethods.WM_NCRBUTTONUP) && (m.WParam.ToInt32() == NativeMethods.HTCLOSE))
			{
				if (OnNcrButtonOnCloseUp(m))
				{
					return;
				}
			}
			if (m.Msg == NativeMethods.WM_INITMENUPOPUP)
			{
				if (OnInitMenuPopup(m))
				{
					return;
				}
			}
			// No return here and below: these messages are observed and then still passed to
			// base.WndProc.
			if ((m.Msg == NativeMethods.WM_DWMCOMPOSITIONCHANGED)
				|| (m.Msg == NativeMethods.WM_DWMNCRENDERINGCHANGED))
			{
				this.OnDwmCompositionChanged();
			}
			//Check if it is a hotkey message
			if (m.Msg == NativeMethods.WM_HOTKEY)
			{
				this.OnHotkey();
			}
			//Check if the application should be closed
			if (m.Msg == NativeMethods.WM_THISAPP_MAINFORM_CLOSE)
			{
				// Close() runs before base.WndProc also receives the message.
				Close();
			}
			//Check if device has changed
			if (m.Msg == NativeMethods.WM_DEVICECHANGE)
			{
				this.OnDeviceChanged();
			}
			//Check if working area of the desktop has changed
			if (m.Msg == NativeMethods.WM_SETTINGCHANGE)
			{
				//The wParam value is an element of the SPI_* group
				//from the Platform SDK that identifies the system
				//parameter that changed.
				if (m.WParam.ToInt32() == (int)NativeMethods.SystemParametersInfoActions.SPI_SETWORKAREA)
				{
					this.OnWorkAreaChanged();
				}
			}
			//Call the base WndProc if message has not been processed yet
			base.WndProc(ref m);
		}
		#endregion
		#region Overridable methods
		/// <summary>
		/// Called from OnLoad, when Handle already exists.
		/// </summary>
		protected virtual bool OnInitSystemMenu()
		{
			this.formSystemMenu = new SystemMenu(this.Handle);
			if (this.formSystemMenu == null)
			{
				return false;
			}
			return true;
		}
		/// <summary>
		/// Return true from these hooks to stop the message reaching base.WndProc.
		/// </summary>
		protected virtual bool OnNclButtonDown(Message message)
		{
			return false;
		}
		protected virtual bool OnNcrButtonOnCloseDown(Message message)
		{
			return false;
		}
		protected virtual bool OnNcrButtonOnCloseUp(Message message)
		{
			return false;
		}
		protected virtual bool OnInitMenuPopup(Message message)
		{
			return false;
		}
		protected virtual void OnDwmCompositionChanged() { }
		protected virtual void OnHotkey() { }
		protected virtual void OnDeviceChanged() { }
		protected virtual void OnWorkAreaChanged() { }
		#endregion
		#region Not overridable methods
		/// <summary>
		/// The hotkey id is GetHashCode(), so a form holds one hotkey at a time and UninstallHotKey
		/// must run with the same form; the return code is not checked.
		/// </summary>
		protected void InstallHotKey(Keys key, NativeMethods.MOD fsmodifiers)
		{
			NativeMethods.RegisterHotKey(this.Handle, this.GetHashCode(), (uint)fsmodifiers,
				(uint)key);
		}
		protected void UninstallHotKey()
		{
			NativeMethods.UnregisterHotKey(this.Handle, this.GetHashCode());
		}
		protected void SetToForeground()
		{
			NativeMethods.SetForegroundWindow(Handle);
		}
		#endregion
	}
}
