/*
 * Shows general connection settings in a designer-built group box and adds one settings tab per
 * DateiConfig through AddTab. AddTab builds the tab's controls at fixed unscaled positions and
 * fills them from the config. It then raises CreateTab so subscribers can extend or wire the page,
 * scales it by hand, applies the current Enabled state and adds it to tabConfig. The hiding
 * Enabled property walks the control tree and toggles only controls whose Name appears in the
 * _eigenesElement list. Every scale factor the framework passes to ScaleControl is multiplied into
 * _currentScaleFactor, so tabs built later match the controls that were already scaled.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using OBVOVO.EZVTransfer.Core;

namespace OBVOVO.EZVTransfer.CoreGUI
{
    public class ConfigControl : UserControl
    {
        /// <summary>
        /// Product of every factor passed to the ScaleControl override, starting at 1,1; for
        /// example, calls with 1.25 and then 1.2 leave 1.5.
        /// </summary>
        private SizeF _currentScaleFactor = new SizeF(1F, 1F);
        /// <summary>
        /// Backing field for the hiding Enabled property; it starts true to match
        /// DefaultValue(true), and AddTab reads it so later tabs get the same state.
        /// </summary>
        private bool _enabled = true;

        public ConfigControl()
        {
            InitializeComponent();
        }

        #region Annehmlichkeiten

        /// <summary>
        /// Hides Control.Enabled, so the UserControl itself and any unlisted child keep their own
        /// Enabled state, and only whitelisted controls are toggled.
        /// </summary>
        [Browsable(true), DefaultValue(true)]
        public new bool Enabled
        {
            get { return _enabled; }
            set
            {
                // Setting the current value again does nothing, so the control tree is walked only
                // on a real change.
                if (_enabled != value)
                {
                    // Children are switched before the field is stored; tabs added afterwards take
                    // the stored value in AddTab.
                    _enable(this, value);
                    _enabled = value;
                }
            }
        }

        #endregion

        #region Eigene Methoden

        /// <summary>
        /// Visits direct children of the given control, descending into group boxes and tab pages.
        /// Children of any other container type are not visited.
        /// </summary>
        private void _enable(Control control, bool val)
        {
            foreach (Control element in control.Controls)
            {
                // The group box itself stays enabled; only its children are checked against the
                // name list.
                if (element is GroupBox)
                {
                    _enable(element, val);
                    continue;
                }

                // The TabControl and its pages are not disabled, so the user can still switch
                // between tabs while their contents are locked.
                if (element is TabControl)
                {
                    foreach (TabPage tab in ((TabControl)element).TabPages)
                    {
                        _enable(tab, val);
                    }
                    continue;
                }

                // Only names listed in _eigenesElement are switched; labels such as lblServer,
                // lblLoginName and lblLoginPwd are not in that list and stay as they are.
                if (_eigenesElement(element.Name))
                    element.Enabled = val;
            }
        }

        /// <summary>Punkte-Vergrößerung des UserControls</summary>
        protected override void ScaleControl(SizeF factor, BoundsSpecified specified)
        {
            // The framework scales the designer-built children; the factor is also kept for pages
            // that AddTab creates later.
            base.ScaleControl(factor, specified);
            // Factors compose by multiplication, one dimension at a time.
            _currentScaleFactor = new SizeF(_currentScaleFactor.Width * factor.Width, _currentScaleFactor.Height * factor.Height);
        }

        /// <summary>
        /// Scales a control and all of its descendants by the accumulated factor, rounding each
        /// value with Math.Round. With factor 1.25, location (73,6) becomes (91,8), because 7.5
        /// rounds to even, and size 195x20 becomes 244x25. Fonts are not changed.
        /// </summary>
        private void ScaleControl(Control control)
        {
            float x = _currentScaleFactor.Width, y = _currentScaleFactor.Height;

            // locate child
            control.Location = new Point((int)Math.Round(control.Location.X * x), (int)Math.Round(control.Location.Y * y));

            // Width is scaled by x and height by y, like the location above.
            control.Size = new System.Drawing.Size((int)Math.Round(control.Size.Width * x), (int)Math.Round(control.Size.Height * y));

            // padding
            control.Padding = new Padding((int)Math.Round(control.Padding.Left * x), (int)Math.Round(control.Padding.Top * y), (int)Math.Round(control.Padding.Right * x), (int)Math.Round(control.Padding.Bottom * y));

            // rekursiv für jedes Child-Control
            foreach (Control element in control.Controls)
            {
                // Recursion reaches every nested child, not only the direct children.
                ScaleControl(element);
            }
        }

        /// <summary>
        /// Raised by AddTab after the page's controls exist and Tag is set, but before scaling,
        /// enabling and adding the page to tabConfig.
        /// </summary>
        public delegate void CreateTabHandler(object sender, CreateTabEventArgs e);
        public event CreateTabHandler CreateTab;

        /// <summary>
        /// Neuen Reiter anlegen
        /// </summary>
        /// <param name="art">Dateityp</param>
        public void AddTab(DateiConfig art)
        {
            // Tab caption and tooltip come from the config; the tooltip appears because
            // tabConfig.ShowToolTips is true.
            TabPage newPage = new TabPage(art.Text);
            newPage.ToolTipText = art.OriginalText;

            // All coordinates in AddTab are in the unscaled layout; ScaleControl(newPage)
            // multiplies them at the end.
            newPage.Location = new System.Drawing.Point(4, 22);
            newPage.Padding = new System.Windows.Forms.Padding(3);
            newPage.Size = new System.Drawing.Size(548, 116);
            newPage.TabIndex = 0;
            newPage.UseVisualStyleBackColor = true;

            // These are locals, so afterwards only their Name strings identify them, both for
            // _eigenesElement and for any code that searches the page's Controls.
            System.Windows.Forms.Label lblDateityp = new System.Windows.Forms.Label();
            System.Windows.Forms.TextBox txtDateityp = new System.Windows.Forms.TextBox();
            System.Windows.Forms.Label lblZielDatei = new System.Windows.Forms.Label();
            System.Windows.Forms.TextBox txtZielDatei = new System.Windows.Forms.TextBox();
            System.Windows.Forms.Label lblAS400Prog = new System.Windows.Forms.Label();
            System.Windows.Forms.TextBox txtAS400Prog = new System.Windows.Forms.TextBox();
            System.Windows.Forms.Label lblProgParameter = new System.Windows.Forms.Label();
            System.Windows.Forms.TextBox txtProgParameter = new System.Windows.Forms.TextBox();
            System.Windows.Forms.Label lblBakOrdner = new System.Windows.Forms.Label();
            System.Windows.Forms.TextBox txtBakOrdner = new System.Windows.Forms.TextBox();
            System.Windows.Forms.Button btnBakOrdner = new System.Windows.Forms.Button();
            System.Windows.Forms.Button btnMonitoredFolder = new System.Windows.Forms.Button();
            System.Windows.Forms.TextBox txtMonitoredFolder = new System.Windows.Forms.TextBox();
            System.Windows.Forms.CheckBox cckMonitorFolder = new System.Windows.Forms.CheckBox();
            System.Windows.Forms.CheckBox cckDelReorg = new System.Windows.Forms.CheckBox();
            System.Windows.Forms.NumericUpDown nudDelReorg = new NumericUpDown();
            System.Windows.Forms.Label lblBezDelReorg = new System.Windows.Forms.Label();

            lblDateityp.AutoSize = true;
            lblDateityp.Location = new System.Drawing.Point(3, 9);
            lblDateityp.Name = "lblDateityp";
            lblDateityp.Size = new System.Drawing.Size(46, 13);
            lblDateityp.Text = "Dateityp";
            newPage.Controls.Add(lblDateityp);

            txtDateityp.Location = new System.Drawing.Point(73, 6);
            txtDateityp.Name = "txtDateityp";
            txtDateityp.Size = new System.Drawing.Size(195, 20);
            // TabIndex values step by 10, which sets the tab order across the two columns.
            txtDateityp.TabIndex = 10;
            txtDateityp.Text = art.Dateityp;
            newPage.Controls.Add(txtDateityp);

            lblAS400Prog.AutoSize = true;
            lblAS400Prog.Location = new System.Drawing.Point(280, 9);
            lblAS400Prog.Name = "lblAS400Prog";
            lblAS400Prog.Size = new System.Drawing.Size(94, 13);
            lblAS400Prog.Text = "AS/400 Programm";
            newPage.Controls.Add(lblAS400Prog);

            txtAS400Prog.Location = new System.Drawing.Point(393, 6);
            txtAS400Prog.Name = "txtAS400Prog";
            txtAS400Prog.Size = new System.Drawing.Size(149, 20);
            txtAS400Prog.TabIndex = 20;
            txtAS400Prog.Text = art.AS400Programm;
            newPage.Controls.Add(txtAS400Prog);

            lblZielDatei.AutoSize = true;
            lblZielDatei.Location = new System.Drawing.Point(3, 35);
            lblZielDatei.Name = "lblZielDatei";
            lblZielDatei.Size = new System.Drawing.Size(52, 13);
            lblZielDatei.Text = "Ziel-Datei";
            newPage.Controls.Add(lblZielDatei);

            txtZielDatei.Location = new System.Drawing.Point(73, 32);
            txtZielDatei.Name = "txtZielDatei";
            txtZielDatei.Size = new System.Drawing.Size(195, 20);
            txtZielDatei.TabIndex = 30;
            txtZielDatei.Text = art.ZielDatei;
            newPage.Controls.Add(txtZielDatei);

            lblProgParameter.AutoSize = true;
            lblProgParameter.Location = new System.Drawing.Point(280, 35);
            lblProgParameter.Name = "lblProgParameter";
            lblProgParameter.Size = new System.Drawing.Size(99, 13);
            lblProgParameter.Text = "Programm-Parameter";
            newPage.Controls.Add(lblProgParameter);

            txtProgParameter.Location = new System.Drawing.Point(393, 32);
            txtProgParameter.Name = "txtProgParameter";
            txtProgParameter.Size = new System.Drawing.Size(149, 20);
            txtProgParameter.TabIndex = 40;
            txtProgParameter.CharacterCasing = CharacterCasing.Upper;
            txtProgParameter.MaxLength = 10;
            txtProgParameter.Text = art.AS400Parameter;
            newPage.Controls.Add(txtProgParameter);

            lblBakOrdner.AutoSize = true;
            lblBakOrdner.Location = new System.Drawing.Point(3, 63);
            lblBakOrdner.Name = "lblBakOrdner";
            lblBakOrdner.Size = new System.Drawing.Size(90, 13);
            lblBakOrdner.Text = "Sicherungsordner";
            newPage.Controls.Add(lblBakOrdner);

            txtBakOrdner.Location = new System.Drawing.Point(132, 60);
            txtBakOrdner.Name = "txtBakOrdner";
            txtBakOrdner.Size = new System.Drawing.Size(377, 20);
            txtBakOrdner.TabIndex = 60;
            txtBakOrdner.Text = art.Sicherungsordner;
            newPage.Controls.Add(txtBakOrdner);

            // TabIndex 50 is lower than that of txtBakOrdner (60), so the browse button comes
            // before its text box in the tab order; btnMonitoredFolder (70) and txtMonitoredFolder
            // (80) follow the same pattern.
            btnBakOrdner.Location = new System.Drawing.Point(515, 58);
            btnBakOrdner.Name = "btnBakOrdner";
            btnBakOrdner.Size = new System.Drawing.Size(27, 23);
            btnBakOrdner.TabIndex = 50;
            btnBakOrdner.Text = "...";
            btnBakOrdner.UseVisualStyleBackColor = true;
            newPage.Controls.Add(btnBakOrdner);

            // Checked is not set here but after CreateTab, so a CheckedChanged handler wired by a
            // subscriber runs when the config value is true.
            cckMonitorFolder.AutoSize = true;
            cckMonitorFolder.Location = new System.Drawing.Point(6, 91);
            cckMonitorFolder.Name = "cckMonitorFolder";
            cckMonitorFolder.Size = new System.Drawing.Size(120, 17);
            cckMonitorFolder.TabIndex = 90;
            cckMonitorFolder.Text = "Ordner überwachen";
            cckMonitorFolder.UseVisualStyleBackColor = true;
            newPage.Controls.Add(cckMonitorFolder);

            txtMonitoredFolder.Location = new System.Drawing.Point(132, 89);
            txtMonitoredFolder.Name = "txtMonitoredFolder";
            txtMonitoredFolder.Size = new System.Drawing.Size(377, 20);
            txtMonitoredFolder.TabIndex = 80;
            txtMonitoredFolder.Text = art.UeberwachterOrdner;
            newPage.Controls.Add(txtMonitoredFolder);

            btnMonitoredFolder.Location = new System.Drawing.Point(515, 87);
            btnMonitoredFolder.Name = "btnMonitoredFolder";
            btnMonitoredFolder.Size = new System.Drawing.Size(27, 23);
            btnMonitoredFolder.TabIndex = 70;
            btnMonitoredFolder.Text = "...";
            btnMonitoredFolder.UseVisualStyleBackColor = true;
            newPage.Controls.Add(btnMonitoredFolder);
          
            cckDelReorg.AutoSize = true;
            cckDelReorg.Location = new System.Drawing.Point(6, 120);
            // The Name differs from the variable name; the _eigenesElement list uses the Name, so
            // both must be changed together.
            cckDelReorg.Name = "cckUseReorg";
            cckDelReorg.Size = new System.Drawing.Size(120, 17);
            cckDelReorg.TabIndex = 100;
            cckDelReorg.Text = "Reorg. wenn älter als";
            cckDelReorg.UseVisualStyleBackColor = true;
            cckDelReorg.Checked = art.Reorg;
            newPage.Controls.Add(cckDelReorg);

            nudDelReorg.Location = new System.Drawing.Point(132, 118);
            nudDelReorg.Name = "nudReorgLimit";
            nudDelReorg.Size = new System.Drawing.Size(50, 20);
            nudDelReorg.TabIndex = 110;
            nudDelReorg.Increment = 1;
            // Accepted range is 7 through DateiConfig.MAX_REORG days.
            nudDelReorg.Minimum = 7;
            nudDelReorg.Maximum = DateiConfig.MAX_REORG;
            // Assigning Value outside Minimum..Maximum throws ArgumentOutOfRangeException; for
            // example, a ReorgLimit of 3 lands in the catch.
            try
            {
                nudDelReorg.Value = art.ReorgLimit;
            }
            catch (Exception ex)
            {
                Logger.Log(ex, "Ungültige Größe für reorg_limit", 1, LC.CoreGUIConfigControl);
                // The fallback is written into art as well, so the caller's config is corrected
                // too: reorg is switched off and the limit is set to the maximum.
                cckDelReorg.Checked = art.Reorg = false;
                nudDelReorg.Value = art.ReorgLimit = DateiConfig.MAX_REORG;
            }
            newPage.Controls.Add(nudDelReorg);

            lblBezDelReorg.AutoSize = true;
            lblBezDelReorg.Location = new System.Drawing.Point(185, 121);
            lblBezDelReorg.Name = "lblBezReorgFiles";
            lblBezDelReorg.Size = new System.Drawing.Size(90, 13);
            lblBezDelReorg.Text = "Tage";
            newPage.Controls.Add(lblBezDelReorg);

            // Code that holds only the page can get back to its DateiConfig through Tag.
            newPage.Tag = art;
            // Null when nobody has subscribed; in that case the page is built without extension.
            if (CreateTab != null)
            {
                // The event args expose read-only properties, so handlers can change the page and
                // config objects but cannot replace them.
                CreateTab(this, new CreateTabEventArgs(ref newPage, ref art));
            }
            // Scales the page and everything on it, including controls added by CreateTab
            // handlers, by the factor accumulated so far.
            ScaleControl(newPage);
            // Applies the stored state, so a tab added while the control is disabled starts
            // disabled.
            _enable(newPage, _enabled);
            // Set after CreateTab; see the comment at the checkbox's setup.
            cckMonitorFolder.Checked = art.OrdnerUeberwachen;

            tabConfig.Controls.Add(newPage);
            // The newly added tab becomes the visible one.
            tabConfig.SelectTab(newPage);
        }

        /// <summary>
        /// Name whitelist used by _enable. It covers the general login fields, the delete checkbox
        /// and every Name given in AddTab, plus the name "tab".
        /// </summary>
        private bool _eigenesElement(string name)
        {
            switch(name)
            {
                case "txtServer":
                case "txtLoginName":
                case "txtLoginPwd":
                case "cckDateienLoeschen":
                case "tab":
                case "lblDateityp":
                case "txtDateityp":
                case "lblAS400Prog":
                case "txtAS400Prog":
                case "lblZielDatei":
                case "txtZielDatei":
                case "lblProgParameter":
                case "txtProgParameter":
                case "lblBakOrdner":
                case "txtBakOrdner":
                case "btnBakOrdner":
                case "cckMonitorFolder":
                case "txtMonitoredFolder":
                case "btnMonitoredFolder":
                case "cckUseReorg":
                case "nudReorgLimit":
                case "lblBezReorgFiles":
                    return true;
                default:
                    return false;
            }
        }

        #endregion

        #region Vom Designer generiert
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // components is only disposed when it exists and disposal comes from Dispose() rather
            // than from a finalizer.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.gbxSpezielleEinstellungen = new System.Windows.Forms.GroupBox();
            this.tabConfig = new System.Windows.Forms.TabControl();
            this.gbxAllgemeineEinstellungen = new System.Windows.Forms.GroupBox();
            this.cckDateienLoeschen = new System.Windows.Forms.CheckBox();
            this.txtLoginPwd = new System.Windows.Forms.TextBox();
            this.lblLoginPwd = new System.Windows.Forms.Label();
            this.txtLoginName = new System.Windows.Forms.TextBox();
            this.lblLoginName = new System.Windows.Forms.Label();
            this.txtServer = new System.Windows.Forms.TextBox();
            this.lblServer = new System.Windows.Forms.Label();
            this.gbxSpezielleEinstellungen.SuspendLayout();
            this.gbxAllgemeineEinstellungen.SuspendLayout();
            this.SuspendLayout();
            // 
            // gbxSpezielleEinstellungen
            // 
            this.gbxSpezielleEinstellungen.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.gbxSpezielleEinstellungen.Controls.Add(this.tabConfig);
            this.gbxSpezielleEinstellungen.Location = new System.Drawing.Point(3, 80);
            this.gbxSpezielleEinstellungen.Name = "gbxSpezielleEinstellungen";
            this.gbxSpezielleEinstellungen.Size = new System.Drawing.Size(568, 196);
            this.gbxSpezielleEinstellungen.TabIndex = 4;
            this.gbxSpezielleEinstellungen.TabStop = false;
            this.gbxSpezielleEinstellungen.Text = "Dateispezifische Einstellungen";
            // 
            // tabConfig
            // 
            this.tabConfig.Location = new System.Drawing.Point(6, 19);
            this.tabConfig.Name = "tabConfig";
            this.tabConfig.SelectedIndex = 0;
            this.tabConfig.ShowToolTips = true;
            this.tabConfig.Size = new System.Drawing.Size(556, 171);
            this.tabConfig.TabIndex = 0;
            // 
            // gbxAllgemeineEinstellungen
            // 
            this.gbxAllgemeineEinstellungen.Controls.Add(this.cckDateienLoeschen);
            this.gbxAllgemeineEinstellungen.Controls.Add(this.txtLoginPwd);
            this.gbxAllgemeineEinstellungen.Controls.Add(this.lblLoginPwd);
            this.gbxAllgemeineEinstellungen.Controls.Add(this.txtLoginName);
            this.gbxAllgemeineEinstellungen.Controls.Add(this.lblLoginName);
            this.gbxAllgemeineEinstellungen.Controls.Add(this.txtServer);
            this.gbxAllgemeineEinstellungen.Controls.Add(this.lblServer);
            this.gbxAllgemeineEinstellungen.Location = new System.Drawing.Point(3, 3);
            this.gbxAllgemeineEinstellungen.Name = "gbxAllgemeineEinstellungen";
            this.gbxAllgemeineEinstellungen.Size = new System.Drawing.Size(568, 71);
            this.gbxAllgemeineEinstellungen.TabIndex = 3;
            this.gbxAllgemeineEinstellungen.TabStop = false;
            this.gbxAllgemeineEinstellungen.Text = "Allgemeine Einstellungen";
            // 
            // cckDateienLoeschen
            // 
            this.cckDateienLoeschen.AutoSize = true;
            this.cckDateienLoeschen.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.cckDateienLoeschen.Location = new System.Drawing.Point(102, 47);
            this.cckDateienLoeschen.Name = "cckDateienLoeschen";
            this.cckDateienLoeschen.Size = new System.Drawing.Size(124, 17);
            this.cckDateienLoeschen.TabIndex = 9;
            this.cckDateienLoeschen.Text = "Alte Dateien löschen";
            this.cckDateienLoeschen.UseVisualStyleBackColor = true;
            // 
            // txtLoginPwd
            // 
            this.txtLoginPwd.Location = new System.Drawing.Point(431, 45);
            this.txtLoginPwd.Name = "txtLoginPwd";
            this.txtLoginPwd.PasswordChar = '*';
            this.txtLoginPwd.Size = new System.Drawing.Size(128, 20);
            this.txtLoginPwd.TabIndex = 5;
            // 
            // lblLoginPwd
            // 
            this.lblLoginPwd.AutoSize = true;
            this.lblLoginPwd.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblLoginPwd.Location = new System.Drawing.Point(325, 48);
            this.lblLoginPwd.Name = "lblLoginPwd";
            this.lblLoginPwd.Size = new System.Drawing.Size(79, 13);
            this.lblLoginPwd.TabIndex = 4;
            this.lblLoginPwd.Text = "Login-Passwort";
            // 
            // txtLoginName
            // 
            this.txtLoginName.Location = new System.Drawing.Point(431, 19);
            this.txtLoginName.Name = "txtLoginName";
            this.txtLoginName.Size = new System.Drawing.Size(128, 20);
            this.txtLoginName.TabIndex = 3;
            // 
            // lblLoginName
            // 
            this.lblLoginName.AutoSize = true;
            this.lblLoginName.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblLoginName.Location = new System.Drawing.Point(325, 22);
            this.lblLoginName.Name = "lblLoginName";
            this.lblLoginName.Size = new System.Drawing.Size(64, 13);
            this.lblLoginName.TabIndex = 2;
            this.lblLoginName.Text = "Login-Name";
            // 
            // txtServer
            // 
            this.txtServer.Location = new System.Drawing.Point(102, 19);
            this.txtServer.Name = "txtServer";
            this.txtServer.Size = new System.Drawing.Size(209, 20);
            this.txtServer.TabIndex = 1;
            // 
            // lblServer
            // 
            this.lblServer.AutoSize = true;
            this.lblServer.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblServer.Location = new System.Drawing.Point(6, 22);
            this.lblServer.Name = "lblServer";
            this.lblServer.Size = new System.Drawing.Size(56, 13);
            this.lblServer.TabIndex = 0;
            this.lblServer.Text = "Zielsystem";
            // 
            // ConfigControl
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Controls.Add(this.gbxSpezielleEinstellungen);
            this.Controls.Add(this.gbxAllgemeineEinstellungen);
            this.Name = "ConfigControl";
            this.Size = new System.Drawing.Size(574, 280);
            this.gbxSpezielleEinstellungen.ResumeLayout(false);
            this.gbxAllgemeineEinstellungen.ResumeLayout(false);
            this.gbxAllgemeineEinstellungen.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion
        #endregion

        #region Controls
        public GroupBox gbxSpezielleEinstellungen;
        public TabControl tabConfig;
        public CheckBox cckDateienLoeschen;
        public TextBox txtLoginPwd;
        private Label lblLoginPwd;
        public TextBox txtLoginName;
        private Label lblLoginName;
        public TextBox txtServer;
        private Label lblServer;
        public GroupBox gbxAllgemeineEinstellungen;
        #endregion
    }

    /// <summary>
    /// Passed to CreateTab subscribers and carries the new page and the config it was built from.
    /// </summary>
    public class CreateTabEventArgs : EventArgs
    {
        private TabPage _tab;
        private DateiConfig _dc;

        public CreateTabEventArgs(ref TabPage tab,ref DateiConfig dc)
        {
            _tab = tab;
            _dc = dc;
        }

        public TabPage Tab {get { return _tab; }}
        public DateiConfig DateiConfig {get { return _dc; }}
    }
}
