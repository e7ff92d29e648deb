/*
 * Generates a 2048-bit RSA key pair on a PKCS#11 token and writes a PEM certificate signing
 * request for the new public key. buttonBrowse_Click only fills the output path. buttonOK_Click
 * checks the subject and path first, then derives the key ID from the key number and generates
 * both keys under that ID and a label. It then reads the public key back, builds the request info,
 * has the token sign it, and writes the signed request to the file. It reads the token through the
 * Slot passed to the constructor, using its session.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using Net.Pkcs11Interop.Common;
using Net.Pkcs11Interop.HighLevelAPI;
using Org.BouncyCastle.Asn1;
using Org.BouncyCastle.Asn1.Pkcs;
using Org.BouncyCastle.Asn1.X509;
using Org.BouncyCastle.Crypto.Parameters;
using Org.BouncyCastle.Math;
using Org.BouncyCastle.Utilities.Encoders;
using Org.BouncyCastle.Utilities.IO.Pem;
using Org.BouncyCastle.X509;
using SK_Token.Models;

namespace SK_Token.Dialogs
{
    public partial class CSR : Form
    {
        /// <summary>
        /// Slot whose Session and Pkcs11Slot factories are used for key generation and signing.
        /// </summary>
        readonly Slot _slot;
        /// <summary>
        /// Key number that becomes the shared CKA_ID of both generated keys.
        /// </summary>
        readonly ulong _keyNumber;

        public CSR(Slot slot, ulong keyNumber)
        {
            InitializeComponent();
            _slot = slot;
            _keyNumber = keyNumber;
        }

        /// <summary>
        /// Only sets the path text box; nothing is written until OK is pressed.
        /// </summary>
        private void buttonBrowse_Click(object sender, EventArgs e)
        {
            using (SaveFileDialog saveFileDialog = new SaveFileDialog())
            {
                saveFileDialog.Filter = "Certificate request (*.csr;*.pem)|*.csr;*.pem|All files (*.*)|*.*";
                if (saveFileDialog.ShowDialog(this) == DialogResult.OK)
                    textBoxFile.Text = saveFileDialog.FileName;
            }
        }

        /// <summary>
        /// Both inputs are checked before any token call, so a bad subject or empty path creates no
        /// key.
        /// </summary>
        private void buttonOK_Click(object sender, EventArgs e)
        {
            X509Name subject;
            try
            {
                // X509Name parses the comma-separated text and throws on a malformed name, which
                // is reported as a problem without going further.
                subject = new X509Name(textBoxSubject.Text);
            }
            catch (Exception)
            {
                MessageBox.Show(this, "The subject is not an X.500 name, such as CN=Alice, O=Example, C=KR", "Problem", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }
            if (String.IsNullOrWhiteSpace(textBoxFile.Text))
            {
                MessageBox.Show(this, "Name the file to write the request to", "Problem", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }

            try
            {
                //  Slot.Object.Label reads the ID's hex digits as a decimal number: key 12 -> 0x12.
                string digits = _keyNumber.ToString();
                // Decimal digits are valid hex digits, so they decode directly; an odd count gets
                // a leading zero: key 5 gives "05", byte 0x05, and key 123 gives "0123", bytes
                // {0x01, 0x23}.
                byte[] id = Hex.Decode(digits.Length % 2 == 0 ? digits : "0" + digits);

                var factories = _slot.Pkcs11Slot.Factories;
                var attributes = factories.ObjectAttributeFactory;
                // The public key is non-private and the private key is sensitive. Both share the
                // ID and label so they can be found as a pair. The exponent bytes 01 00 01 are
                // 65537.
                _slot.Session.GenerateKeyPair(factories.MechanismFactory.Create(CKM.CKM_RSA_PKCS_KEY_PAIR_GEN),
                    new List<IObjectAttribute>
                    {
                        attributes.Create(CKA.CKA_TOKEN, true),
                        attributes.Create(CKA.CKA_PRIVATE, false),
                        attributes.Create(CKA.CKA_VERIFY, true),
                        attributes.Create(CKA.CKA_MODULUS_BITS, (ulong)2048),
                        attributes.Create(CKA.CKA_PUBLIC_EXPONENT, new byte[] { 0x01, 0x00, 0x01 }),
                        attributes.Create(CKA.CKA_ID, id),
                        attributes.Create(CKA.CKA_LABEL, textBoxKeyLabel.Text)
                    },
                    new List<IObjectAttribute>
                    {
                        attributes.Create(CKA.CKA_TOKEN, true),
                        attributes.Create(CKA.CKA_PRIVATE, true),
                        attributes.Create(CKA.CKA_SENSITIVE, true),
                        attributes.Create(CKA.CKA_SIGN, true),
                        attributes.Create(CKA.CKA_ID, id),
                        attributes.Create(CKA.CKA_LABEL, textBoxKeyLabel.Text)
                    },
                    out IObjectHandle publicKey, out IObjectHandle privateKey);

                // Values come back in the order requested: index 0 is the modulus and index 1 is
                // the exponent.
                var values = _slot.Session.GetAttributeValue(publicKey, new List<CKA> { CKA.CKA_MODULUS, CKA.CKA_PUBLIC_EXPONENT });
                // Sign 1 makes BigInteger read the token's bytes as an unsigned positive number.
                var rsa = new RsaKeyParameters(false, new BigInteger(1, values[0].GetValueAsByteArray()), new BigInteger(1, values[1].GetValueAsByteArray()));

                // The request carries no extra attributes, so the set is empty.
                var info = new CertificationRequestInfo(subject, SubjectPublicKeyInfoFactory.CreateSubjectPublicKeyInfo(rsa), new DerSet());
                // The token hashes the DER-encoded info with SHA-256 and signs it with PKCS#1
                // v1.5, so the private key stays on the token.
                byte[] signature = _slot.Session.Sign(factories.MechanismFactory.Create(CKM.CKM_SHA256_RSA_PKCS), privateKey, info.GetDerEncoded());
                // The algorithm identifier has to name the same SHA-256-with-RSA scheme as the
                // mechanism used in Sign, or verifiers will reject the request.
                var request = new CertificationRequest(info, new AlgorithmIdentifier(PkcsObjectIdentifiers.Sha256WithRsaEncryption, DerNull.Instance), new DerBitString(signature));

                // StreamWriter creates the file or overwrites an existing one at that path.
                using (var writer = new StreamWriter(textBoxFile.Text))
                {
                    new PemWriter(writer).WriteObject(new PemObject("CERTIFICATE REQUEST", request.GetDerEncoded()));
                }
                // Setting DialogResult closes the modal dialog only after the file is written.
                DialogResult = DialogResult.OK;
            }
            catch (Exception exc)
            {
                // A failure after GenerateKeyPair leaves the generated keys on the token, and the
                // dialog stays open.
                MessageBox.Show(this, exc.Message, "Problem", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
    }
}
