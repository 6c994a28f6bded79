/*
 * Edits up to three strings in a two-column table of labels and text boxes, with an optional check
 * box and an OK/Cancel row below. The string and bool properties pass straight through to the
 * controls, except ShowVerificationBox, which also keeps its own field. The two IsEnteredValue
 * checks test only the middle box.
 */
using System;
using System.IO;
using System.Windows.Forms;
using StartComp.Properties;

namespace StartComp.Forms {
	/// <summary>
	/// Dialog for an item or feed: two or three labelled text boxes, an optional check box and
	/// OK/Cancel.
	/// </summary>
	public sealed class GroupItemForm : Form {
		TableLayoutPanel tableLayoutPanel;
		Label upperLabel;
		Label lowerLabel;
		Label lowestLabel;
		TextBox upperTextBox;
		TextBox lowerTextBox;
		TextBox lowestTextBox;
		CheckBox verificationBox;
		FlowLayoutPanel buttonPanel;
		Button okButton;
		Button cancelButton;
		bool showVerificationBox;

		public GroupItemForm(string title, bool withArguments) {
			InitializeComponent();

			this.Text = title;
			// When withArguments is false, the third row's label and box are hidden, but their
			// text can still be read and written through LowestText.
			this.lowestLabel.Visible = withArguments;
			this.lowestTextBox.Visible = withArguments;
		}

		public string UpperText {
			get { return this.upperTextBox.Text; }
			set { this.upperTextBox.Text = value; }
		}

		public string LowerText {
			get { return this.lowerTextBox.Text; }
			set { this.lowerTextBox.Text = value; }
		}

		public string LowestText {
			get { return this.lowestTextBox.Text; }
			set { this.lowestTextBox.Text = value; }
		}

		public string UpperLabelText {
			get { return this.upperLabel.Text; }
			set { this.upperLabel.Text = value; }
		}

		public string LowerLabelText {
			get { return this.lowerLabel.Text; }
			set { this.lowerLabel.Text = value; }
		}

		public string LowestLabelText {
			get { return this.lowestLabel.Text; }
			set { this.lowestLabel.Text = value; }
		}

		// Control.Visible reads false until the form shows, so the wish is kept in a field.
		public bool ShowVerificationBox {
			get { return this.showVerificationBox; }
			set {
				this.showVerificationBox = value;
				this.verificationBox.Visible = value;
			}
		}

		public string VerificationBoxText {
			get { return this.verificationBox.Text; }
			set { this.verificationBox.Text = value; }
		}

		public bool VerificationBoxValue {
			get { return this.verificationBox.Checked; }
			set { this.verificationBox.Checked = value; }
		}

		public bool IsEnteredValueValidExeFile {
			// Any existing file passes, whatever its type, and a relative path is resolved against
			// the process's current directory.
			get { return File.Exists(this.LowerText); }
		}

		public bool IsEnteredValueValidUri {
			get {
				Uri uri;
				return Uri.TryCreate(this.LowerText, UriKind.Absolute, out uri);
			}
		}

		void InitializeComponent() {
			this.tableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
			this.upperLabel = new System.Windows.Forms.Label();
			this.lowerLabel = new System.Windows.Forms.Label();
			this.lowestLabel = new System.Windows.Forms.Label();
			this.upperTextBox = new System.Windows.Forms.TextBox();
			this.lowerTextBox = new System.Windows.Forms.TextBox();
			this.lowestTextBox = new System.Windows.Forms.TextBox();
			this.verificationBox = new System.Windows.Forms.CheckBox();
			this.buttonPanel = new System.Windows.Forms.FlowLayoutPanel();
			this.okButton = new System.Windows.Forms.Button();
			this.cancelButton = new System.Windows.Forms.Button();
			this.tableLayoutPanel.SuspendLayout();
			this.buttonPanel.SuspendLayout();
			this.SuspendLayout();

			this.tableLayoutPanel.AutoSize = true;
			this.tableLayoutPanel.ColumnCount = 2;
			this.tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.AutoSize));
			this.tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.AutoSize));
			this.tableLayoutPanel.Controls.Add(this.upperLabel, 0, 0);
			this.tableLayoutPanel.Controls.Add(this.upperTextBox, 1, 0);
			this.tableLayoutPanel.Controls.Add(this.lowerLabel, 0, 1);
			this.tableLayoutPanel.Controls.Add(this.lowerTextBox, 1, 1);
			this.tableLayoutPanel.Controls.Add(this.lowestLabel, 0, 2);
			this.tableLayoutPanel.Controls.Add(this.lowestTextBox, 1, 2);
			this.tableLayoutPanel.Controls.Add(this.verificationBox, 1, 3);
			this.tableLayoutPanel.Controls.Add(this.buttonPanel, 0, 4);
			this.tableLayoutPanel.SetColumnSpan(this.buttonPanel, 2);
			this.tableLayoutPanel.Location = new System.Drawing.Point(12, 12);
			this.tableLayoutPanel.Name = "tableLayoutPanel";
			this.tableLayoutPanel.RowCount = 5;

			this.upperLabel.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this.upperLabel.AutoSize = true;
			this.upperLabel.Name = "upperLabel";
			this.lowerLabel.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this.lowerLabel.AutoSize = true;
			this.lowerLabel.Name = "lowerLabel";
			this.lowestLabel.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this.lowestLabel.AutoSize = true;
			this.lowestLabel.Name = "lowestLabel";

			this.upperTextBox.Name = "upperTextBox";
			this.upperTextBox.Size = new System.Drawing.Size(320, 20);
			this.upperTextBox.TabIndex = 0;
			this.lowerTextBox.Name = "lowerTextBox";
			this.lowerTextBox.Size = new System.Drawing.Size(320, 20);
			this.lowerTextBox.TabIndex = 1;
			this.lowestTextBox.Name = "lowestTextBox";
			this.lowestTextBox.Size = new System.Drawing.Size(320, 20);
			this.lowestTextBox.TabIndex = 2;

			this.verificationBox.AutoSize = true;
			this.verificationBox.Name = "verificationBox";
			this.verificationBox.TabIndex = 3;
			this.verificationBox.Visible = false;

			this.buttonPanel.Anchor = System.Windows.Forms.AnchorStyles.Right;
			this.buttonPanel.AutoSize = true;
			this.buttonPanel.Controls.Add(this.cancelButton);
			this.buttonPanel.Controls.Add(this.okButton);
			this.buttonPanel.FlowDirection = System.Windows.Forms.FlowDirection.RightToLeft;
			this.buttonPanel.Margin = new System.Windows.Forms.Padding(0, 8, 0, 0);
			this.buttonPanel.Name = "buttonPanel";

			this.okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.okButton.Name = "okButton";
			this.okButton.Size = new System.Drawing.Size(75, 23);
			this.okButton.TabIndex = 4;
			this.okButton.Text = Resources.btnOk;

			this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cancelButton.Name = "cancelButton";
			this.cancelButton.Size = new System.Drawing.Size(75, 23);
			this.cancelButton.TabIndex = 5;
			this.cancelButton.Text = Resources.btnCancel;

			this.AcceptButton = this.okButton;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.AutoSize = true;
			this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.CancelButton = this.cancelButton;
			this.Controls.Add(this.tableLayoutPanel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "GroupItemForm";
			this.Padding = new System.Windows.Forms.Padding(0, 0, 12, 12);
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;

			this.tableLayoutPanel.ResumeLayout(false);
			this.tableLayoutPanel.PerformLayout();
			this.buttonPanel.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
