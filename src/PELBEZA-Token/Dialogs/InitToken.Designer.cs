namespace SK_Token.Dialogs
{
    partial class InitToken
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
            this.labelTokenLabel = new System.Windows.Forms.Label();
            this.textBoxTokenLabel = new System.Windows.Forms.TextBox();
            this.labelPUK = new System.Windows.Forms.Label();
            this.textBoxPUK = new System.Windows.Forms.TextBox();
            this.labelPIN = new System.Windows.Forms.Label();
            this.textBoxPIN = new System.Windows.Forms.TextBox();
            this.labelConfirmPIN = new System.Windows.Forms.Label();
            this.textBoxConfirmPIN = new System.Windows.Forms.TextBox();
            this.buttonOK = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // labelTokenLabel
            // 
            this.labelTokenLabel.AutoSize = true;
            this.labelTokenLabel.Location = new System.Drawing.Point(12, 15);
            this.labelTokenLabel.Name = "labelTokenLabel";
            this.labelTokenLabel.Size = new System.Drawing.Size(66, 13);
            this.labelTokenLabel.TabIndex = 0;
            this.labelTokenLabel.Text = "Token label";
            // 
            // textBoxTokenLabel
            // 
            this.textBoxTokenLabel.Location = new System.Drawing.Point(102, 12);
            this.textBoxTokenLabel.Name = "textBoxTokenLabel";
            this.textBoxTokenLabel.Size = new System.Drawing.Size(220, 20);
            this.textBoxTokenLabel.TabIndex = 1;
            // 
            // labelPUK
            // 
            this.labelPUK.AutoSize = true;
            this.labelPUK.Location = new System.Drawing.Point(12, 41);
            this.labelPUK.Name = "labelPUK";
            this.labelPUK.Size = new System.Drawing.Size(72, 13);
            this.labelPUK.TabIndex = 2;
            this.labelPUK.Text = "SO PIN (PUK)";
            // 
            // textBoxPUK
            // 
            this.textBoxPUK.Location = new System.Drawing.Point(102, 38);
            this.textBoxPUK.Name = "textBoxPUK";
            this.textBoxPUK.Size = new System.Drawing.Size(220, 20);
            this.textBoxPUK.TabIndex = 3;
            this.textBoxPUK.UseSystemPasswordChar = true;
            // 
            // labelPIN
            // 
            this.labelPIN.AutoSize = true;
            this.labelPIN.Location = new System.Drawing.Point(12, 67);
            this.labelPIN.Name = "labelPIN";
            this.labelPIN.Size = new System.Drawing.Size(48, 13);
            this.labelPIN.TabIndex = 4;
            this.labelPIN.Text = "User PIN";
            // 
            // textBoxPIN
            // 
            this.textBoxPIN.Location = new System.Drawing.Point(102, 64);
            this.textBoxPIN.Name = "textBoxPIN";
            this.textBoxPIN.Size = new System.Drawing.Size(220, 20);
            this.textBoxPIN.TabIndex = 5;
            this.textBoxPIN.UseSystemPasswordChar = true;
            // 
            // labelConfirmPIN
            // 
            this.labelConfirmPIN.AutoSize = true;
            this.labelConfirmPIN.Location = new System.Drawing.Point(12, 93);
            this.labelConfirmPIN.Name = "labelConfirmPIN";
            this.labelConfirmPIN.Size = new System.Drawing.Size(66, 13);
            this.labelConfirmPIN.TabIndex = 6;
            this.labelConfirmPIN.Text = "Confirm PIN";
            // 
            // textBoxConfirmPIN
            // 
            this.textBoxConfirmPIN.Location = new System.Drawing.Point(102, 90);
            this.textBoxConfirmPIN.Name = "textBoxConfirmPIN";
            this.textBoxConfirmPIN.Size = new System.Drawing.Size(220, 20);
            this.textBoxConfirmPIN.TabIndex = 7;
            this.textBoxConfirmPIN.UseSystemPasswordChar = true;
            // 
            // buttonOK
            // 
            this.buttonOK.Location = new System.Drawing.Point(166, 122);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(75, 23);
            this.buttonOK.TabIndex = 8;
            this.buttonOK.Text = "OK";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(247, 122);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.TabIndex = 9;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            // 
            // InitToken
            // 
            this.AcceptButton = this.buttonOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(334, 157);
            this.Controls.Add(this.labelTokenLabel);
            this.Controls.Add(this.textBoxTokenLabel);
            this.Controls.Add(this.labelPUK);
            this.Controls.Add(this.textBoxPUK);
            this.Controls.Add(this.labelPIN);
            this.Controls.Add(this.textBoxPIN);
            this.Controls.Add(this.labelConfirmPIN);
            this.Controls.Add(this.textBoxConfirmPIN);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.buttonCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "InitToken";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Initialize token";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label labelTokenLabel;
        private System.Windows.Forms.TextBox textBoxTokenLabel;
        private System.Windows.Forms.Label labelPUK;
        private System.Windows.Forms.TextBox textBoxPUK;
        private System.Windows.Forms.Label labelPIN;
        private System.Windows.Forms.TextBox textBoxPIN;
        private System.Windows.Forms.Label labelConfirmPIN;
        private System.Windows.Forms.TextBox textBoxConfirmPIN;
        private System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.Button buttonCancel;
    }
}
