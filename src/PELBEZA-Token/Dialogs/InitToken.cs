/*
 * Reinitialises the token with a PUK and a new label, then sets the user PIN and logs in. InitPin
 * opens a session on the main slot, and on the secondary slot if present. Each session logs in as
 * security officer with the PUK and sets the same user PIN. If InitToken fails, the method returns
 * before any PIN is set.
 */
using System;
using System.Windows.Forms;
using Net.Pkcs11Interop.Common;
using Net.Pkcs11Interop.HighLevelAPI;
using SK_Token.Models;

namespace SK_Token.Dialogs
{
    public partial class InitToken : Form
    {
        readonly Slot _slot;

        public InitToken(Slot slot)
        {
            InitializeComponent();
            _slot = slot;
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            // Checked before InitToken so a mismatched PIN never triggers the wipe.
            if (textBoxPIN.Text != textBoxConfirmPIN.Text)
            {
                MessageBox.Show(this, "The PIN and its confirmation differ", "Problem", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }

            string puk = textBoxPUK.Text;
            try
            {
                _slot.MainPkcs11Slot.InitToken(puk, textBoxTokenLabel.Text);
            }
            catch (Exception exc)
            {
                MessageBox.Show(this, exc.Message, "Problem", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            //  the token is wiped under the new PUK from here on.
            try
            {
                InitPin(_slot.MainPkcs11Slot, puk, textBoxPIN.Text);
                if (_slot.SecondaryPkcs11Slot != null)
                    InitPin(_slot.SecondaryPkcs11Slot, puk, textBoxPIN.Text);

                // Logging in with the new PIN leaves the slot ready for use once the dialog
                // closes.
                _slot.Login(textBoxPIN.Text);
                DialogResult = DialogResult.OK;
            }
            catch (Exception exc)
            {
                Program.WriteException(exc, puk);
                MessageBox.Show(this, exc.Message, "Problem", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// PKCS#11 allows InitPIN only in a read-write session logged in as security officer. The
        /// using block disposes the session after logout.
        /// </summary>
        static void InitPin(ISlot slot, string puk, string pin)
        {
            using (var session = slot.OpenSession(SessionType.ReadWrite))
            {
                session.Login(CKU.CKU_SO, puk);
                session.InitPin(pin);
                session.Logout();
            }
        }
    }
}
