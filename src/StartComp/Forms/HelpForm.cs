/*
 * Shows two read-only rich-text pages from resources in a docked tab control, with each tab titled
 * by its page's first line.
 */
using System.Drawing;
using System.Windows.Forms;
using StartComp.Controls;
using StartComp.Properties;

namespace StartComp.Forms {
	/// <summary>
	/// Shows the two help pages, one tab each.
	/// </summary>
	public sealed class HelpForm : Form {
		TabControl tabControl;

		public HelpForm() {
			InitializeComponent();
		}

		void InitializeComponent() {
			this.tabControl = new System.Windows.Forms.TabControl();
			this.tabControl.SuspendLayout();
			this.SuspendLayout();

			this.tabControl.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tabControl.Name = "tabControl";
			this.tabControl.TabPages.Add(CreatePage(Resources.helppage0rtf));
			this.tabControl.TabPages.Add(CreatePage(Resources.helppage1rtf));

			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(560, 440);
			this.Controls.Add(this.tabControl);
			this.Name = "HelpForm";
			this.ShowIcon = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = Resources.help;

			this.tabControl.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		// The resources name no tab titles, so each tab takes the first line (the heading) of its page.
		static TabPage CreatePage(string rtf) {
			ReadOnlyRichTextBox textBox = new ReadOnlyRichTextBox();
			textBox.BackColor = SystemColors.Window;
			textBox.BorderStyle = BorderStyle.None;
			textBox.Dock = DockStyle.Fill;
			textBox.Rtf = rtf;

			// Lines is read after Rtf is set, so it holds the parsed plain text; an empty page
			// gives an empty tab title.
			TabPage page = new TabPage(textBox.Lines.Length > 0 ? textBox.Lines[0] : string.Empty);
			page.Padding = new Padding(6);
			page.Controls.Add(textBox);
			return page;
		}
	}
}
