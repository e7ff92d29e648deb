/*
 * Logs in to the token with the PIN entered. On success the dialog closes with OK; on failure the
 * error is shown and the dialog stays open for another try.
 */
using System;
using System.Windows.Forms;
using SK_Token.Models;

namespace SK_Token.Dialogs
{
    public partial class Login : Form
    {
        readonly Slot _slot;

        public Login(Slot slot)
        {
            InitializeComponent();
            _slot = slot;
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            try
            {
                _slot.Login(textBoxPIN.Text);
                DialogResult = DialogResult.OK;
            }
            catch (Exception exc)
            {
                MessageBox.Show(this, exc.Message, "Problem", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
    }
}
