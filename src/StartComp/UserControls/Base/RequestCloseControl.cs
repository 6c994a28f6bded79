/*
 * A bordered user control laid out as a white client area above a 41-pixel footer with four
 * buttons, two on the left and two anchored right. Subclasses fill PanelClient, override the four
 * click hooks, and must set ControlConfig inside InitializeControlConfig. OnLoad calls that hook
 * first and then SetupControl, which applies the dock style, button visibility and captions from
 * the config. Outside the designer a missing config throws; in the designer setup is skipped.
 * Subclasses raise RequestClose by reading the handler list through RequestCloseHandler.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Windows.Forms;
using System.Drawing;
using StartComp.Exceptions;

namespace StartComp.UserControls.Base
{
    public class RequestCloseControl : UserControl, IRequestCloseControl
    {
        #region Delegates

        /// <summary>
        /// Backing store for RequestClose; it stays null until a handler subscribes.
        /// </summary>
        private EventHandler<RequestCloseEventArgs> requestCloseHandler;

        #endregion


        private RequestCloseControlConfig controlConfig;

        private IContainer components;
        private Panel panelClient;
        private Panel panelFooter;
        private Label labelSeparator;
        private Button buttonFooterRightRight;
        private Button buttonFooterRightLeft;
        private TableLayoutPanel tableLayoutPanelBase;
        private Button buttonFooterLeftRight;
        private Button buttonFooterLeftLeft;

        #region Constructors

        public RequestCloseControl()
        {
            InitializeComponent();
        }

        #endregion

        #region Event declaration

        public event EventHandler<RequestCloseEventArgs> RequestClose
        {
            add { requestCloseHandler += value; }
            remove { requestCloseHandler -= value; }
        }

        #endregion


        protected Panel PanelClient
        {
            get { return panelClient; }
        }


        /// <summary>
        /// Lets subclasses invoke the subscribers; assigning it replaces all of them at once.
        /// </summary>
        protected EventHandler<RequestCloseEventArgs> RequestCloseHandler
        {
            get { return requestCloseHandler; }
            set { requestCloseHandler = value; }
        }


        protected RequestCloseControlConfig ControlConfig
        {
            get { return controlConfig; }
            set { controlConfig = value; }
        }


        protected Button ButtonFooterLeftLeft
        {
            get { return buttonFooterLeftLeft; }
        }


        protected Button ButtonFooterLeftRight
        {
            get { return buttonFooterLeftRight; }
        }


        protected Button ButtonFooterRightLeft
        {
            get { return buttonFooterRightLeft; }
        }


        protected Button ButtonFooterRightRight
        {
            get { return buttonFooterRightRight; }
        }


        /// <summary>
        /// False whenever there is no site or no IDesignerHost service; otherwise it reports the
        /// design mode of the designer's root component.
        /// </summary>
        private bool IsInDesignMode
        {
            get
            {
                bool isDesignMode = false;
                if (Site != null)
                {
                    IDesignerHost designerHost = Site.GetService(typeof(IDesignerHost)) as IDesignerHost;
                    if (designerHost != null)
                    {
                        isDesignMode = designerHost.RootComponent.Site.DesignMode;
                    }
                }

                return isDesignMode;
            }
        }


        #region Hooks

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // The config hook must run first, because SetupControl reads the config it assigns.
            InitializeControlConfig();

            SetupControl();
        }


        /// <summary>
        /// Wired to the matching footer button Click in InitializeComponent; does nothing unless
        /// overridden.
        /// </summary>
        protected virtual void FooterLeftLeftClicked(object sender, EventArgs e)
        { }


        protected virtual void FooterLeftRightClicked(object sender, EventArgs e)
        { }


        protected virtual void FooterRightLeftClicked(object sender, EventArgs e)
        { }


        protected virtual void FooterRightRightClicked(object sender, EventArgs e)
        { }


        /// <summary>
        /// Overrides must assign ControlConfig here; leaving it null makes SetupControl throw at
        /// run time.
        /// </summary>
        protected virtual void InitializeControlConfig()
        { }


        private void SetupControl()
        {
            // Returning early lets the designer display the control without any config.
            if (IsInDesignMode)
            {
                return;
            }

            if (controlConfig == null)
            {
                throw new UnrecoverableStateException("RequestCloseControlConfig not initialized.");
            }

            // Replaces any Dock set before loading; the config defaults to Fill.
            Dock = controlConfig.ControlDockStyle;

            buttonFooterLeftLeft.Visible = controlConfig.IsFooterLeftLeftVisible;
            buttonFooterLeftLeft.Text = controlConfig.FooterLeftLeftText;

            buttonFooterLeftRight.Visible = controlConfig.IsFooterLeftRightVisible;
            buttonFooterLeftRight.Text = controlConfig.FooterLeftRightText;

            buttonFooterRightLeft.Visible = controlConfig.IsFooterRightLeftVisible;
            buttonFooterRightLeft.Text = controlConfig.FooterRightLeftText;

            buttonFooterRightRight.Visible = controlConfig.IsFooterRightRightVisible;
            buttonFooterRightRight.Text = controlConfig.FooterRightRightText;
        }


        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        #region Component Designer generated code

        /// <summary>
        /// Builds a one-column table whose first row takes all remaining height for the client
        /// panel and whose second row is fixed at 41 pixels for the footer. A 1-pixel label docked
        /// to the footer's top draws the separator. Buttons take tab order 1 to 4 from left to
        /// right, and the right pair follows the right edge on resize.
        /// </summary>
        private void InitializeComponent()
        {
            this.panelClient = new Panel();
            this.panelFooter = new Panel();
            this.buttonFooterLeftRight = new Button();
            this.buttonFooterLeftLeft = new Button();
            this.labelSeparator = new Label();
            this.buttonFooterRightRight = new Button();
            this.buttonFooterRightLeft = new Button();
            this.tableLayoutPanelBase = new TableLayoutPanel();
            this.panelFooter.SuspendLayout();
            this.tableLayoutPanelBase.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelClient
            // 
            this.panelClient.BackColor = Color.White;
            this.panelClient.Dock = DockStyle.Fill;
            this.panelClient.Location = new Point(0, 0);
            this.panelClient.Margin = new Padding(0);
            this.panelClient.Name = "panelClient";
            this.panelClient.Size = new Size(478, 300);
            this.panelClient.TabIndex = 0;
            // 
            // panelFooter
            // 
            this.panelFooter.BackColor = Color.FromArgb(240, 240, 240);
            this.panelFooter.Controls.Add(this.buttonFooterLeftRight);
            this.panelFooter.Controls.Add(this.buttonFooterLeftLeft);
            this.panelFooter.Controls.Add(this.labelSeparator);
            this.panelFooter.Controls.Add(this.buttonFooterRightRight);
            this.panelFooter.Controls.Add(this.buttonFooterRightLeft);
            this.panelFooter.Dock = DockStyle.Fill;
            this.panelFooter.Location = new Point(0, 300);
            this.panelFooter.Margin = new Padding(0);
            this.panelFooter.Name = "panelFooter";
            this.panelFooter.Size = new Size(478, 41);
            this.panelFooter.TabIndex = 0;
            // 
            // buttonFooterLeftRight
            // 
            this.buttonFooterLeftRight.FlatStyle = FlatStyle.System;
            this.buttonFooterLeftRight.Location = new Point(97, 9);
            this.buttonFooterLeftRight.Name = "buttonFooterLeftRight";
            this.buttonFooterLeftRight.Size = new Size(80, 23);
            this.buttonFooterLeftRight.TabIndex = 2;
            this.buttonFooterLeftRight.UseVisualStyleBackColor = true;
            this.buttonFooterLeftRight.Click += new EventHandler(this.FooterLeftRightClicked);
            // 
            // buttonFooterLeftLeft
            // 
            this.buttonFooterLeftLeft.FlatStyle = FlatStyle.System;
            this.buttonFooterLeftLeft.Location = new Point(11, 9);
            this.buttonFooterLeftLeft.Name = "buttonFooterLeftLeft";
            this.buttonFooterLeftLeft.Size = new Size(80, 23);
            this.buttonFooterLeftLeft.TabIndex = 1;
            this.buttonFooterLeftLeft.UseVisualStyleBackColor = true;
            this.buttonFooterLeftLeft.Click += new EventHandler(this.FooterLeftLeftClicked);
            // 
            // labelSeparator
            // 
            this.labelSeparator.BackColor = Color.FromArgb(223, 223, 223);
            this.labelSeparator.Dock = DockStyle.Top;
            this.labelSeparator.ImeMode = ImeMode.NoControl;
            this.labelSeparator.Location = new Point(0, 0);
            this.labelSeparator.Margin = new Padding(0);
            this.labelSeparator.Name = "labelSeparator";
            this.labelSeparator.Size = new Size(478, 1);
            this.labelSeparator.TabIndex = 0;
            // 
            // buttonFooterRightRight
            // 
            this.buttonFooterRightRight.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.buttonFooterRightRight.FlatStyle = FlatStyle.System;
            this.buttonFooterRightRight.Location = new Point(392, 9);
            this.buttonFooterRightRight.Name = "buttonFooterRightRight";
            this.buttonFooterRightRight.Size = new Size(75, 23);
            this.buttonFooterRightRight.TabIndex = 4;
            this.buttonFooterRightRight.UseVisualStyleBackColor = true;
            this.buttonFooterRightRight.Click += new EventHandler(this.FooterRightRightClicked);
            // 
            // buttonFooterRightLeft
            // 
            this.buttonFooterRightLeft.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.buttonFooterRightLeft.FlatStyle = FlatStyle.System;
            this.buttonFooterRightLeft.Location = new Point(311, 9);
            this.buttonFooterRightLeft.Name = "buttonFooterRightLeft";
            this.buttonFooterRightLeft.Size = new Size(75, 23);
            this.buttonFooterRightLeft.TabIndex = 3;
            this.buttonFooterRightLeft.UseVisualStyleBackColor = true;
            this.buttonFooterRightLeft.Click += new EventHandler(this.FooterRightLeftClicked);
            // 
            // tableLayoutPanelBase
            // 
            this.tableLayoutPanelBase.ColumnCount = 1;
            this.tableLayoutPanelBase.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.tableLayoutPanelBase.Controls.Add(this.panelClient, 0, 0);
            this.tableLayoutPanelBase.Controls.Add(this.panelFooter, 0, 1);
            this.tableLayoutPanelBase.Dock = DockStyle.Fill;
            this.tableLayoutPanelBase.Location = new Point(0, 0);
            this.tableLayoutPanelBase.Margin = new Padding(0);
            this.tableLayoutPanelBase.Name = "tableLayoutPanelBase";
            this.tableLayoutPanelBase.RowCount = 2;
            this.tableLayoutPanelBase.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            this.tableLayoutPanelBase.RowStyles.Add(new RowStyle(SizeType.Absolute, 41F));
            this.tableLayoutPanelBase.Size = new Size(478, 341);
            this.tableLayoutPanelBase.TabIndex = 0;
            // 
            // RequestCloseControl
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BorderStyle = BorderStyle.FixedSingle;
            this.Controls.Add(this.tableLayoutPanelBase);
            this.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.Name = "RequestCloseControl";
            this.Size = new Size(478, 341);
            this.panelFooter.ResumeLayout(false);
            this.tableLayoutPanelBase.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
