/*
 * Extends the WinForms list view with behaviour driven through native messages. It can lock column
 * sizes by blocking header drags, header double-clicks, the header cursor and Ctrl+Add. It toggles
 * collapsible groups on a header double-click or a collapse-button click. It stretches the first
 * column and the tiles to the control width, and sets group states, footers and a faded background
 * image. A one-shot timer clears the bold font of a newly selected item after two seconds. Group
 * ids are read through reflection, and the item's index in Groups is used when that read fails.
 */
using System;
using System.Drawing;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Timers;
using StartComp.Tools;

namespace StartComp.Controls
{
	public class ListViewEx : ListView
	{
		#region Constants
		/// <summary>
		/// Pixels held back from the control width when sizing the first column and the tiles.
		/// </summary>
		private const int NormalWidth = 4;
		#endregion
		#region Private fields
		/// <summary>
		/// Interval is 2000 ms; the constructor makes it one-shot and runs its handler on the
		/// list's thread.
		/// </summary>
		private System.Timers.Timer changeSelectedItemFontTimer = new System.Timers.Timer(2000);
		private HeaderControl headerControl;
		private bool lockColumnSize = true;
		private int tileHeight;
		private int tileWidth;
		#endregion
		#region Ctors
		public ListViewEx()
		{
			ChangeSelectedItemFontTimer.AutoReset = false;
			ChangeSelectedItemFontTimer.Elapsed += ChangeSelectedItemFontTimerElapsed;
			// With SynchronizingObject set, Elapsed is marshalled to the control's thread, so the
			// handler may touch items and fonts.
			ChangeSelectedItemFontTimer.SynchronizingObject = this;
			DoubleBuffered = true;
			ItemSelectionChanged += ListViewItemSelectionChanged;
		}
		#endregion
		#region Public properties
		public bool LockColumnSize
		{
			get { return this.lockColumnSize; }
			set { this.lockColumnSize = value; }
		}
		public int TileHeight
		{
			get { return this.tileHeight; }
			set { this.tileHeight = value; }
		}
		public int TileWidth
		{
			get { return this.tileWidth; }
			set { this.tileWidth = value; }
		}
		#endregion
		#region Overridden virtual methods
		protected override CreateParams CreateParams
		{
			get
			{
				CreateParams cp = base.CreateParams;
				// XOR flips this style bit: it clears the bit if the base parameters already had
				// it set.
				cp.Style ^= 0x4000;
				return cp;
			}
		}
		#endregion
		#region Private properties
		private System.Timers.Timer ChangeSelectedItemFontTimer
		{
			get { return this.changeSelectedItemFontTimer; }
		}
		#endregion
		#region Public methods
		/// <summary>
		/// Widths of the added columns are kept, and the first column is then refitted to take the
		/// remaining width.
		/// </summary>
		public ColumnHeader AddColumnHeader(string text, int width, HorizontalAlignment textAlign)
		{
			ColumnHeader columnHeader = new ColumnHeader();
			columnHeader.Text = text;
			columnHeader.Width = width;
			columnHeader.TextAlign = textAlign;
			Columns.Add(columnHeader);
			FixColumnHeaderWidth();
			return columnHeader;
		}
		public void SetBackgroundImage(Bitmap backgroundImage, int alpha)
		{
			NativeMethods.LVBKIMAGE lvbkImage = new NativeMethods.LVBKIMAGE();
			// A null image sends a zero bitmap handle with the same flags.
			lvbkImage.ulFlags = 0x10000000;
			lvbkImage.hbm = IntPtr.Zero;
			if (backgroundImage != null)
			{
				lvbkImage.hbm = MakeBackgroundImage(backgroundImage, alpha);
			}
			NativeMethods.SendMessage(Handle, NativeMethods.LVM_SETBKIMAGE, 0, ref lvbkImage);
		}
		public void SetGroupState(NativeMethods.ListViewGroupState listViewGroupState)
		{
			// Each group is set without a refresh; the list is refreshed once after the loop.
			foreach (ListViewGroup listViewGroup in Groups)
			{
				SetListViewGroupState(listViewGroup, listViewGroupState, false);
			}
			RefreshListView();
		}
		public void SetGroupFooter(ListViewGroup listViewGroup, string text)
		{
			SetListViewGroupFooter(listViewGroup, text);
		}
		/// <summary>
		/// Selects and focuses the first item, if there is one.
		/// </summary>
		public void SelectFirstItem()
		{
			if (Items.Count > 0)
			{
				Items[0].Selected = true;
				Items[0].Focused = true;
			}
		}

		public void RefreshListView()
		{
			this.Refresh();
			FixColumnHeaderWidth();
			FixTileWidth();
		}
		#endregion
		#region Overridden protected methods
		protected override void OnCreateControl()
		{
			base.OnCreateControl();
			// Needs the list's window handle, so it runs after base.OnCreateControl; the header
			// window is subclassed from here on.
			headerControl = new HeaderControl(this);
			RefreshListView();
			NativeMethods.SetWindowTheme(Handle, "explorer", null);
			NativeMethods.SendMessage(Handle, 0x1036, 0xC10000, 0xC10000);
		}
		protected override void WndProc(ref Message m)
		{
			if (m.Msg == NativeMethods.WM_NOTIFY)
			{
				NativeMethods.NMHDR nmHdr = (NativeMethods.NMHDR)m.GetLParam(typeof(NativeMethods.NMHDR));
				// Returning 1 to the header's begin-track notification stops the drag, so columns
				// cannot be resized by mouse while locked.
				if (nmHdr.code == NativeMethods.HDN_BEGINTRACK && LockColumnSize)
				{
					m.Result = new IntPtr(1);
					return;
				}
			}
			if (m.Msg == NativeMethods.WM_LBUTTONDBLCLK)
			{
				Point point = NativeMethods.LParamToPoint(m.LParam);
				NativeMethods.LVHITTESTINFO hittestinfo = new NativeMethods.LVHITTESTINFO();
				hittestinfo.pt.x = point.X;
				hittestinfo.pt.y = point.Y;
				// The value returned by the hit test is used directly as the group id in the calls
				// below.
				int subItemIndex = NativeMethods.SendMessage(Handle, NativeMethods.LVM_SUBITEMHITTEST, -1,
					ref hittestinfo);
				if ((subItemIndex != -1) && ((hittestinfo.flags & NativeMethods.LVHITTESTFLAGS.LVHT_EX_GROUP_HEADER) != 0))
				{
					if (IsListViewGroupCollapsible(subItemIndex))
					{
						if (ExpandOrCollapseListViewGroup(subItemIndex, !IsListViewGroupCollapsed(subItemIndex)))
						{
							RefreshListView();
						}
					}
					// A double-click on a group header is always swallowed here, even when the
					// group is not collapsible.
					return;
				}
				// Any other double-click goes on to base.WndProc, which hands it to the list once.
			}
			if (m.Msg == NativeMethods.WM_LBUTTONUP)
			{
				Point point = NativeMethods.LParamToPoint(m.LParam);
				NativeMethods.LVHITTESTINFO hittestinfo = new NativeMethods.LVHITTESTINFO();
				hittestinfo.pt.x = point.X;
				hittestinfo.pt.y = point.Y;
				int subItemIndex = NativeMethods.SendMessage(Handle, NativeMethods.LVM_SUBITEMHITTEST, -1,
					ref hittestinfo);
				// Only a release over the group's collapse button toggles; other releases go on to
				// base.WndProc.
				if ((subItemIndex != -1) && ((hittestinfo.flags & NativeMethods.LVHITTESTFLAGS.LVHT_EX_GROUP_COLLAPSE) != 0))
				{
					if (IsListViewGroupCollapsible(subItemIndex))
					{
						if (ExpandOrCollapseListViewGroup(subItemIndex, !IsListViewGroupCollapsed(subItemIndex)))
						{
							RefreshListView();
						}
					}
					return;
				}
			}
			base.WndProc(ref m);
		}
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				// The timer is stopped and released with the list, so it cannot fire against it.
				ChangeSelectedItemFontTimer.Dispose();
			}
			base.Dispose(disposing);
		}
		protected override void OnKeyDown(KeyEventArgs e)
		{
			if (LockColumnSize)
			{
				// Ctrl with the keypad Add key is swallowed while columns are locked.
				if ((e.KeyCode == Keys.Add) && (e.Modifiers == Keys.Control))
				{
					e.Handled = true;
					return;
				}
			}
			base.OnKeyDown(e);
		}
		#endregion
		#region Static methods
		/// <summary>
		/// Reads the non-public ID property by reflection; returns null when the property is
		/// missing or its value is null or not an int.
		/// </summary>
		private static int? GetListViewGroupId(ListViewGroup listViewGroup)
		{
			int? groupId = null;
			Type type = listViewGroup.GetType();
			if (type != null)
			{
				PropertyInfo prop = type.GetProperty("ID", BindingFlags.Instance | BindingFlags.NonPublic);
				if (prop != null)
				{
					object o = prop.GetValue(listViewGroup, null);
					if (o != null)
					{
						groupId = o as int?;
					}
				}
			}
			return groupId;
		}
		private static void SetListViewGroupState(ListViewGroup listViewGroup,
			NativeMethods.ListViewGroupState listViewGroupState, bool callRefresh)
		{
			// Null when reflection fails, and the index below is then used as the id.
			int? groupId = GetListViewGroupId(listViewGroup);
			// The index is the fallback when the group id cannot be read; wParam takes the same id.
			int groupIdToUse = listViewGroup.ListView.Groups.IndexOf(listViewGroup);
			NativeMethods.LVGROUP lvGroup = new NativeMethods.LVGROUP();
			lvGroup.CbSize = Marshal.SizeOf(lvGroup);
			lvGroup.State = listViewGroupState;
			lvGroup.Mask = NativeMethods.ListViewGroupMask.State;
			lvGroup.IGroupId = (groupId.HasValue ? groupId.Value : groupIdToUse);
			NativeMethods.SendMessage(listViewGroup.ListView.Handle, NativeMethods.LVM_SETGROUPINFO,
				lvGroup.IGroupId, ref lvGroup);
			if (callRefresh)
			{
				((ListViewEx)listViewGroup.ListView).RefreshListView();
			}
		}
		private static void SetListViewGroupFooter(ListViewGroup listViewGroup, string text)
		{
			int? groupId = GetListViewGroupId(listViewGroup);
			int groupIdToUse = listViewGroup.ListView.Groups.IndexOf(listViewGroup);
			NativeMethods.LVGROUP lvGroup = new NativeMethods.LVGROUP();
			lvGroup.CbSize = Marshal.SizeOf(lvGroup);
			lvGroup.PszFooter = text;
			lvGroup.Mask = NativeMethods.ListViewGroupMask.Footer;
			lvGroup.IGroupId = (groupId.HasValue ? groupId.Value : groupIdToUse);
			NativeMethods.SendMessage(listViewGroup.ListView.Handle, NativeMethods.LVM_SETGROUPINFO,
				lvGroup.IGroupId, ref lvGroup);
			((ListViewEx)listViewGroup.ListView).RefreshListView();
		}
		/// <summary>
		/// True only if every bit of the requested state is set; e.g. requesting Collapsed on a
		/// group that is only Collapsible gives false.
		/// </summary>
		private static bool IsListViewGroupInState(NativeMethods.LVGROUP lvgroup,
			NativeMethods.ListViewGroupState listViewGroupState)
		{
			if ((lvgroup.State & listViewGroupState) == listViewGroupState)
			{
				return true;
			}
			return false;
		}
		#endregion
		#region Private methods
		private bool IsListViewGroupCollapsed(int groupId)
		{
			NativeMethods.LVGROUP lvGroup = new NativeMethods.LVGROUP();
			lvGroup.CbSize = Marshal.SizeOf(lvGroup);
			lvGroup.IGroupId = groupId;
			lvGroup.Mask = NativeMethods.ListViewGroupMask.State;
			// Limits the state read back to the bits in this mask.
			lvGroup.StateMask = 1;
			NativeMethods.SendMessage(Handle, NativeMethods.LVM_GETGROUPINFO, groupId, ref lvGroup);
			return IsListViewGroupInState(lvGroup, NativeMethods.ListViewGroupState.Collapsed);
		}
		private bool IsListViewGroupCollapsible(int groupId)
		{
			NativeMethods.LVGROUP lvGroup = new NativeMethods.LVGROUP();
			lvGroup.CbSize = Marshal.SizeOf(lvGroup);
			lvGroup.IGroupId = groupId;
			lvGroup.Mask = NativeMethods.ListViewGroupMask.State;
			lvGroup.StateMask = 8;
			NativeMethods.SendMessage(Handle, NativeMethods.LVM_GETGROUPINFO, groupId, ref lvGroup);
			return IsListViewGroupInState(lvGroup, NativeMethods.ListViewGroupState.Collapsible);
		}
		private bool ExpandOrCollapseListViewGroup(int groupId, bool collapse)
		{
			NativeMethods.LVGROUP lvGroup = new NativeMethods.LVGROUP();
			lvGroup.CbSize = Marshal.SizeOf(lvGroup);
			lvGroup.Mask = NativeMethods.ListViewGroupMask.State;
			lvGroup.IGroupId = groupId;
			lvGroup.StateMask = 1;
			lvGroup.State = (collapse ?
				NativeMethods.ListViewGroupState.Collapsed : NativeMethods.ListViewGroupState.Normal);
			// Only -1 counts as failure; any other return means success, and the caller then
			// refreshes.
			int retVal = NativeMethods.SendMessage(Handle, NativeMethods.LVM_SETGROUPINFO, groupId, ref lvGroup);
			if (retVal == -1)
			{
				return false;
			}
			return true;
		}
		/// <summary>
		/// Gives column 0 whatever width the other columns leave. E.g. Width 400 with columns of
		/// 100 and 80 and a 17-pixel vertical scroll bar: 400 - 4 - 17 - 180 = 199. Without the
		/// scroll bar it is 216.
		/// </summary>
		private void FixColumnHeaderWidth()
		{
			if ((Columns != null) && (Columns.Count > 0))
			{
				int columnWidthToExclude = 0;
				int newColumnWidth = 0;
				for (int i = 1; i < Columns.Count; i++)
				{
					columnWidthToExclude += Columns[i].Width;
				}
				// The scroll bar width is subtracted only while it is visible, so the columns
				// never overlap it.
				if (ScrollBarInfo.IsScrollBarVisible(Handle, NativeMethods.OBJID.OBJID_VSCROLL))
				{
					newColumnWidth = Width - NormalWidth
						- SystemInformation.VerticalScrollBarWidth
						- columnWidthToExclude;
				}
				else
				{
					newColumnWidth = Width - NormalWidth - columnWidthToExclude;
				}
				if (Columns[0].Width != newColumnWidth)
				{
					Columns[0].Width = newColumnWidth;
				}
			}
		}
		private void FixTileWidth()
		{
			if (View == View.Tile)
			{
				// At least one tile per row; e.g. Width 500, TileWidth 160 gives 3 tiles of
				// (500-4-17)/3 = 159. TileWidth 0 (not set) gives one tile per row.
				int countTilesInWidth = Math.Max(1, this.TileWidth > 0 ? this.Width / this.TileWidth : 1);
				int noScrollTotalWidth = this.Width - NormalWidth
					- SystemInformation.VerticalScrollBarWidth;
				int newTileWidth = noScrollTotalWidth / countTilesInWidth;
				TileSize = new Size(newTileWidth, this.TileHeight);
			}
			else
			{
				// Outside tile view the tile size is reset to 1x1.
				TileSize = new Size(1, 1);
			}
		}
		private void ListViewItemSelectionChanged(object sender, ListViewItemSelectionChangedEventArgs e)
		{
			// Only a bold item becoming selected restarts the timer, so the full two seconds count
			// from the latest such selection.
			if (e.IsSelected && e.Item.Font.Bold)
			{
				if (ChangeSelectedItemFontTimer.Enabled)
				{
					ChangeSelectedItemFontTimer.Enabled = false;
					ChangeSelectedItemFontTimer.Stop();
				}
				ChangeSelectedItemFontTimer.Enabled = true;
				ChangeSelectedItemFontTimer.Start();
			}
		}
		private void ChangeSelectedItemFontTimerElapsed(object sender, ElapsedEventArgs e)
		{
			// Nothing is changed unless exactly one item is still selected and bold when the timer
			// fires.
			if (SelectedItems.Count == 1)
			{
				if ((SelectedItems[0] != null) && SelectedItems[0].Font.Bold)
				{
					SelectedItems[0].Font = this.Font;
					this.Invalidate();
				}
			}
		}
		/// <summary>
		/// Paints the back colour, draws the image over it, then covers it with the back colour at
		/// the given alpha. Alpha 0 leaves the image as drawn; alpha 255 hides it fully. Returns a
		/// GDI bitmap handle made before the managed bitmap is disposed.
		/// </summary>
		private IntPtr MakeBackgroundImage(Image image, int alpha)
		{
			using (Bitmap bitmap = new Bitmap(image.Width, image.Height))
			{
				using (Graphics graphics = Graphics.FromImage(bitmap))
				{
					graphics.Clear(this.BackColor);
					graphics.DrawImage(image, 0, 0, bitmap.Width, bitmap.Height);
					using (SolidBrush brush = new SolidBrush(Color.FromArgb(alpha, this.BackColor.R,
						this.BackColor.G, this.BackColor.B)))
					{
						graphics.FillRectangle(brush, 0, 0, bitmap.Width, bitmap.Height);
					}
					return bitmap.GetHbitmap();
				}
			}
		}
		#endregion
		#region Inner classes
		/// <summary>
		/// Takes over the list's header window so that messages reach the header before its default
		/// handling.
		/// </summary>
		internal sealed class HeaderControl : NativeWindow
		{
			private ListViewEx parentListView;

			public HeaderControl(ListViewEx parentListView)
			{
				this.parentListView = parentListView;
				IntPtr hwndHeader = NativeMethods.SendMessage(this.parentListView.Handle, NativeMethods.LVM_GETHEADER,
					IntPtr.Zero, IntPtr.Zero);
				AssignHandle(hwndHeader);
			}
			protected override void WndProc(ref Message m)
			{
				// Returning 1 while locked means the header neither sets its own cursor nor acts
				// on a double-click.
				if (m.Msg == NativeMethods.WM_LBUTTONDBLCLK || m.Msg == NativeMethods.WM_SETCURSOR)
				{
					if (this.parentListView.LockColumnSize)
					{
						m.Result = new IntPtr(1);
						return;
					}
				}
				base.WndProc(ref m);
			}
		}
		#endregion
	}
}
