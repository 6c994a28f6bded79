/*
 * Builds an about dialog as a one-column table. Each AddText call appends an auto-sized label
 * below the previous one, and the OK button is added last so it sits under all the texts. The
 * update state is read once from VersionChecker when the form is created.
 */
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using StartComp.Properties;
using StartComp.Tools;

namespace StartComp.Forms {
	/// <summary>
	/// Shows name, version, info and copyright texts and the state of the last update check.
	/// </summary>
	public sealed class AboutForm : Form {
		TableLayoutPanel tableLayoutPanel;
		System.Windows.Forms.Button okButton;

		public AboutForm() {
			InitializeComponent();

			string updateTitle = string.Empty;
			string updateText = string.Empty;
			VersionChecker.IsUpToDate(ref updateTitle, ref updateText);

			Font boldFont = new Font(this.Font, FontStyle.Bold);
			AddText(StrHlp.FormatCC("{0} {1}", Resources.appText, Assembly.GetExecutingAssembly().GetName().Version), boldFont);
			AddText(Resources.infoText, null);
			AddText(Resources.copyrightText, null);
			AddText(updateTitle, boldFont);
			AddText(updateText, null);
			this.tableLayoutPanel.Controls.Add(this.okButton);
		}

		void AddText(string text, Font font) {
			Label label = new Label();
			label.AutoSize = true;
			// A height of 0 leaves the height unbounded, so text wider than 360 px wraps and the
			// label grows downward.
			label.MaximumSize = new Size(360, 0);
			label.Margin = new Padding(0, 0, 0, 10);
			label.Text = text;
			if(font != null) {
				label.Font = font;
			}
			this.tableLayoutPanel.Controls.Add(label);
		}

		void InitializeComponent() {
			this.tableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
			this.okButton = new System.Windows.Forms.Button();
			this.tableLayoutPanel.SuspendLayout();
			this.SuspendLayout();

			this.tableLayoutPanel.AutoSize = true;
			this.tableLayoutPanel.ColumnCount = 1;
			this.tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.AutoSize));
			this.tableLayoutPanel.Location = new System.Drawing.Point(12, 12);
			this.tableLayoutPanel.MinimumSize = new System.Drawing.Size(360, 0);
			this.tableLayoutPanel.Name = "tableLayoutPanel";

			this.okButton.Anchor = System.Windows.Forms.AnchorStyles.Right;
			this.okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.okButton.Name = "okButton";
			this.okButton.Size = new System.Drawing.Size(75, 23);
			this.okButton.Text = Resources.btnOk;

			this.AcceptButton = this.okButton;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.AutoSize = true;
			this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.CancelButton = this.okButton;
			this.Controls.Add(this.tableLayoutPanel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "AboutForm";
			this.Padding = new System.Windows.Forms.Padding(0, 0, 12, 12);
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = Resources.info;

			this.tableLayoutPanel.ResumeLayout(false);
			this.ResumeLayout(false);
		}
	}
}
