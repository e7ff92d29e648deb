/*
 * Main window for managing keys on PKCS#11 tokens. The constructor adds one menu entry per token
 * library and clicks the FIPS one; TokenTypeMenuItem_Click rebuilds the token menu and clicks its
 * first token, and TokenMenuItem_Click binds that slot's public keys to the list box. The fields
 * _tokens and _selectedSlot carry this choice to every later handler. Login, token initialization
 * and PIN change open dialogs and on success call SessionStarted, which locks both menus and
 * enables the key actions until logout. Token Info bypasses PKCS#11 and sends raw commands to each
 * card present through SmartCard.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Collections.Generic;
using Org.BouncyCastle.X509;
using Org.BouncyCastle.Pkcs;
using Org.BouncyCastle.Asn1.Pkcs;
using Org.BouncyCastle.Asn1.X509;
using Org.BouncyCastle.Crypto.Signers;
using Org.BouncyCastle.Security;
using Org.BouncyCastle.Crypto.Parameters;
using Net.Pkcs11Interop.Common;
using Net.Pkcs11Interop.HighLevelAPI;
using SK_Token.Models;
using SK_Token.Dialogs;

namespace SK_Token
{
    public partial class Main : Form
    {
        /// <summary>
        /// Slot list for the library chosen in the Token Library menu; replaced on every library
        /// switch.
        /// </summary>
        Tokens _tokens;
        /// <summary>
        /// Slot picked in the Token menu, or null when the chosen library reports no tokens; most
        /// handlers dereference it without a null check.
        /// </summary>
        Slot _selectedSlot;

        /// <summary>
        /// Builds the library menu, then selects a default library, which in turn fills the token
        /// menu and selects a token before the form is shown.
        /// </summary>
        public Main()
        {
            InitializeComponent();
            labelVersion.Text = Application.ProductVersion;

            ToolStripMenuItem item;

            // The Tag holds an instance of the library type; TokenTypeMenuItem_Click casts it back
            // to Tokens.Type to build the slot list.
            item = new ToolStripMenuItem()
            {
                Text = Tokens.IDPrimeMD.Name,
                Tag = new Tokens.IDPrimeMD() /* type */,
                CheckOnClick = true
            };
            item.Click += new EventHandler(TokenTypeMenuItem_Click);
            toolStripMenuItemTokenType.DropDownItems.Add(item);

            item = new ToolStripMenuItem()
            {
                Text = Tokens.FIPS.Name,
                Tag = new Tokens.FIPS() /* type */,
                CheckOnClick = true
            };
            item.Click += new EventHandler(TokenTypeMenuItem_Click);
            toolStripMenuItemTokenType.DropDownItems.Add(item);

            item = new ToolStripMenuItem()
            {
                Text = Tokens.eToken.Name,
                Tag = new Tokens.eToken() /* type */,
                CheckOnClick = true
            };
            item.Click += new EventHandler(TokenTypeMenuItem_Click);
            toolStripMenuItemTokenType.DropDownItems.Add(item);

            // Index 1 is the second entry added above, the FIPS library, so it is the default at
            // startup.
            toolStripMenuItemTokenType.DropDownItems[1].PerformClick();
        }

        /// <summary>
        /// Refreshes the status labels at the bottom row; it reads GetTokenInfo again on each call,
        /// so the session count shown follows logins and logouts.
        /// </summary>
        void InitTokenInfo()
        {
            // With no slot every label is blanked, which happens when the chosen library finds no
            // tokens.
            if (_selectedSlot == null)
            {
                LabelTokenManufacturer.Text = null;
                LabelTokenModel.Text = null;
                LabelTokenSerial.Text = null;
                LabelTokenSessions.Text = null;
                LabelTokenLabel.Text = null;
                LabelHWVersion.Text = null;
                LabelFWVersion.Text = null;
            }
            else
            {
                buttonLogin.Enabled = true;
                ITokenInfo info = _selectedSlot.Pkcs11Slot.GetTokenInfo();
                LabelTokenManufacturer.Text = info.ManufacturerId;
                LabelTokenModel.Text = info.Model;
                LabelTokenSerial.Text = info.SerialNumber;
                LabelTokenSessions.Text = "Sessions " + info.SessionCount;
                LabelTokenLabel.Text = info.Label;
                LabelHWVersion.Text = "HW Version " + info.HardwareVersion;
                LabelFWVersion.Text = "FW Version " + info.FirmwareVersion;
            }
        }

        /// <summary>
        /// Switches the form into its logged-in state; the library and token menus are disabled so
        /// _selectedSlot cannot change while its session is open.
        /// </summary>
        void SessionStarted()
        {
            buttonLogin.BackColor = System.Drawing.Color.Red;
            buttonLogin.Text = "Logout";
            tokenToolStripMenuItem.Enabled = false;
            toolStripMenuItemTokenType.Enabled = false;
            buttonChangePIN.Enabled = false;
            buttonGenerateCSR.Enabled = true;
            buttonImportCert.Enabled = true;
            buttonDeleteKey.Enabled = true;
            //  object handles listed before the session may be stale now.
            listBoxKeys.DataSource = _selectedSlot.PublicKeys;
            // Called last so the session count label already includes the new session.
            InitTokenInfo();
        }

        /// <summary>
        /// Handles a library choice: exactly one library entry ends up checked, the old slot is
        /// dropped, and the token menu is rebuilt from the new library's slots.
        /// </summary>
        void TokenTypeMenuItem_Click(object sender, EventArgs e)
        {
            ToolStripMenuItem activeToolStripMenuItem = sender as ToolStripMenuItem;
            foreach (ToolStripMenuItem item in toolStripMenuItemTokenType.DropDownItems)
            {
                // CheckOnClick has already toggled the clicked item; this loop forces it on and
                // every other entry off, so a second click on the same entry cannot uncheck it.
                item.Checked = item == activeToolStripMenuItem;
            }

            _tokens = new Tokens((Tokens.Type)activeToolStripMenuItem.Tag);
            _selectedSlot = null;
                   
            buttonLogin.Enabled = false;
            buttonChangePIN.Enabled = false;
            listBoxKeys.DataSource = null;
            tokenToolStripMenuItem.DropDownItems.Clear();
            foreach (Slot s in _tokens.Slots)
            {
                ToolStripMenuItem item = new ToolStripMenuItem()
                {
                    Text = s.Label,
                    Tag = s,
                    CheckOnClick = true
                };
                item.Click += new EventHandler(TokenMenuItem_Click);
                tokenToolStripMenuItem.DropDownItems.Add(item);
            }
            // Initialize token needs a slot, so it is enabled only when at least one token was
            // listed.
            ButtonInitToken.Enabled = tokenToolStripMenuItem.DropDownItems.Count != 0;
            
            // With no tokens a placeholder entry is shown and the labels are cleared; otherwise
            // clicking the first entry runs TokenMenuItem_Click, which sets _selectedSlot and
            // binds the key list.
            if (tokenToolStripMenuItem.DropDownItems.Count == 0)
            {
                tokenToolStripMenuItem.DropDownItems.Add("No tokens present...");
                InitTokenInfo();
            }
            else
            {
                // select the first one
                tokenToolStripMenuItem.DropDownItems[0].PerformClick();
            }
        }

        /// <summary>
        /// Selects a slot, binds its public keys to the list by Label for display and Id as value,
        /// and enables login and PIN change.
        /// </summary>
        void TokenMenuItem_Click(object sender, EventArgs e)
        {
            ToolStripMenuItem activeToolStripMenuItem = sender as ToolStripMenuItem;
            foreach (ToolStripMenuItem item in tokenToolStripMenuItem.DropDownItems)
            {
                item.Checked = item == activeToolStripMenuItem;
            }

            _selectedSlot = (Slot)activeToolStripMenuItem.Tag;
            listBoxKeys.DisplayMember = "Label";
            listBoxKeys.ValueMember = "Id";
            listBoxKeys.DataSource = _selectedSlot.PublicKeys;
            buttonLogin.Enabled = true;
            buttonChangePIN.Enabled = true;
            InitTokenInfo();
        }

        /// <summary>
        /// Fills the public key panel from the selected key; other handlers call it with null
        /// arguments just to refresh the panel, which works because only SelectedItem is read.
        /// </summary>
        private void ListBoxKey_Selected(object sender, EventArgs e)
        {
            if (listBoxKeys.SelectedItem != null)
            {
                Slot.Object key = listBoxKeys.SelectedItem as Slot.Object;
                // Attribute 2 holds the modulus bytes, the same value buttonImportCert_Click
                // compares with a certificate's modulus; attribute 3 is shown as the exponent.
                textBoxModulus.Text = Utils.ToHexString(key.Attributes[2].GetValueAsByteArray());
                textBoxExponent.Text = Utils.ToHexString(key.Attributes[3].GetValueAsByteArray());
                textBoxCertSubject.Text = _selectedSlot.FetchCertificateSubject(key);
                // Import and delete change token objects, so they are offered only while the slot
                // has an open session.
                buttonImportCert.Enabled = _selectedSlot.Session != null;
                buttonDeleteKey.Enabled = _selectedSlot.Session != null;
            }
            else
            {
                textBoxModulus.Text = null;
                textBoxExponent.Text = null;
                textBoxCertSubject.Text = null;
                buttonImportCert.Enabled = false;
                buttonDeleteKey.Enabled = false;
            }
        }

        /// <summary>
        /// The slot's current session is closed before the dialog receives the slot; on OK the form
        /// enters its logged-in state and the key panel is refreshed.
        /// </summary>
        private void ButtonInitToken_Click(object sender, EventArgs e)
        {
            if (_selectedSlot != null)
            {
                _selectedSlot.Close();
            }
            using (InitToken form = new InitToken(_selectedSlot))
            {
                if (form.ShowDialog(this) == DialogResult.OK)
                {
                    SessionStarted();
                    ListBoxKey_Selected(null, null);
                }
            }
        }

        /// <summary>
        /// The CSR dialog receives the current number of listed keys; on OK the list is rebound so
        /// a newly created key shows up.
        /// </summary>
        private void buttonGenerateCSR_Click(object sender, EventArgs e)
        {
            using (CSR form = new CSR(_selectedSlot, (ulong)listBoxKeys.Items.Count))
            {
                if (form.ShowDialog() == DialogResult.OK)
                {
                    listBoxKeys.DataSource = _selectedSlot.PublicKeys;
                }
            }
        }

        /// <summary>
        /// Imports an X.509 certificate file for an existing key pair, matched by RSA modulus; any
        /// failure, from an unreadable file to a token error, ends in the catch's message box.
        /// </summary>
        private void buttonImportCert_Click(object sender, EventArgs e)
        {
            try
            {
                // open file dialog...
                string path;
                using (OpenFileDialog openFileDialog = new OpenFileDialog())
                {
                    openFileDialog.Filter = "All files (*.*)|*.*|X.509 certificate (*.cer;*.crt;*.pem;*.der)|*.cer;*.crt;*.pem;*.der";
                    // FilterIndex is 1-based, so 2 preselects the X.509 certificate filter rather
                    // than All files.
                    openFileDialog.FilterIndex = 2; //Optional

                    if (openFileDialog.ShowDialog(this) != DialogResult.OK)
                        return;

                    path = openFileDialog.FileName;
                }

                // read the certificate
                X509CertificateParser cryptCertificateParser = new X509CertificateParser();
                var x509Cert = cryptCertificateParser.ReadCertificate(File.ReadAllBytes(path));
                // The as cast yields null for a non-RSA certificate; the Modulus access below then
                // throws and lands in the catch.
                RsaKeyParameters publicKey = x509Cert.GetPublicKey() as RsaKeyParameters;

                // find the correct public key to set
                foreach (var o in _selectedSlot.PublicKeys)
                {
                    // ToByteArrayUnsigned drops the sign byte BigInteger would add, so a 2048-bit
                    // modulus gives 256 bytes and can equal the token's stored bytes exactly.
                    if (o.Attributes[2].GetValueAsByteArray().SequenceEqual(publicKey.Modulus.ToByteArrayUnsigned()))
                    {
                        // A subject already found for this key means a certificate exists, so a
                        // second one is not created.
                        if (_selectedSlot.FetchCertificateSubject(o) != null)
                        {
                            MessageBox.Show(this, "Certificate already imported", "Problem", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                            return;
                        }
                        var attributes = _selectedSlot.Pkcs11Slot.Factories.ObjectAttributeFactory;
                        // The new certificate object copies the key's ID and label, is stored on
                        // the token rather than in the session, and is not private, so it can be
                        // read without login.
                        _selectedSlot.Session.CreateObject(new List<IObjectAttribute> 
                        {
                            attributes.Create(CKA.CKA_CLASS, CKO.CKO_CERTIFICATE),
                            attributes.Create(CKA.CKA_PRIVATE, false),
                            attributes.Create(CKA.CKA_TOKEN, true),
                            o.Attributes[0], /* ID */
                            o.Attributes[1], /* Label */
                            attributes.Create(CKA.CKA_CERTIFICATE_TYPE, CKC.CKC_X_509),
                            attributes.Create(CKA.CKA_VALUE, x509Cert.GetEncoded()),
                            attributes.Create(CKA.CKA_SUBJECT, x509Cert.SubjectDN.GetDerEncoded())
                        });
                        MessageBox.Show(this, "Certificate imported successfully", "Problem", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        // Refreshes the panel so the subject of the imported certificate appears.
                        ListBoxKey_Selected(null, null);
                        return;
                    }
                }
                // Reached only when no listed public key has the certificate's modulus.
                MessageBox.Show(this, "Cannot import certificate, public key not found", "Problem", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            catch (Exception exc)
            {
                MessageBox.Show(this, exc.Message, "Problem", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Toggles between logging in and logging out depending on whether the slot has a session.
        /// </summary>
        private void buttonLogin_Click(object sender, EventArgs e)
        {
            if (_selectedSlot.Session != null)
            {
                if (MessageBox.Show(this, "Are you sure you want to logout?", "Warning", MessageBoxButtons.OKCancel, MessageBoxIcon.Warning) == DialogResult.Cancel)
                    return;

                // Logout reverses SessionStarted: menus and PIN change come back, key actions are
                // disabled, then the session is closed and the labels reread.
                buttonLogin.UseVisualStyleBackColor = true;
                buttonLogin.Text = "Login";
                tokenToolStripMenuItem.Enabled = true;
                toolStripMenuItemTokenType.Enabled = true;
                buttonChangePIN.Enabled = true;
                buttonGenerateCSR.Enabled = false;
                buttonImportCert.Enabled = false;
                buttonDeleteKey.Enabled = false;
                _selectedSlot.Close();
                InitTokenInfo();
            }
            else
            {
                using (Login form = new Login(_selectedSlot))
                {
                    // Any result other than Cancel counts as a successful login.
                    if (form.ShowDialog(this) != DialogResult.Cancel)
                    {
                        SessionStarted();
                    }
                }
            }
        }

        /// <summary>
        /// On OK the dialog leaves a session open, so the form switches to its logged-in state.
        /// </summary>
        private void buttonChangePIN_Click(object sender, EventArgs e)
        {
            using (ChangePin form = new ChangePin(_selectedSlot))
            {
                if (form.ShowDialog() == DialogResult.OK)
                {
                    SessionStarted();
                }
            }
        }

        /// <summary>
        /// After confirmation the selected key's objects are deleted, the list is rebound to the
        /// slot's remaining public keys and the panel is refreshed.
        /// </summary>
        private void buttonDeleteKey_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show(this, "Are you sure you want to delete key?", "Warning", MessageBoxButtons.OKCancel, MessageBoxIcon.Warning) == DialogResult.Cancel)
                return;

            _selectedSlot.DeleteObjects(listBoxKeys.SelectedItem as Slot.Object);
            listBoxKeys.DataSource = _selectedSlot.PublicKeys;
            ListBoxKey_Selected(null, null);
        }

        /// <summary>
        /// Shows card data for each reader that reports a present card, one message box per card,
        /// by sending fixed commands over a shared connection that allows either protocol T0 or T1.
        /// </summary>
        private void buttonInfo_Click(object sender, EventArgs e)
        {
            using (SmartCard s = new SmartCard())
            {
                foreach (var r in s.ReaderStates(s.Readers()))
                {
                    if ((r.dwEventState & SmartCard.STATE.SCARD_STATE_PRESENT) != 0)
                    {
                        s.Connect(r.szReader, SmartCard.SHARE.SHARED, SmartCard.PROTOCOL.T0 | SmartCard.PROTOCOL.T1);

                        // select card manager but first try to select All-in-one token
                        var resp = s.Transmit(new byte[] {
                            0x00, 0xa6, 0x00, 0x00, 0x15
                        });
                        // Only when the first response starts with this byte pair is the second
                        // select command sent; otherwise the first selection stands.
                        if (resp.Item1[0] == 0x6d && resp.Item1[1] == 0x00)
                        {
                            resp = s.Transmit(new byte[] {
                                0x00, 0xa4, 0x04, 0x00, 0x0b,
                                0xa0, 0x00, 0x00, 0x00, 0x18, 0x80, 0x00, 0x00, 0x00, 0x06, 0x62
                            });
                        }

                        string info = "";

                        resp = s.Transmit(new byte[] { 0x00, 0xca, 0x9f, 0x7f, 0x00 });
                        info += "CPLC: " + Utils.ToHexString(resp.Item2);

                        resp = s.Transmit(new byte[] { 0x00, 0xca, 0xdf, 0x30, 0x00 });
                        // The text part skips the first three response bytes; for an 8-byte
                        // response, bytes 3 to 7 are shown as text.
                        info += "\nApplet version: " + Utils.ToHexString(resp.Item2) + " (" + Utils.ToString(resp.Item2, 3, resp.Item2.Length - 3) + ")";

                        resp = s.Transmit(new byte[] { 0x00, 0xca, 0x7f, 0x30, 0x00 });
                        info += "\nSoftware version: " + Utils.ToHexString(resp.Item2);
                        if (resp.Item2.Length != 0) // some cards does not support this command
                        {
                            // Each text field is found by its tag byte, followed by a length byte
                            // and then the text; if 0xc0 is at index 4 and byte 5 is 3, bytes 6 to
                            // 8 are shown, and the 0xc1 search starts from that tag.
                            int idx = Array.IndexOf(resp.Item2, (byte)0xc0);
                            info += " (" + Utils.ToString(resp.Item2, idx + 2, resp.Item2[idx + 1]) + " - ";
                            idx = Array.IndexOf(resp.Item2, (byte)0xc1, idx);
                            info += Utils.ToString(resp.Item2, idx + 2, resp.Item2[idx + 1]) + ")";
                        }

                        MessageBox.Show(info);
                    }
                }
            }
        }
    }
}
