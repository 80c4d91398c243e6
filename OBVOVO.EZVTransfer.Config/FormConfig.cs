/*
 * Edits the user configuration in a dialog. The constructor loads the stored settings,
 * configToForm copies them into ConfigControl's general fields and one tab page per file
 * configuration, and formToConfig copies the controls back into the shared UserConfig instance
 * just before it is saved. Every edit handler sets the Changed property, which marks the window
 * title with a leading asterisk, and FormMain_FormClosing is the one place that asks whether to
 * save, so the exit item and both buttons just call Close. Per-tab controls are found by their
 * Name strings, so the names given when a tab is built must match those looked up in formToConfig,
 * the handlers and configControl_CreateTab.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;
using OBVOVO.EZVTransfer.Core;
using OBVOVO.EZVTransfer.CoreGUI;
using System.Threading;

using System.Globalization;

namespace OBVOVO.EZVTransfer.Config {
    public partial class FormConfig : FormBase {
        /// <summary>
        /// Settings instance from UserConfig.GetInstance, fetched again after a reload; setLog
        /// writes LogLevel and the browse handlers write Durchsuchen straight into it, while all
        /// other values reach it only through formToConfig.
        /// </summary>
        UserConfig _conf;
        /// <summary>
        /// Backing field of Changed; set it only through the property so the asterisk in the title
        /// stays in step with it.
        /// </summary>
        bool _changed;
        #region Ctor
        /// <summary>
        /// Initialisiert eine neue Instanz der FormConfig-Klasse.
        /// </summary>
        public FormConfig() {
            // Konfigurationsdatei prüfen und laden..
            bool vorhanden = File.Exists(UserConfig.SavePath); // wenn nicht vorhanden -> defaults...
            // The non-short-circuit & makes Load run in every case; the warning appears only if
            // the file existed but could not be loaded, while a missing file quietly leaves the
            // defaults in place.
            if (!UserConfig.Load(UserConfig.SavePath) & vorhanden) { // Konfiguration war nicht ladbar -> defaults verwenden.
                MessageBox.Show(
                    "Einstellungen konnten nicht geladen werden.", // Nachricht
                    AppConfig.AppName, // Fenster-Titel
                    MessageBoxButtons.OK, // Schaltfächenkombination
                    MessageBoxIcon.Warning // Icon
                );
            }

            // Taken after loading, so the instance reflects either the file contents or the
            // defaults.
            _conf = UserConfig.GetInstance();
            // Set before InitializeComponent, so the resource lookups made there already use the
            // configured UI culture.
            Thread.CurrentThread.CurrentUICulture = new CultureInfo(_conf.Sprache);


            // Initialisierung der GUI-Komponenten
            InitializeComponent();

            // Titelzeile Fenster
            Text = AppConfig.AppName + " - Konfiguration";
            // setze HilfeNachrichten auf überwachten Controls
            setHelpString(configControl.txtServer, "Bitte tragen Sie hier den Servernamen oder die Sever-IP des FTP-Servers ein, auf dem die Bankdateien übertragen werden sollen."); // Server
            setHelpString(configControl.txtLoginName, "Tragen Sie hier den Benutzernamen ein, mit dem sich das Programm mit dem FTP-Server verbinden soll."); // Username
            setHelpString(configControl.txtLoginPwd, "Geben Sie hier das zum Login-Namen gehörige Passwort ein."); // Passwort
            setHelpString(configControl.cckDateienLoeschen, "Löscht alte Dateien (manuell gesendete und automatisch übertragende) nach dem sichern. Diese Option sollte bei der Option \"Order überwachen\" aktiviert sein.");        //Dateien nach übertragung löschen

            // The general fields live inside ConfigControl, so they are hooked here in code rather
            // than by the designer; each of these handlers only raises Changed.
            configControl.txtServer.TextChanged += new System.EventHandler(this.txtServer_TextChanged);
            configControl.cckDateienLoeschen.CheckedChanged += new System.EventHandler(this.cckDateienLoeschen_CheckedChanged);
            configControl.txtLoginName.TextChanged += new System.EventHandler(this.txtLoginName_TextChanged);
            configControl.txtLoginPwd.TextChanged += new System.EventHandler(this.txtLoginPwd_TextChanged);
            // Lets this form attach its edit handlers and help texts to the tab pages
            // ConfigControl builds, including those built by configToForm and tsmiConfigAdd_Click.
            configControl.CreateTab += new ConfigControl.CreateTabHandler(configControl_CreateTab);

            // Config ins Fenster laden
            configToForm();
        }
        #endregion

        #region properties
        /// <summary>
        /// Dirty flag for unsaved edits, mirrored in the title bar and read by FormMain_FormClosing
        /// and tsmiFileReload_Click.
        /// </summary>
        private bool Changed {
            get {
                return this._changed;
            }
            set {
                // Only a real transition touches the title, so repeated sets to true never stack
                // asterisks; e.g. "X - Konfiguration" becomes "*X - Konfiguration" once and
                // returns to the plain title when the flag is reset.
                if (value && !this._changed) {
                    Text = "*" + Text;
                    this._changed = true;
                } else if (!value && this._changed) {
                    // Strips the single leading character added above; this relies on nothing else
                    // rewriting Text while the flag is set.
                    Text = Text.Substring(1);
                    this._changed = false;
                }
            }
        }
        #endregion

        #region General Methods

        /// <summary>
        /// Anzeige einer weiteren Karteikarte mit den Konfigurationswerten.
        /// </summary>
        /// <param name="art">Karteikarte die hinzugefügt werden soll.</param>
        private void addTab(DateiConfig art) {
            // Builds one tab page for a DateiConfig by hand: caption from art.Text, tooltip from
            // art.OriginalText, then label and editor pairs, each with a fixed Name that the
            // lookups elsewhere in this form depend on.
            System.Windows.Forms.TabPage karteikarte = new TabPage(art.Text);
            karteikarte.ToolTipText = art.OriginalText;
            karteikarte.Location = new System.Drawing.Point(4, 22);
            karteikarte.Padding = new Padding(3);
            karteikarte.Size = new System.Drawing.Size(548, 116);
            karteikarte.TabIndex = 0;
            karteikarte.UseVisualStyleBackColor = true;

            Label lblDateityp = new Label();
            lblDateityp.AutoSize = true;
            lblDateityp.Location = new System.Drawing.Point(3, 9);
            lblDateityp.Name = "lblDateityp";
            lblDateityp.Size = new System.Drawing.Size(46, 13);
            lblDateityp.Text = "Dateityp";
            karteikarte.Controls.Add(lblDateityp);
            TextBox txtDateityp = new TextBox();
            txtDateityp.Location = new System.Drawing.Point(73, 6);
            txtDateityp.Name = "txtDateityp";
            txtDateityp.Size = new System.Drawing.Size(195, 20);
            txtDateityp.TabIndex = 10;
            txtDateityp.Text = art.Dateityp;
            // Handlers are attached after the initial Text is assigned, so filling the box from
            // art does not mark the form as changed.
            txtDateityp.TextChanged += new EventHandler(txtDateityp_TextChanged);
            karteikarte.Controls.Add(txtDateityp);

            Label lblProgramm = new Label();
            lblProgramm.AutoSize = true;
            lblProgramm.Location = new System.Drawing.Point(280, 9);
            lblProgramm.Name = "lblAS400Prog";
            lblProgramm.Size = new System.Drawing.Size(94, 13);
            lblProgramm.Text = "AS/400 Programm";
            karteikarte.Controls.Add(lblProgramm);
            TextBox txtProg = new TextBox();
            txtProg.Location = new System.Drawing.Point(393, 6);
            txtProg.Name = "txtAS400Prog";
            txtProg.Size = new System.Drawing.Size(149, 20);
            txtProg.TabIndex = 20;
            txtProg.Text = art.AS400Programm;
            txtProg.TextChanged += new EventHandler(txtAS400Prog_TextChanged);
            karteikarte.Controls.Add(txtProg);

            Label lblZielDatei = new Label();
            lblZielDatei.AutoSize = true;
            lblZielDatei.Location = new System.Drawing.Point(3, 35);
            lblZielDatei.Name = "lblZielDatei";
            lblZielDatei.Size = new System.Drawing.Size(52, 13);
            lblZielDatei.Text = "Ziel-Datei";
            karteikarte.Controls.Add(lblZielDatei);
            TextBox txtZielDatei = new TextBox();
            txtZielDatei.Location = new System.Drawing.Point(73, 32);
            txtZielDatei.Name = "txtZielDatei";
            txtZielDatei.Size = new System.Drawing.Size(195, 20);
            txtZielDatei.TabIndex = 30;
            txtZielDatei.Text = art.ZielDatei;
            txtZielDatei.TextChanged += new EventHandler(txtZielDatei_TextChanged);
            karteikarte.Controls.Add(txtZielDatei);

            Label lblProgParameter = new Label();
            lblProgParameter.AutoSize = true;
            lblProgParameter.Location = new System.Drawing.Point(280, 35);
            lblProgParameter.Name = "lblProgParameter";
            lblProgParameter.Size = new System.Drawing.Size(99, 13);
            lblProgParameter.Text = "Programm-Parameter";
            karteikarte.Controls.Add(lblProgParameter);
            TextBox txtProgParameter = new TextBox();
            txtProgParameter.Location = new System.Drawing.Point(393, 32);
            txtProgParameter.Name = "txtProgParameter";
            txtProgParameter.Size = new System.Drawing.Size(149, 20);
            txtProgParameter.TabIndex = 40;
            // The control itself forces upper case and caps input at ten characters, matching the
            // help text for this field.
            txtProgParameter.CharacterCasing = CharacterCasing.Upper;
            txtProgParameter.MaxLength = 10;
            txtProgParameter.Text = art.AS400Parameter;
            txtProgParameter.TextChanged += new EventHandler(txtProgParameter_TextChanged);
            karteikarte.Controls.Add(txtProgParameter);

            Label lblBakOrdner = new Label();
            lblBakOrdner.AutoSize = true;
            lblBakOrdner.Location = new System.Drawing.Point(3, 63);
            lblBakOrdner.Name = "lblBakOrdner";
            lblBakOrdner.Size = new System.Drawing.Size(90, 13);
            lblBakOrdner.Text = "Sicherungsordner";
            karteikarte.Controls.Add(lblBakOrdner);
            TextBox txtBakOrdner = new TextBox();
            txtBakOrdner.Location = new System.Drawing.Point(132, 60);
            txtBakOrdner.Name = "txtBakOrdner";
            txtBakOrdner.Size = new System.Drawing.Size(377, 20);
            txtBakOrdner.TabIndex = 60;
            txtBakOrdner.Text = art.Sicherungsordner;
            // Losing focus runs the collision check between backup and watched folder, while
            // TextChanged only marks the form dirty.
            txtBakOrdner.LostFocus += new EventHandler(txtBakOrdner_LostFocus);
            txtBakOrdner.TextChanged += new EventHandler(txtBakOrdner_TextChanged);
            karteikarte.Controls.Add(txtBakOrdner);
            Button btnBakOrdner = new Button();
            btnBakOrdner.Location = new System.Drawing.Point(515, 58);
            btnBakOrdner.Name = "btnBakOrdner";
            btnBakOrdner.Size = new System.Drawing.Size(27, 23);
            btnBakOrdner.TabIndex = 50;
            btnBakOrdner.Text = "...";
            btnBakOrdner.UseVisualStyleBackColor = true;
            btnBakOrdner.Click += new EventHandler(btnBakOrdner_Click);
            karteikarte.Controls.Add(btnBakOrdner);

            CheckBox cckMonitorFolder = new CheckBox();
            cckMonitorFolder.AutoSize = true;
            cckMonitorFolder.Location = new System.Drawing.Point(6, 91);
            cckMonitorFolder.Name = "cckMonitorFolder";
            cckMonitorFolder.Size = new System.Drawing.Size(120, 17);
            cckMonitorFolder.TabIndex = 90;
            cckMonitorFolder.Text = "Ordner überwachen";
            cckMonitorFolder.UseVisualStyleBackColor = true;
            cckMonitorFolder.CheckedChanged += new EventHandler(cckMonitorFolder_CheckedChanged);
            karteikarte.Controls.Add(cckMonitorFolder);
            TextBox txtMonitoredFolder = new TextBox();
            txtMonitoredFolder.Location = new System.Drawing.Point(132, 89);
            txtMonitoredFolder.Name = "txtMonitoredFolder";
            txtMonitoredFolder.Size = new System.Drawing.Size(377, 20);
            txtMonitoredFolder.TabIndex = 80;
            txtMonitoredFolder.Text = art.UeberwachterOrdner;
            txtMonitoredFolder.TextChanged += new EventHandler(txtMonitoredFolder_TextChanged);
            karteikarte.Controls.Add(txtMonitoredFolder);
            Button btnMonitoredFolder = new Button();
            btnMonitoredFolder.Location = new System.Drawing.Point(515, 87);
            btnMonitoredFolder.Name = "btnMonitoredFolder";
            btnMonitoredFolder.Size = new System.Drawing.Size(27, 23);
            btnMonitoredFolder.TabIndex = 70;
            btnMonitoredFolder.Text = "...";
            btnMonitoredFolder.UseVisualStyleBackColor = true;
            btnMonitoredFolder.Click += new EventHandler(btnMonitoredFolder_Click);
            karteikarte.Controls.Add(btnMonitoredFolder);

            CheckBox cckUseReorg = new CheckBox();
            cckUseReorg.AutoSize = true;
            cckUseReorg.Location = new System.Drawing.Point(6, 120);
            cckUseReorg.Name = "cckUseReorg";
            cckUseReorg.Size = new System.Drawing.Size(120, 17);
            cckUseReorg.TabIndex = 100;
            cckUseReorg.Text = "Reorganisieren ab";
            cckUseReorg.UseVisualStyleBackColor = true;
            // Reorg state comes from art and is set before CheckedChanged is hooked, so loading
            // does not raise Changed.
            cckUseReorg.Checked = art.Reorg;
            cckUseReorg.CheckedChanged += new EventHandler(cckUseReorg_CheckedChanged);
            karteikarte.Controls.Add(cckUseReorg);
            NumericUpDown nudReorgLimit = new NumericUpDown();
            nudReorgLimit.Location = new System.Drawing.Point(132, 118);
            nudReorgLimit.Name = "nudReorgLimit";
            nudReorgLimit.Size = new System.Drawing.Size(50, 20);
            nudReorgLimit.TabIndex = 110;
            // Arrow keys move the limit in steps of 5 within the range 5 to 9999.
            nudReorgLimit.Increment = 5;
            nudReorgLimit.Minimum = 5;
            nudReorgLimit.Maximum = 9999;
            try {
                // NumericUpDown.Value throws when the value lies outside Minimum..Maximum, e.g. a
                // stored 0 or 20000; the catch reports it and writes 200 both to the control and
                // back into art.
                nudReorgLimit.Value = art.ReorgLimit;
            } catch {
                ErrorBox("Ungültige Größe für reorg_limit\n\nStandardwert (=200) wird gesetzt");
                nudReorgLimit.Value = art.ReorgLimit = 200;
            }
            // Hooked after the value and any fallback are set, so neither of them counts as a user
            // edit.
            nudReorgLimit.ValueChanged += new EventHandler(nudReorgLimit_ValueChanged);
            karteikarte.Controls.Add(nudReorgLimit);
            Label lblBezReorgFiles = new Label();
            lblBezReorgFiles.AutoSize = true;
            lblBezReorgFiles.Location = new System.Drawing.Point(190, 121);
            lblBezReorgFiles.Name = "lblBezReorgFiles";
            lblBezReorgFiles.Size = new System.Drawing.Size(90, 13);
            lblBezReorgFiles.Text = "Dateien";
            karteikarte.Controls.Add(lblBezReorgFiles);

            // Tag links the page to its DateiConfig; the rename and delete handlers cast it back.
            karteikarte.Tag = art;
            try {
                // Adding and selecting the page can throw; the exception is logged and a warning
                // names the configuration instead of ending the constructor or reload.
                configControl.tabConfig.Controls.Add(karteikarte);
                configControl.tabConfig.SelectTab(karteikarte);
                setHelpString(txtZielDatei, "Eingangschnittstelle. Standard = E17DEZV/EMT940BIG. Name der Datei kann abweichen, wenn pro User eine Schnittstelle angelegt wurde.");     // Eingangschnittstellennamen
                setHelpString(txtDateityp, "Dateiendung der Bankdateien (ohne Punkt, z.B. \"sta\")");             // Dateityp
                setHelpString(cckMonitorFolder, "Wählen Sie diese Option, wenn der angebene Order überwacht und die ankommenden Dateien automatisch gesendet werden sollen.");   // Monitoring aktiviert
                setHelpString(txtMonitoredFolder, "Geben Sie hier den Ordner an, der überwacht werden soll. Dateien aus diesem Ordner werden automatisch gesendet.");        // Monitoring-Ordner
                setHelpString(txtBakOrdner, "Speicherort für eine Sicherungskopie der Bankdateien.");               // Backup-Ordner
                setHelpString(txtProg, "Angabe der Bibliothek und des Programms welche die Weiterverarbeitung der übertragenen Daten startet. Standard = E17BASE/EZ00100C");                  // AS400-Programm
                setHelpString(txtProgParameter, "Eintragen des Benutzer (User) der für die Übertragung verantwortlich ist. Dieser User muss als EZV – User in den Stammdaten hinterlegt sein! (max. 10 Zeichen)");                    // Programmparameter  
            } catch (Exception e) {
                Logger.Log(e, 1, LC.ConfigForm);
                WarningBox(String.Format("Folgende Konfiguration konnte nicht geladen werden:\n\t{0}", art.OriginalText));
            }
        }

        /// <summary>
        /// Aktualisierung der Benutzeroberfläche vom Konfigurationswert.
        /// </summary>
        private void configToForm() {
            // Writing into the controls fires their TextChanged and CheckedChanged handlers, which
            // set Changed; that is why the flag is reset at the very end.
            configControl.txtServer.Text = _conf.Server;
            configControl.txtLoginName.Text = _conf.User; // UserName
            configControl.txtLoginPwd.Text = _conf.Pwd; // Passwort
            configControl.cckDateienLoeschen.Checked = _conf.AlteDateienLoeschen;
            // Here level equals _conf.LogLevel, so setLog only updates the menu checkmarks and
            // does not mark a change.
            setLog(_conf.LogLevel);


            // Clear only detaches the pages, so they are copied out first and then disposed one by
            // one to release them and their child controls.
            Control[] alteKarten = new Control[configControl.tabConfig.Controls.Count]; // entfernte Karten auch freigeben
            configControl.tabConfig.Controls.CopyTo(alteKarten, 0);
            configControl.tabConfig.Controls.Clear();
            foreach (Control karte in alteKarten) { karte.Dispose(); }
            // den Tabs die Konfigurationen geben...
            for (int i = 0, n = _conf.DateiConfigs.Count; i < n; i++) {
                // Pages are created in list order, so a tab's index matches its index in
                // DateiConfigs.
                configControl.AddTab(_conf.DateiConfigs[i]);
            }

            // The stored tab index is used only if it lies in 0..TabCount-1; e.g. with three tabs
            // a stored 5 or -1 selects tab 0.
            configControl.tabConfig.SelectedIndex = configControl.tabConfig.TabCount > _conf.LetzterConfigTab && _conf.LetzterConfigTab > -1
                ? _conf.LetzterConfigTab : 0;
            // Must stay after every control assignment above, since those have already raised the
            // flag through their handlers.
            Changed = false; // kein Changed-Flag ;)
        }

        /// <summary>
        /// Schreibt die Werte vom Benutzeroberfläche in die Konfiguration.
        /// </summary>
        private void formToConfig() {
            // Rebuilds the list from the tab pages in their current order, so deleted tabs drop
            // out and added ones appear; LogLevel and Durchsuchen are not set here because setLog
            // and the browse handlers already wrote them to _conf.
            DateiConfig dc;
            // Cleared first so the pages replace the earlier entries instead of being appended to
            // them.
            _conf.DateiConfigs.Clear(); // erstmal alles frische
            // Karteikarten auslesen
            foreach (System.Windows.Forms.TabPage page in configControl.tabConfig.TabPages) {
                dc = new DateiConfig();
                // The indexer returns null for a Name not on the page, so each key must match the
                // Name set when the tab was built; a mismatch ends in a NullReferenceException
                // here.
                dc.AS400Parameter = page.Controls["txtProgParameter"].Text;
                dc.AS400Programm = page.Controls["txtAS400Prog"].Text;
                dc.Dateityp = page.Controls["txtDateityp"].Text;
                dc.OrdnerUeberwachen = ((CheckBox)page.Controls["cckMonitorFolder"]).Checked;
                // The tooltip carries OriginalText, which addTab and the rename handler keep in
                // sync with the DateiConfig.
                dc.OriginalText = page.ToolTipText;
                dc.Sicherungsordner = page.Controls["txtBakOrdner"].Text;
                dc.UeberwachterOrdner = page.Controls["txtMonitoredFolder"].Text;
                dc.ZielDatei = page.Controls["txtZielDatei"].Text;
                dc.Reorg = ((CheckBox)page.Controls["cckUseReorg"]).Checked;
                dc.ReorgLimit = (int)((NumericUpDown)page.Controls["nudReorgLimit"]).Value;
                _conf.DateiConfigs.Add(dc);
            }
            _conf.Server = configControl.txtServer.Text;
            _conf.User = configControl.txtLoginName.Text;
            _conf.Pwd = configControl.txtLoginPwd.Text;
            _conf.AlteDateienLoeschen = configControl.cckDateienLoeschen.Checked;
        }

        /// <summary>
        /// Setzt das LogLevel und den entsprechenden Haken im Menü.
        /// </summary>
        /// <param name="level">Das gewünschte LogLevel.</param>
        private void setLog(LL level) {
            // Relies on LL values being ordered from Low to High; anything outside that range
            // throws before any menu state changes.
            if (level < LL.Low || level > LL.High)
                throw new ArgumentException("Ungültiges LogLevel.");
            // von allen Level-Menüs den Haken entfernen
            foreach (ToolStripMenuItem mio in tsmiConfigLog.DropDownItems) {
                // Removes every checkmark first, so exactly one level is checked afterwards; the
                // loop casts each item, so that submenu must hold only ToolStripMenuItem entries.
                mio.Checked = false;
            }
            // Haken auf dem gewünschten Level setzen
            switch (level) {
                case LL.Low:
                    this.tsmiConfigLogLow.Checked = true;
                    break;
                case LL.Medium:
                    this.tsmiConfigLogMedium.Checked = true;
                    break;
                case LL.High:
                    this.tsmiConfigLogHigh.Checked = true;
                    break;
            }
            // Compared before the assignment below, and |= keeps an existing dirty flag: Medium to
            // High sets it, High to High leaves it as it was.
            Changed |= _conf.LogLevel != level; // änderung detektieren...
            _conf.LogLevel = level;
        }
        #endregion

        #region Event-Handlers

        #region Menü-Handlers
        /// <summary>
        /// Closing goes through FormMain_FormClosing, which decides whether unsaved edits are kept.
        /// </summary>
        private void tsmiFileExit_Click(object sender, EventArgs e) {
            Close();
        }
        private void tsmiConfigLogLow_Click(object sender, EventArgs e) {
            setLog(LL.Low);
        }
        private void tsmiConfigLogMedium_Click(object sender, EventArgs e) {
            setLog(LL.Medium);
        }
        private void tsmiConfigLogHigh_Click(object sender, EventArgs e) {
            setLog(LL.High);
        }
        private void tsmiConfigAdd_Click(object sender, EventArgs e) {
            // On OK a DateiConfig carrying only the entered name becomes a new tab, all other
            // fields at their defaults, and the form is marked changed.
            FormTabname f = new FormTabname();
            if (f.ShowDialog() == DialogResult.OK) {
                DateiConfig dc = new DateiConfig();
                dc.OriginalText = f.Eingabe;
                configControl.AddTab(dc);
                Changed = true;
            }
            // Disposed in both outcomes, since a form shown with ShowDialog is not disposed when
            // it closes.
            f.Dispose();
        }
        private void tsmiConfigRename_Click(object sender, EventArgs e) {
            // Tab ermitteln
            TabPage karte = configControl.tabConfig.SelectedTab;
            // SelectedTab is null when no tab exists, so the warning stops the rename before the
            // Tag cast.
            if (karte == null) {
                WarningBox("Bitte wählen Sie erst eine Konfiguration aus.\n\n(Dazu einfach die entsprechende Registerkarte anklicken.)");
                return;
            }
            // Tag holds the DateiConfig set when the tab was built; the rename changes that
            // object, and formToConfig later reads the new name back from the tooltip.
            DateiConfig dc = (DateiConfig)karte.Tag;
            FormTabname f = new FormTabname();
            f.Eingabe = dc.OriginalText;
            if (f.ShowDialog() == DialogResult.OK) { // oky -> Name setzen
                dc.OriginalText = f.Eingabe;
                // Tooltip and caption are both refreshed from the renamed object so the page shows
                // the new name at once.
                karte.ToolTipText = dc.OriginalText;
                karte.Text = dc.Text;
                Changed = true;
            }
            f.Dispose();
        }
        private void tsmiConfigDelete_Click(object sender, EventArgs e) {
            // Tab ermitteln
            TabPage karte = configControl.tabConfig.SelectedTab;
            if (karte == null) {
                WarningBox("Bitte wählen Sie erst eine Konfiguration aus.\n\n(Dazu einfach die entsprechende Registerkarte anklicken.)");
                return;
            }
            DateiConfig dc = (DateiConfig)karte.Tag;
            // Set before the modal question so the status bar shows it while the dialog is open.
            statbarMsg.Text = "Löschen bestätigen";
            // Sicherheitsfrage
            if (MessageBox.Show("Möchten Sie wirklich die folgende Konfiguratin löschen?\n\n" + dc.OriginalText,
                AppConfig.AppName + " - Bestätigen",
                MessageBoxButtons.YesNoCancel,
                MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1 ) == DialogResult.Yes) {
                    // Only Yes deletes; No and Cancel both take the else branch and just restore
                    // the status text.
                    configControl.tabConfig.TabPages.Remove(karte);
                    statbarMsg.Text = "Einstellungen gelöscht.";
                    Changed = true;
            } else {
                statbarMsg.Text = "Bereit";
            }
        }
        private void tsmiHelpInfo_Click(object sender, EventArgs e) {
            FormInfo f = new FormInfo();
            f.ShowDialog();
            f.Dispose();
        }
        private void tsmiFileReload_Click(object sender, EventArgs e) {
            // Without unsaved changes the reload runs at once; with changes, any answer but Yes
            // keeps the current edits.
            if (Changed && MessageBox.Show("Änderungen verwerfen und Konfiguration neu laden?", 
                AppConfig.AppName, MessageBoxButtons.YesNoCancel, 
                MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1 ) != DialogResult.Yes)
                return;

            // Konfigurationsdatei prüfen und neu laden..
            bool vorhanden = File.Exists(UserConfig.SavePath); // wenn nicht vorhanden -> defaults...
            // Same pattern as in the constructor: Reload always runs and the warning shows only
            // when an existing file could not be read.
            if (!UserConfig.Reload(UserConfig.SavePath) & vorhanden) { // Konfiguration war nicht ladbar -> defaults verwenden.
                MessageBox.Show(
                    "Einstellungen konnten nicht geladen werden.", // Nachricht
                    AppConfig.AppName, // Fenster-Titel
                    MessageBoxButtons.OK, // Schaltfächenkombination
                    MessageBoxIcon.Warning // Icon
                );
            }
            // The instance is fetched again before the controls are refilled, and configToForm
            // then clears the dirty flag.
            _conf = UserConfig.GetInstance();
            configToForm();
        }
        #endregion

        #region Text und Combo Eventhandler
        /// <summary>
        /// Runs for each file-type box: rebuilds the tab caption with DateiConfig.TrimText from the
        /// tooltip name and the type, then unchecks monitoring so the checks in
        /// cckMonitorFolder_CheckedChanged must pass again for the new type.
        /// </summary>
        private void txtDateityp_TextChanged(object sender, EventArgs e) {
            TextBox tb = (TextBox)sender;
            // The cast assumes the text box sits directly on the tab page, as both addTab and
            // ConfigControl's tabs are handled here.
            System.Windows.Forms.TabPage page = (TabPage)tb.Parent;
            page.Text = DateiConfig.TrimText(page.ToolTipText, tb.Text);

            ((CheckBox)page.Controls["cckMonitorFolder"]).Checked = false; // Monitoring ist mit diesen Dateityp nicht mehr aktiv ;)

            // Red background marks text that GetValidDateityp would alter; the box still keeps and
            // saves the text as typed.
            if (tb.Text != PathHelper.GetValidDateityp(tb.Text)) { // Ungültig das Rot !! alarming..
                tb.BackColor = System.Drawing.Color.Red;
                tb.ForeColor = System.Drawing.Color.Black;
            } else { // normall wie bei Windows...
                tb.BackColor = System.Drawing.SystemColors.Window;
                tb.ForeColor = System.Drawing.SystemColors.WindowText;
            }
            Changed = true;
        }
        /// <summary>
        /// Wird aufgerufen, wenn ein Ordner geändert wird, um zu schauen, ob der Backup-Ordner dem zu
        /// überwachenden Ordner entspricht.
        /// </summary>
        private void txtBakOrdner_LostFocus(object sender, EventArgs e) {
            // Looks up its siblings on the same tab page through Parent and acts only when
            // monitoring is on; unchecking then re-enters the checkbox handler, which returns
            // early.
            TextBox tb = sender as TextBox;
            CheckBox cckm = tb.Parent.Controls["cckMonitorFolder"] as CheckBox;
            if (PathHelper.PathsAreEquivalent(tb.Text, tb.Parent.Controls["txtMonitoredFolder"].Text)
                && cckm.Checked) {
                WarningBox("Überwachter Ordner und Sicherungsordner dürfen nicht übereinstimmen.");
                cckm.Checked = false;
            }
        }
        /// <summary>
        /// Sicherungsordnerdialog anzeigen.
        /// </summary>
        private void btnBakOrdner_Click(object sender, EventArgs e) {
            // DoEvents lets the status bar repaint before the modal folder dialog blocks the
            // message loop.
            statbarMsg.Text = "Sicherungsordner auswählen";
            Application.DoEvents();
            // Uses the selected tab rather than the sender's parent; the clicked button is on the
            // visible tab, so both are the same page.
            Control box = configControl.tabConfig.SelectedTab.Controls["txtBakOrdner"];
            FolderBrowserDialog f = new FolderBrowserDialog();
            f.Description = "Bitte wählen Sie den Sicherungsordner aus.";
            f.ShowNewFolderButton = true;
            // An empty box starts the dialog at the last browsed folder kept in _conf.Durchsuchen.
            f.SelectedPath = box.Text.Length == 0 ? _conf.Durchsuchen : box.Text;
            if (f.ShowDialog() == DialogResult.OK) {
                box.Text = f.SelectedPath;
                // Stored in _conf at once, so the next folder dialog in this session starts from
                // here.
                _conf.Durchsuchen = f.SelectedPath; // Pfad sichern ;)
            }
            statbarMsg.Text = "Bereit";
        }
        /// <summary>
        /// Einschalten bzw. Ausschalten der Ordnerüberwachung.
        /// Eingabeüberprüfung wird hier vorgenommen...
        /// Es darf kein andere Karteikarte die gleiche Ordner-/Dateityp-Kombination überwachen!
        /// </summary>
        private void cckMonitorFolder_CheckedChanged(object sender, EventArgs e) {
            // Every toggle marks a change, including the unchecks done by the checks below.
            CheckBox cb = (CheckBox)sender;
            System.Windows.Forms.TabPage page = (TabPage)cb.Parent;
            Changed = true;
            // Einstellungen für die Überwachung nach der Häkchenzustand
            //   - durchsetzen
            //   - oder ignoriren
            if (!cb.Checked) { return; } // Häkchen ist eh nicht gesetzt
            // Daten aus dem Tab auslesen und prüfen
            string endung = PathHelper.GetValidDateityp(page.Controls["txtDateityp"].Text);
            // The file type is normalized by GetValidDateityp for the conflict test, while both
            // folders are used exactly as typed.
            string OrdnerToMonitor = page.Controls["txtMonitoredFolder"].Text;
            string BackupOrdner = page.Controls["txtBakOrdner"].Text;
            // Checks run in this order: backup folder exists, watched folder exists, the two
            // differ, no other tab watches the same folder and type; the first failure unchecks
            // the box, which re-enters this handler and stops at the unchecked return.
            if (!System.IO.Directory.Exists(BackupOrdner)) {
                WarningBox("Bitte wählen Sie einen Sicherungsordner für diese Dateien aus.");
                cb.Checked = false;
                return; // ende, fehlerhafte Benutzereingabe
            }
            if (!System.IO.Directory.Exists(OrdnerToMonitor)) {
                WarningBox("Zu überwachendes Verzeichnis existiert nicht.");
                cb.Checked = false;
                return; // ende, fehlerhafte Benutzereingabe
            }

            // The same equivalence test also runs in txtBakOrdner_LostFocus, so changing the
            // backup path afterwards is caught as well.
            if (PathHelper.PathsAreEquivalent(OrdnerToMonitor, BackupOrdner)) {
                WarningBox("Überwachter Ordner und Sicherungsordner dürfen nicht übereinstimmen.");
                cb.Checked = false;
                return; // ende, fehlerhafte Benutzereingabe
            }
            // sinnvolle Eingaben liegen vor -> nun prüfen, ob das schon ein anderer Tab benutzt
            TabPage karte;
            // Only other tabs with monitoring switched on are compared; their type text is passed
            // raw, while this tab's type is already normalized.
            for (int i = 0, n = configControl.tabConfig.TabPages.Count; i < n; i++) {
                karte = configControl.tabConfig.TabPages[i];
                // eigener Tab interessiert nicht
                if (karte == page) { continue; }
                // ist Überwachung eingeschaltet?
                if (!((CheckBox)karte.Controls["cckMonitorFolder"]).Checked) { continue; }
                // Ordner und Endung prüfen
                if (DateiConfig.UeberwachungIdentisch(OrdnerToMonitor, endung, karte.Controls["txtMonitoredFolder"].Text, karte.Controls["txtDateityp"].Text)) {
                    // Unchecked before the warning is shown, so the conflicting setting is undone
                    // even if the user dismisses the box.
                    cb.Checked = false;
                    WarningBox(String.Format("Das Verzeichnis:\n\t{0}\n...kann nicht überwacht werden,\nda es schon mit dem folgenden Dateityp überwacht wird:\n\t{1}", OrdnerToMonitor, endung));
                    return; // ENDE, fehlerhafte Benutzereingabe als Konfliktquelle gefunden...
                }
            }
            // Einstellungen OK
        }

        private void txtMonitoredFolder_TextChanged(object sender, EventArgs e) {
            Changed = true;
        }

        /// <summary>
        /// Überwachung des Ordners
        /// </summary>
        private void btnMonitoredFolder_Click(object sender, EventArgs e) {
            statbarMsg.Text = "Zu überwachenden Ordner auswählen";
            Application.DoEvents();
            Control box = configControl.tabConfig.SelectedTab.Controls["txtMonitoredFolder"];
            FolderBrowserDialog f = new FolderBrowserDialog();
            f.Description = "Bitte wählen Sie den Ordner aus, der überwacht werden soll.";
            f.ShowNewFolderButton = true;
            f.SelectedPath = box.Text.Length == 0 ? _conf.Durchsuchen : box.Text;
            if (f.ShowDialog() == DialogResult.OK) {
                box.Text = f.SelectedPath;
                _conf.Durchsuchen = f.SelectedPath; // Pfad sichern ;)
            }
            statbarMsg.Text = "Bereit";
        }

        /// <summary>
        /// Like the other edit handlers in this region, it only marks the form dirty; the value
        /// itself is read in formToConfig.
        /// </summary>
        private void nudReorgLimit_ValueChanged(object sender, EventArgs e) {
            Changed = true;
        }

        private void cckUseReorg_CheckedChanged(object sender, EventArgs e) {
            Changed = true;
        }
        #endregion

        #region from closing handler. 'n noop'
        private void txtBakOrdner_TextChanged(object sender, EventArgs e) {
            Changed = true;
        }

        private void txtProgParameter_TextChanged(object sender, EventArgs e) {
            Changed = true;
        }

        private void txtZielDatei_TextChanged(object sender, EventArgs e) {
            Changed = true;
        }

        private void txtAS400Prog_TextChanged(object sender, EventArgs e) {
            Changed = true;
        }

        /// <summary>
        /// Runs for every way of closing. Without changes it closes at once. Cancel keeps the form
        /// open; Yes copies the controls into _conf and saves, and a failed save reports the error
        /// and also keeps it open; No falls through and closes, discarding the edits.
        /// </summary>
        private void FormMain_FormClosing(object sender, FormClosingEventArgs e) {
            if (Changed) {
                switch (MessageBox.Show("Möchten Sie Ihre Änderungen vorher speichern?",
                    AppConfig.AppName, MessageBoxButtons.YesNoCancel,
                    MessageBoxIcon.Warning,
                    MessageBoxDefaultButton.Button1)) {
                    case DialogResult.Cancel: // Programm nicht beenden...
                        e.Cancel = true;
                        return;
                    case DialogResult.Yes: // Konfiguration speichern & beenden
                        formToConfig();
                        // The message tells the user the service must be restarted; nothing in
                        // this form restarts it.
                        if(_conf.Save(UserConfig.SavePath)) {
                            InfoBox("Der Dienst muss nach dem speichern neu gestartet werden, damit die Änderungen wirksam werden."); 
                        } else {
                            ErrorBox("Fehler beim speichern der Einstellungen.");
                            statbarTyp.Text = "Fehler";
                            statbarMsg.Text = "Fehler beim speichern der Einstellungen.";
                            // Cancelling leaves the form open with its edits intact, so the user
                            // can try again or choose No.
                            e.Cancel = true;
                            return;
                        }
                        break; 
                }
            }
        }
        #endregion

        #region Buttons Handler
        /// <summary>
        /// Saving happens only if the user answers Yes in FormMain_FormClosing, and that prompt
        /// appears only when Changed is set.
        /// </summary>
        private void btnSave_Click(object sender, EventArgs e) {
            this.Close();
        }
        #endregion

        private void txtServer_TextChanged(object sender, EventArgs e) {
            Changed = true;
        }

        private void cckDateienLoeschen_CheckedChanged(object sender, EventArgs e) {
            Changed = true;
        }

        private void txtLoginName_TextChanged(object sender, EventArgs e) {
            Changed = true;
        }

        private void txtLoginPwd_TextChanged(object sender, EventArgs e) {
            Changed = true;
        }
        #endregion

        /// <summary>
        /// Counterpart of addTab for pages built by ConfigControl: finds each control by Name and
        /// attaches the same handlers and help texts; a Name that is missing yields null and throws
        /// here.
        /// </summary>
        private void configControl_CreateTab(object sender, CreateTabEventArgs e) {
            Control.ControlCollection karte = e.Tab.Controls;
            karte["txtDateityp"].TextChanged += new System.EventHandler(this.txtDateityp_TextChanged);
            karte["txtAS400Prog"].TextChanged += new System.EventHandler(this.txtAS400Prog_TextChanged);
            karte["txtZielDatei"].TextChanged += new System.EventHandler(this.txtZielDatei_TextChanged);
            karte["txtProgParameter"].TextChanged += new System.EventHandler(this.txtProgParameter_TextChanged);
            karte["txtBakOrdner"].LostFocus += new System.EventHandler(this.txtBakOrdner_LostFocus);
            karte["txtBakOrdner"].TextChanged += new System.EventHandler(this.txtBakOrdner_TextChanged);
            karte["btnBakOrdner"].Click += new System.EventHandler(this.btnBakOrdner_Click);
            ((CheckBox)karte["cckMonitorFolder"]).CheckedChanged += new System.EventHandler(this.cckMonitorFolder_CheckedChanged);
            karte["txtMonitoredFolder"].TextChanged += new System.EventHandler(this.txtMonitoredFolder_TextChanged);
            karte["btnMonitoredFolder"].Click += new System.EventHandler(this.btnMonitoredFolder_Click);
            ((CheckBox)karte["cckUseReorg"]).CheckedChanged += new System.EventHandler(this.cckUseReorg_CheckedChanged);
            ((NumericUpDown)karte["nudReorgLimit"]).ValueChanged += new System.EventHandler(this.nudReorgLimit_ValueChanged);

            setHelpString(karte["txtZielDatei"], "Eingangschnittstelle. Standard = E17DEZV/EMT940BIG. Name der Datei kann abweichen, wenn pro User eine Schnittstelle angelegt wurde.");     // Eingangschnittstellennamen
            setHelpString(karte["txtDateityp"], "Dateiendung der Bankdateien (ohne Punkt, z.B. \"sta\")");             // Dateityp
            setHelpString(karte["cckMonitorFolder"], "Wählen Sie diese Option, wenn der angebene Order überwacht und die ankommenden Dateien automatisch gesendet werden sollen.");   // Monitoring aktiviert
            setHelpString(karte["txtMonitoredFolder"], "Geben Sie hier den Ordner an, der überwacht werden soll. Dateien aus diesem Ordner werden automatisch gesendet.");        // Monitoring-Ordner
            setHelpString(karte["txtBakOrdner"], "Speicherort für eine Sicherungskopie der Bankdateien.");               // Backup-Ordner
            setHelpString(karte["txtAS400Prog"], "Angabe der Bibliothek und des Programms welche die Weiterverarbeitung der übertragenen Daten startet. Standard = E17BASE/EZ00100C");                  // AS400-Programm
            setHelpString(karte["txtProgParameter"], "Eintragen des Benutzer (User) der für die Übertragung verantwortlich ist. Dieser User muss als EZV – User in den Stammdaten hinterlegt sein! (max. 10 Zeichen)");                    // Programmparameter  
        }

        /// <summary>
        /// Also goes through FormMain_FormClosing, so with unsaved edits the user is still asked
        /// whether to save.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e) {
            Close();
        }
    }
}
