namespace SK_Token.Dialogs
{
    partial class ChangePin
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
            this.labelPIN = new System.Windows.Forms.Label();
            this.textBoxPIN = new System.Windows.Forms.TextBox();
            this.labelNewPIN = new System.Windows.Forms.Label();
            this.textBoxNewPIN = new System.Windows.Forms.TextBox();
            this.labelConfirmPIN = new System.Windows.Forms.Label();
            this.textBoxConfirmPIN = new System.Windows.Forms.TextBox();
            this.buttonOK = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // labelPIN
            // 
            this.labelPIN.AutoSize = true;
            this.labelPIN.Location = new System.Drawing.Point(12, 15);
            this.labelPIN.Name = "labelPIN";
            this.labelPIN.Size = new System.Drawing.Size(66, 13);
            this.labelPIN.TabIndex = 0;
            this.labelPIN.Text = "Current PIN";
            // 
            // textBoxPIN
            // 
            this.textBoxPIN.Location = new System.Drawing.Point(102, 12);
            this.textBoxPIN.Name = "textBoxPIN";
            this.textBoxPIN.Size = new System.Drawing.Size(220, 20);
            this.textBoxPIN.TabIndex = 1;
            this.textBoxPIN.UseSystemPasswordChar = true;
            // 
            // labelNewPIN
            // 
            this.labelNewPIN.AutoSize = true;
            this.labelNewPIN.Location = new System.Drawing.Point(12, 41);
            this.labelNewPIN.Name = "labelNewPIN";
            this.labelNewPIN.Size = new System.Drawing.Size(42, 13);
            this.labelNewPIN.TabIndex = 2;
            this.labelNewPIN.Text = "New PIN";
            // 
            // textBoxNewPIN
            // 
            this.textBoxNewPIN.Location = new System.Drawing.Point(102, 38);
            this.textBoxNewPIN.Name = "textBoxNewPIN";
            this.textBoxNewPIN.Size = new System.Drawing.Size(220, 20);
            this.textBoxNewPIN.TabIndex = 3;
            this.textBoxNewPIN.UseSystemPasswordChar = true;
            // 
            // labelConfirmPIN
            // 
            this.labelConfirmPIN.AutoSize = true;
            this.labelConfirmPIN.Location = new System.Drawing.Point(12, 67);
            this.labelConfirmPIN.Name = "labelConfirmPIN";
            this.labelConfirmPIN.Size = new System.Drawing.Size(66, 13);
            this.labelConfirmPIN.TabIndex = 4;
            this.labelConfirmPIN.Text = "Confirm PIN";
            // 
            // textBoxConfirmPIN
            // 
            this.textBoxConfirmPIN.Location = new System.Drawing.Point(102, 64);
            this.textBoxConfirmPIN.Name = "textBoxConfirmPIN";
            this.textBoxConfirmPIN.Size = new System.Drawing.Size(220, 20);
            this.textBoxConfirmPIN.TabIndex = 5;
            this.textBoxConfirmPIN.UseSystemPasswordChar = true;
            // 
            // buttonOK
            // 
            this.buttonOK.Location = new System.Drawing.Point(166, 96);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(75, 23);
            this.buttonOK.TabIndex = 6;
            this.buttonOK.Text = "OK";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(247, 96);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.TabIndex = 7;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            // 
            // ChangePin
            // 
            this.AcceptButton = this.buttonOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(334, 131);
            this.Controls.Add(this.labelPIN);
            this.Controls.Add(this.textBoxPIN);
            this.Controls.Add(this.labelNewPIN);
            this.Controls.Add(this.textBoxNewPIN);
            this.Controls.Add(this.labelConfirmPIN);
            this.Controls.Add(this.textBoxConfirmPIN);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.buttonCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ChangePin";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Change PIN";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label labelPIN;
        private System.Windows.Forms.TextBox textBoxPIN;
        private System.Windows.Forms.Label labelNewPIN;
        private System.Windows.Forms.TextBox textBoxNewPIN;
        private System.Windows.Forms.Label labelConfirmPIN;
        private System.Windows.Forms.TextBox textBoxConfirmPIN;
        private System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.Button buttonCancel;
    }
}
