namespace SK_Token
{
    partial class Main
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Main));
            this.tableLayoutPanelMain = new System.Windows.Forms.TableLayoutPanel();
            this.LabelTokenSerial = new System.Windows.Forms.Label();
            this.LabelTokenModel = new System.Windows.Forms.Label();
            this.LabelTokenManufacturer = new System.Windows.Forms.Label();
            this.LabelTokenSessions = new System.Windows.Forms.Label();
            this.LabelHWVersion = new System.Windows.Forms.Label();
            this.LabelFWVersion = new System.Windows.Forms.Label();
            this.groupPublicKey = new System.Windows.Forms.GroupBox();
            this.labelSubject = new System.Windows.Forms.Label();
            this.textBoxCertSubject = new System.Windows.Forms.TextBox();
            this.labelModulus = new System.Windows.Forms.Label();
            this.labelExponent = new System.Windows.Forms.Label();
            this.textBoxExponent = new System.Windows.Forms.TextBox();
            this.textBoxModulus = new System.Windows.Forms.TextBox();
            this.groupBoxKeyPairs = new System.Windows.Forms.GroupBox();
            this.listBoxKeys = new System.Windows.Forms.ListBox();
            this.LabelTokenLabel = new System.Windows.Forms.Label();
            this.groupBoxActions = new System.Windows.Forms.GroupBox();
            this.buttonImportCert = new System.Windows.Forms.Button();
            this.buttonDeleteKey = new System.Windows.Forms.Button();
            this.buttonChangePIN = new System.Windows.Forms.Button();
            this.buttonGenerateCSR = new System.Windows.Forms.Button();
            this.ButtonInitToken = new System.Windows.Forms.Button();
            this.buttonLogin = new System.Windows.Forms.Button();
            this.menuStrip = new System.Windows.Forms.MenuStrip();
            this.toolStripMenuItemTokenType = new System.Windows.Forms.ToolStripMenuItem();
            this.tokenToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.labelVersion = new System.Windows.Forms.Label();
            this.buttonInfo = new System.Windows.Forms.Button();
            this.tableLayoutPanelMain.SuspendLayout();
            this.groupPublicKey.SuspendLayout();
            this.groupBoxKeyPairs.SuspendLayout();
            this.groupBoxActions.SuspendLayout();
            this.menuStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanelMain
            // 
            this.tableLayoutPanelMain.ColumnCount = 7;
            this.tableLayoutPanelMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 20F));
            this.tableLayoutPanelMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 20F));
            this.tableLayoutPanelMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 12F));
            this.tableLayoutPanelMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 12F));
            this.tableLayoutPanelMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 12F));
            this.tableLayoutPanelMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 12F));
            this.tableLayoutPanelMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 12F));
            this.tableLayoutPanelMain.Controls.Add(this.LabelTokenSerial, 1, 3);
            this.tableLayoutPanelMain.Controls.Add(this.LabelTokenModel, 2, 3);
            this.tableLayoutPanelMain.Controls.Add(this.LabelTokenManufacturer, 3, 3);
            this.tableLayoutPanelMain.Controls.Add(this.LabelTokenSessions, 4, 3);
            this.tableLayoutPanelMain.Controls.Add(this.LabelHWVersion, 5, 3);
            this.tableLayoutPanelMain.Controls.Add(this.LabelFWVersion, 6, 3);
            this.tableLayoutPanelMain.Controls.Add(this.groupPublicKey, 1, 1);
            this.tableLayoutPanelMain.Controls.Add(this.groupBoxKeyPairs, 0, 1);
            this.tableLayoutPanelMain.Controls.Add(this.LabelTokenLabel, 0, 3);
            this.tableLayoutPanelMain.Controls.Add(this.groupBoxActions, 1, 2);
            this.tableLayoutPanelMain.Controls.Add(this.menuStrip, 0, 0);
            this.tableLayoutPanelMain.Controls.Add(this.labelVersion, 6, 0);
            this.tableLayoutPanelMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanelMain.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanelMain.Name = "tableLayoutPanelMain";
            this.tableLayoutPanelMain.RowCount = 4;
            this.tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 80F));
            this.tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanelMain.Size = new System.Drawing.Size(864, 463);
            this.tableLayoutPanelMain.TabIndex = 0;
            // 
            // LabelTokenSerial
            // 
            this.LabelTokenSerial.AutoSize = true;
            this.LabelTokenSerial.Dock = System.Windows.Forms.DockStyle.Fill;
            this.LabelTokenSerial.Location = new System.Drawing.Point(175, 450);
            this.LabelTokenSerial.Name = "LabelTokenSerial";
            this.LabelTokenSerial.Size = new System.Drawing.Size(166, 13);
            this.LabelTokenSerial.TabIndex = 2;
            this.LabelTokenSerial.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // LabelTokenModel
            // 
            this.LabelTokenModel.AutoSize = true;
            this.LabelTokenModel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.LabelTokenModel.Location = new System.Drawing.Point(347, 450);
            this.LabelTokenModel.Name = "LabelTokenModel";
            this.LabelTokenModel.Size = new System.Drawing.Size(97, 13);
            this.LabelTokenModel.TabIndex = 1;
            this.LabelTokenModel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // LabelTokenManufacturer
            // 
            this.LabelTokenManufacturer.AutoSize = true;
            this.LabelTokenManufacturer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.LabelTokenManufacturer.Location = new System.Drawing.Point(450, 450);
            this.LabelTokenManufacturer.Name = "LabelTokenManufacturer";
            this.LabelTokenManufacturer.Size = new System.Drawing.Size(97, 13);
            this.LabelTokenManufacturer.TabIndex = 0;
            this.LabelTokenManufacturer.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // LabelTokenSessions
            // 
            this.LabelTokenSessions.AutoSize = true;
            this.LabelTokenSessions.Dock = System.Windows.Forms.DockStyle.Fill;
            this.LabelTokenSessions.Location = new System.Drawing.Point(553, 450);
            this.LabelTokenSessions.Name = "LabelTokenSessions";
            this.LabelTokenSessions.Size = new System.Drawing.Size(97, 13);
            this.LabelTokenSessions.TabIndex = 3;
            this.LabelTokenSessions.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // LabelHWVersion
            // 
            this.LabelHWVersion.AutoSize = true;
            this.LabelHWVersion.Dock = System.Windows.Forms.DockStyle.Fill;
            this.LabelHWVersion.Location = new System.Drawing.Point(656, 450);
            this.LabelHWVersion.Name = "LabelHWVersion";
            this.LabelHWVersion.Size = new System.Drawing.Size(97, 13);
            this.LabelHWVersion.TabIndex = 12;
            this.LabelHWVersion.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // LabelFWVersion
            // 
            this.LabelFWVersion.AutoSize = true;
            this.LabelFWVersion.Dock = System.Windows.Forms.DockStyle.Fill;
            this.LabelFWVersion.Location = new System.Drawing.Point(759, 450);
            this.LabelFWVersion.Name = "LabelFWVersion";
            this.LabelFWVersion.Size = new System.Drawing.Size(102, 13);
            this.LabelFWVersion.TabIndex = 13;
            this.LabelFWVersion.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // groupPublicKey
            // 
            this.tableLayoutPanelMain.SetColumnSpan(this.groupPublicKey, 6);
            this.groupPublicKey.Controls.Add(this.labelSubject);
            this.groupPublicKey.Controls.Add(this.textBoxCertSubject);
            this.groupPublicKey.Controls.Add(this.labelModulus);
            this.groupPublicKey.Controls.Add(this.labelExponent);
            this.groupPublicKey.Controls.Add(this.textBoxExponent);
            this.groupPublicKey.Controls.Add(this.textBoxModulus);
            this.groupPublicKey.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupPublicKey.Location = new System.Drawing.Point(175, 27);
            this.groupPublicKey.Name = "groupPublicKey";
            this.groupPublicKey.Size = new System.Drawing.Size(686, 340);
            this.groupPublicKey.TabIndex = 8;
            this.groupPublicKey.TabStop = false;
            this.groupPublicKey.Text = "Public Key";
            // 
            // labelSubject
            // 
            this.labelSubject.AutoSize = true;
            this.labelSubject.Location = new System.Drawing.Point(16, 74);
            this.labelSubject.Name = "labelSubject";
            this.labelSubject.Size = new System.Drawing.Size(43, 13);
            this.labelSubject.TabIndex = 1;
            this.labelSubject.Text = "Subject";
            // 
            // textBoxCertSubject
            // 
            this.textBoxCertSubject.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxCertSubject.Location = new System.Drawing.Point(62, 71);
            this.textBoxCertSubject.Name = "textBoxCertSubject";
            this.textBoxCertSubject.ReadOnly = true;
            this.textBoxCertSubject.Size = new System.Drawing.Size(617, 20);
            this.textBoxCertSubject.TabIndex = 2;
            // 
            // labelModulus
            // 
            this.labelModulus.AutoSize = true;
            this.labelModulus.Location = new System.Drawing.Point(12, 22);
            this.labelModulus.Name = "labelModulus";
            this.labelModulus.Size = new System.Drawing.Size(47, 13);
            this.labelModulus.TabIndex = 0;
            this.labelModulus.Text = "Modulus";
            // 
            // labelExponent
            // 
            this.labelExponent.AutoSize = true;
            this.labelExponent.Location = new System.Drawing.Point(7, 48);
            this.labelExponent.Name = "labelExponent";
            this.labelExponent.Size = new System.Drawing.Size(52, 13);
            this.labelExponent.TabIndex = 1;
            this.labelExponent.Text = "Exponent";
            // 
            // textBoxExponent
            // 
            this.textBoxExponent.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxExponent.Location = new System.Drawing.Point(62, 45);
            this.textBoxExponent.Name = "textBoxExponent";
            this.textBoxExponent.ReadOnly = true;
            this.textBoxExponent.Size = new System.Drawing.Size(617, 20);
            this.textBoxExponent.TabIndex = 3;
            // 
            // textBoxModulus
            // 
            this.textBoxModulus.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxModulus.Location = new System.Drawing.Point(62, 19);
            this.textBoxModulus.Name = "textBoxModulus";
            this.textBoxModulus.ReadOnly = true;
            this.textBoxModulus.Size = new System.Drawing.Size(617, 20);
            this.textBoxModulus.TabIndex = 2;
            // 
            // groupBoxKeyPairs
            // 
            this.groupBoxKeyPairs.Controls.Add(this.listBoxKeys);
            this.groupBoxKeyPairs.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBoxKeyPairs.Location = new System.Drawing.Point(3, 27);
            this.groupBoxKeyPairs.Name = "groupBoxKeyPairs";
            this.tableLayoutPanelMain.SetRowSpan(this.groupBoxKeyPairs, 2);
            this.groupBoxKeyPairs.Size = new System.Drawing.Size(166, 420);
            this.groupBoxKeyPairs.TabIndex = 2;
            this.groupBoxKeyPairs.TabStop = false;
            this.groupBoxKeyPairs.Text = "Key pairs";
            // 
            // listBoxKeys
            // 
            this.listBoxKeys.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listBoxKeys.FormattingEnabled = true;
            this.listBoxKeys.Location = new System.Drawing.Point(3, 16);
            this.listBoxKeys.Name = "listBoxKeys";
            this.listBoxKeys.Size = new System.Drawing.Size(160, 401);
            this.listBoxKeys.TabIndex = 4;
            this.listBoxKeys.SelectedIndexChanged += new System.EventHandler(this.ListBoxKey_Selected);
            // 
            // LabelTokenLabel
            // 
            this.LabelTokenLabel.AutoSize = true;
            this.LabelTokenLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.LabelTokenLabel.Location = new System.Drawing.Point(3, 450);
            this.LabelTokenLabel.Name = "LabelTokenLabel";
            this.LabelTokenLabel.Size = new System.Drawing.Size(166, 13);
            this.LabelTokenLabel.TabIndex = 5;
            this.LabelTokenLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // groupBoxActions
            // 
            this.tableLayoutPanelMain.SetColumnSpan(this.groupBoxActions, 6);
            this.groupBoxActions.Controls.Add(this.buttonInfo);
            this.groupBoxActions.Controls.Add(this.buttonImportCert);
            this.groupBoxActions.Controls.Add(this.buttonDeleteKey);
            this.groupBoxActions.Controls.Add(this.buttonChangePIN);
            this.groupBoxActions.Controls.Add(this.buttonGenerateCSR);
            this.groupBoxActions.Controls.Add(this.ButtonInitToken);
            this.groupBoxActions.Controls.Add(this.buttonLogin);
            this.groupBoxActions.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBoxActions.Location = new System.Drawing.Point(175, 373);
            this.groupBoxActions.Name = "groupBoxActions";
            this.groupBoxActions.Size = new System.Drawing.Size(686, 74);
            this.groupBoxActions.TabIndex = 10;
            this.groupBoxActions.TabStop = false;
            // 
            // buttonImportCert
            // 
            this.buttonImportCert.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonImportCert.Enabled = false;
            this.buttonImportCert.Location = new System.Drawing.Point(471, 44);
            this.buttonImportCert.Name = "buttonImportCert";
            this.buttonImportCert.Size = new System.Drawing.Size(100, 23);
            this.buttonImportCert.TabIndex = 0;
            this.buttonImportCert.Text = "Import Certificate";
            this.buttonImportCert.UseVisualStyleBackColor = true;
            this.buttonImportCert.Click += new System.EventHandler(this.buttonImportCert_Click);
            // 
            // buttonDeleteKey
            // 
            this.buttonDeleteKey.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonDeleteKey.Enabled = false;
            this.buttonDeleteKey.Location = new System.Drawing.Point(577, 44);
            this.buttonDeleteKey.Name = "buttonDeleteKey";
            this.buttonDeleteKey.Size = new System.Drawing.Size(100, 23);
            this.buttonDeleteKey.TabIndex = 7;
            this.buttonDeleteKey.Text = "Delete key";
            this.buttonDeleteKey.UseVisualStyleBackColor = true;
            this.buttonDeleteKey.Click += new System.EventHandler(this.buttonDeleteKey_Click);
            // 
            // buttonChangePIN
            // 
            this.buttonChangePIN.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonChangePIN.Enabled = false;
            this.buttonChangePIN.Location = new System.Drawing.Point(577, 16);
            this.buttonChangePIN.Name = "buttonChangePIN";
            this.buttonChangePIN.Size = new System.Drawing.Size(100, 23);
            this.buttonChangePIN.TabIndex = 6;
            this.buttonChangePIN.Text = "Change PIN";
            this.buttonChangePIN.UseVisualStyleBackColor = true;
            this.buttonChangePIN.Click += new System.EventHandler(this.buttonChangePIN_Click);
            // 
            // buttonGenerateCSR
            // 
            this.buttonGenerateCSR.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonGenerateCSR.Enabled = false;
            this.buttonGenerateCSR.Location = new System.Drawing.Point(365, 44);
            this.buttonGenerateCSR.Name = "buttonGenerateCSR";
            this.buttonGenerateCSR.Size = new System.Drawing.Size(100, 23);
            this.buttonGenerateCSR.TabIndex = 5;
            this.buttonGenerateCSR.Text = "Generate CSR";
            this.buttonGenerateCSR.UseVisualStyleBackColor = true;
            this.buttonGenerateCSR.Click += new System.EventHandler(this.buttonGenerateCSR_Click);
            // 
            // ButtonInitToken
            // 
            this.ButtonInitToken.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.ButtonInitToken.Location = new System.Drawing.Point(365, 16);
            this.ButtonInitToken.Name = "ButtonInitToken";
            this.ButtonInitToken.Size = new System.Drawing.Size(100, 23);
            this.ButtonInitToken.TabIndex = 4;
            this.ButtonInitToken.Text = "Initialize token";
            this.ButtonInitToken.UseVisualStyleBackColor = true;
            this.ButtonInitToken.Click += new System.EventHandler(this.ButtonInitToken_Click);
            // 
            // buttonLogin
            // 
            this.buttonLogin.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonLogin.Location = new System.Drawing.Point(471, 16);
            this.buttonLogin.Name = "buttonLogin";
            this.buttonLogin.Size = new System.Drawing.Size(100, 23);
            this.buttonLogin.TabIndex = 3;
            this.buttonLogin.Text = "Login";
            this.buttonLogin.UseVisualStyleBackColor = true;
            this.buttonLogin.Click += new System.EventHandler(this.buttonLogin_Click);
            // 
            // menuStrip
            // 
            this.menuStrip.ImageScalingSize = new System.Drawing.Size(24, 24);
            this.menuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItemTokenType,
            this.tokenToolStripMenuItem});
            this.menuStrip.Location = new System.Drawing.Point(0, 0);
            this.menuStrip.Name = "menuStrip";
            this.menuStrip.Size = new System.Drawing.Size(172, 24);
            this.menuStrip.TabIndex = 1;
            this.menuStrip.Text = "menuStrip1";
            // 
            // toolStripMenuItemTokenType
            // 
            this.toolStripMenuItemTokenType.Name = "toolStripMenuItemTokenType";
            this.toolStripMenuItemTokenType.Size = new System.Drawing.Size(89, 20);
            this.toolStripMenuItemTokenType.Text = "Token Library";
            // 
            // tokenToolStripMenuItem
            // 
            this.tokenToolStripMenuItem.Name = "tokenToolStripMenuItem";
            this.tokenToolStripMenuItem.Size = new System.Drawing.Size(50, 20);
            this.tokenToolStripMenuItem.Text = "Token";
            // 
            // labelVersion
            // 
            this.labelVersion.AutoSize = true;
            this.labelVersion.Dock = System.Windows.Forms.DockStyle.Right;
            this.labelVersion.Location = new System.Drawing.Point(819, 0);
            this.labelVersion.Name = "labelVersion";
            this.labelVersion.Size = new System.Drawing.Size(42, 24);
            this.labelVersion.TabIndex = 11;
            this.labelVersion.Text = "Version";
            this.labelVersion.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // buttonInfo
            // 
            this.buttonInfo.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonInfo.Location = new System.Drawing.Point(259, 44);
            this.buttonInfo.Name = "buttonInfo";
            this.buttonInfo.Size = new System.Drawing.Size(100, 23);
            this.buttonInfo.TabIndex = 8;
            this.buttonInfo.Text = "Token Info";
            this.buttonInfo.UseVisualStyleBackColor = true;
            this.buttonInfo.Click += new System.EventHandler(this.buttonInfo_Click);
            // 
            // Main
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(864, 463);
            this.Controls.Add(this.tableLayoutPanelMain);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "Main";
            this.Text = "PELBEZA Token";
            this.tableLayoutPanelMain.ResumeLayout(false);
            this.tableLayoutPanelMain.PerformLayout();
            this.groupPublicKey.ResumeLayout(false);
            this.groupPublicKey.PerformLayout();
            this.groupBoxKeyPairs.ResumeLayout(false);
            this.groupBoxActions.ResumeLayout(false);
            this.menuStrip.ResumeLayout(false);
            this.menuStrip.PerformLayout();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.TableLayoutPanel tableLayoutPanelMain;
        private System.Windows.Forms.MenuStrip menuStrip;
        private System.Windows.Forms.ToolStripMenuItem tokenToolStripMenuItem;
        private System.Windows.Forms.GroupBox groupBoxKeyPairs;
        private System.Windows.Forms.ListBox listBoxKeys;
        private System.Windows.Forms.Label LabelTokenLabel;
        private System.Windows.Forms.Label LabelTokenManufacturer;
        private System.Windows.Forms.Label LabelTokenModel;
        private System.Windows.Forms.Label LabelTokenSerial;
        private System.Windows.Forms.Label LabelTokenSessions;
        private System.Windows.Forms.Label LabelHWVersion;
        private System.Windows.Forms.Label LabelFWVersion;
        private System.Windows.Forms.GroupBox groupPublicKey;
        private System.Windows.Forms.Label labelModulus;
        private System.Windows.Forms.Label labelExponent;
        private System.Windows.Forms.TextBox textBoxModulus;
        private System.Windows.Forms.TextBox textBoxExponent;
        private System.Windows.Forms.Button buttonImportCert;
        private System.Windows.Forms.TextBox textBoxCertSubject;
        private System.Windows.Forms.Label labelSubject;
        private System.Windows.Forms.GroupBox groupBoxActions;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemTokenType;
        private System.Windows.Forms.Label labelVersion;
        private System.Windows.Forms.Button buttonLogin;
        private System.Windows.Forms.Button ButtonInitToken;
        private System.Windows.Forms.Button buttonGenerateCSR;
        private System.Windows.Forms.Button buttonChangePIN;
        private System.Windows.Forms.Button buttonDeleteKey;
        private System.Windows.Forms.Button buttonInfo;
    }
}
