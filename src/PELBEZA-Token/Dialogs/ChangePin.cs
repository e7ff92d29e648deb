/*
 * Changes the user PIN after checking that the new PIN and its confirmation match. It logs in with
 * the current PIN and then changes it on the main session and, if one exists, the secondary
 * session.
 */
using System;
using System.Windows.Forms;
using SK_Token.Models;

namespace SK_Token.Dialogs
{
    public partial class ChangePin : Form
    {
        readonly Slot _slot;

        public ChangePin(Slot slot)
        {
            InitializeComponent();
            _slot = slot;
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            // The mismatch check comes before any token call, so a typo never reaches the token.
            if (textBoxNewPIN.Text != textBoxConfirmPIN.Text)
            {
                MessageBox.Show(this, "The new PIN and its confirmation differ", "Problem", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }

            try
            {
                // Logging in first checks the current PIN before SetPin uses it.
                _slot.Login(textBoxPIN.Text);
                _slot.Session.SetPin(textBoxPIN.Text, textBoxNewPIN.Text);
                _slot.SecondarySession?.SetPin(textBoxPIN.Text, textBoxNewPIN.Text);
                DialogResult = DialogResult.OK;
            }
            catch (Exception exc)
            {
                // On any failure the slot is closed and the dialog stays open.
                _slot.Close();
                MessageBox.Show(this, exc.Message, "Problem", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
    }
}
