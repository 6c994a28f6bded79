/*
 * Shows a fixed dialog with a text label and a progress bar that the caller can drive. It closes
 * when CloseWait is called, whether that happens before or after the form appears.
 */
using System;
using System.Windows.Forms;

namespace StartComp.Forms {
	/// <summary>
	/// Modal window shown while a background worker runs; the worker's completed handler calls
	/// CloseWait.
	/// </summary>
	public sealed class WaitForm : Form {
		Label contentLabel;
		ProgressBar progressBar;
		bool isWaitOver;

		public WaitForm() {
			InitializeComponent();
		}

		public string Content {
			get { return this.contentLabel.Text; }
			set { this.contentLabel.Text = value; }
		}

		public ProgressBar ProgressBar {
			get { return this.progressBar; }
		}

		// The worker may finish before ShowDialog has shown the form; then Shown closes it.
		public void CloseWait() {
			// The flag is set before the Visible test so that OnShown still sees it if the form is
			// not showing yet.
			this.isWaitOver = true;
			if(this.Visible) {
				this.Close();
			}
		}

		protected override void OnShown(EventArgs e) {
			base.OnShown(e);
			if(this.isWaitOver) {
				this.Close();
			}
		}

		void InitializeComponent() {
			this.contentLabel = new System.Windows.Forms.Label();
			this.progressBar = new System.Windows.Forms.ProgressBar();
			this.SuspendLayout();

			this.contentLabel.AutoEllipsis = true;
			this.contentLabel.Location = new System.Drawing.Point(12, 12);
			this.contentLabel.Name = "contentLabel";
			this.contentLabel.Size = new System.Drawing.Size(336, 32);

			this.progressBar.Location = new System.Drawing.Point(12, 50);
			this.progressBar.Name = "progressBar";
			this.progressBar.Size = new System.Drawing.Size(336, 20);

			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(360, 84);
			this.ControlBox = false;
			this.Controls.Add(this.contentLabel);
			this.Controls.Add(this.progressBar);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Name = "WaitForm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;

			this.ResumeLayout(false);
		}
	}
}
