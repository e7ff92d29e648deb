/*
 * Checks CSR generation, certificate import and key deletion through the main window, then
 * inspects the results outside it. Generated requests are parsed with BouncyCastle. Certificates
 * come from Issue over a token key or a new key, and are written as PEM or DER files. The last
 * test opens the token directly through Pkcs11Interop to count what remains. Keys reads the list
 * box as Slot.Object labels, which show as the key id followed by the name, such as "3 Carol" for
 * id 0x03.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Net.Pkcs11Interop.Common;
using Net.Pkcs11Interop.HighLevelAPI;
using Org.BouncyCastle.OpenSsl;
using Org.BouncyCastle.Pkcs;
using SK_Token.Dialogs;
using SK_Token.Models;
using Xunit;
using static SK_Token.Tests.TestToken;

namespace SK_Token.Tests
{
    /// <summary>Jobs 8, 9 and 10: Generate CSR, Import certificate, Delete key.</summary>
    public class KeyTests
    {
        public KeyTests()
        {
            Reset();
        }

        static string TempFile(string name)
        {
            // Deleting any earlier copy means a test can trust whether the file exists;
            // File.Delete does nothing when the file is missing.
            string path = Path.Combine(Folder, name);
            File.Delete(path);
            return path;
        }

        static void GenerateCsr(Main main, string label, string subject, string file)
        {
            // The key label, subject and file are filled and OK is pressed when the CSR dialog
            // opens. The handler is set before the click that opens the dialog.
            OnOpen<CSR>(dialog =>
            {
                Find<TextBox>(dialog, "textBoxKeyLabel").Text = label;
                Find<TextBox>(dialog, "textBoxSubject").Text = subject;
                Find<TextBox>(dialog, "textBoxFile").Text = file;
                Click(dialog, "buttonOK");
            });
            Click(main, "buttonGenerateCSR");
        }

        static string Import(Main main, string file)
        {
            string said = null;
            // The path is handed to OnFileDialog before the click, and the text of the message the
            // import shows is returned, or null if none.
            OnFileDialog(file);
            OnMessage(text => said = text);
            Click(main, "buttonImportCert");
            return said;
        }

        static Pkcs10CertificationRequest ReadRequest(string file)
        {
            // The cast throws InvalidCastException if the PEM holds anything other than a PKCS#10
            // request.
            using (var reader = File.OpenText(file))
                return (Pkcs10CertificationRequest)new PemReader(reader).ReadObject();
        }

        static List<string> Keys(Main main)
        {
            return Find<ListBox>(main, "listBoxKeys").Items.Cast<Slot.Object>().Select(k => k.Label).ToList();
        }

        static void Select(Main main, string label)
        {
            // IndexOf gives -1 for a label that is not listed, and a SelectedIndex of -1 clears
            // the selection.
            Find<ListBox>(main, "listBoxKeys").SelectedIndex = Keys(main).IndexOf(label);
        }

        [Fact]
        public void CsrMakesKeyPairAndRequestSignedOnToken()
        {
            string first = TempFile("first.csr"), second = TempFile("second.csr");
            using (var main = ShowMain())
            {
                LogIn(main, Pin);
                GenerateCsr(main, "Alice", "CN=Alice, O=Example, C=KR", first);
                GenerateCsr(main, "Bob", "CN=Bob", second);
                // The labels are sorted because the list order is not asserted. The two new pairs
                // get ids 0 and 1.
                Assert.Equal(new[] { "0 Alice", "1 Bob" }, Keys(main).OrderBy(k => k));
            }
            // The file is read after the main window is disposed. Verify checks the request's
            // signature against the public key it carries.
            var request = ReadRequest(first);
            Assert.True(request.Verify());
            // BouncyCastle prints the name without spaces, so "CN=Alice, O=Example, C=KR" comes
            // back as "CN=Alice,O=Example,C=KR".
            Assert.Equal("CN=Alice,O=Example,C=KR", request.GetCertificationRequestInfo().Subject.ToString());
        }

        [Fact]
        public void CsrMistakesMakeNothing()
        {
            string file = TempFile("bad.csr");
            using (var main = ShowMain())
            {
                LogIn(main, Pin);
                var said = new List<string>();
                OnOpen<CSR>(dialog =>
                {
                    // The key label is left empty and "Alice" has no attribute type, so the
                    // subject check fails first.
                    Find<TextBox>(dialog, "textBoxSubject").Text = "Alice";
                    Find<TextBox>(dialog, "textBoxFile").Text = file;
                    OnMessage(said.Add);
                    Click(dialog, "buttonOK");
                    Find<TextBox>(dialog, "textBoxSubject").Text = "CN=Alice";
                    Find<TextBox>(dialog, "textBoxFile").Text = "";
                    OnMessage(said.Add);
                    Click(dialog, "buttonOK");
                    Click(dialog, "buttonCancel");
                });
                Click(main, "buttonGenerateCSR");
                Assert.Equal(2, said.Count);
                Assert.StartsWith("The subject is not an X.500 name", said[0]);
                Assert.Equal("Name the file to write the request to", said[1]);
                // Neither rejected attempt may leave a key pair on the token or write the request
                // file.
                Assert.Empty(Keys(main));
                Assert.False(File.Exists(file));
            }
        }

        [Fact]
        public void ImportStoresCertificateBesideItsKeyOnce()
        {
            var key = PutKey(new byte[] { 0x03 }, "Carol", null);
            string cert = TempFile("carol.pem"), stranger = TempFile("stranger.der");
            using (var writer = File.CreateText(cert))
                new PemWriter(writer).WriteObject(Issue(key, "CN=Carol, O=Example"));
            // This certificate is for a new key that is not on the token, so no key matches it.
            File.WriteAllBytes(stranger, Issue(NewKey().Public, "CN=Stranger").GetEncoded());

            using (var main = ShowMain())
            {
                LogIn(main, Pin);
                Assert.Equal("Certificate imported successfully", Import(main, cert));
                Select(main, "3 Carol");
                Assert.Equal("CN=Carol,O=Example", Find<TextBox>(main, "textBoxCertSubject").Text);

                // Importing the same file a second time is refused, so the certificate is stored
                // only once.
                Assert.Equal("Certificate already imported", Import(main, cert));
                Assert.Equal("Cannot import certificate, public key not found", Import(main, stranger));
            }
        }

        [Fact]
        public void DeleteKeyRemovesKeyPairAndCertificate()
        {
            string csr = TempFile("dave.csr"), cert = TempFile("dave.der");
            using (var main = ShowMain())
            {
                LogIn(main, Pin);
                GenerateCsr(main, "Dave", "CN=Dave", csr);
            }
            // The certificate is issued over the public key taken from Dave's request, so it
            // matches the key pair made on the token.
            File.WriteAllBytes(cert, Issue(ReadRequest(csr).GetPublicKey(), "CN=Dave").GetEncoded());
            PutKey(new byte[] { 0x05 }, "Eve", null);

            using (var main = ShowMain())
            {
                LogIn(main, Pin);
                Assert.Equal("Certificate imported successfully", Import(main, cert));
                Select(main, "0 Dave");
                OnMessage(text => { });
                Click(main, "buttonDeleteKey");
                Assert.Equal(new[] { "5 Eve" }, Keys(main));
            }

            // A new Tokens instance reads the slot directly, and any open sessions are closed
            // before a fresh read-only session is opened.
            var slot = new Tokens(new Tokens.FIPS()).Slots[0];
            slot.Pkcs11Slot.CloseAllSessions();
            using (var session = slot.Pkcs11Slot.OpenSession(SessionType.ReadOnly))
            {
                session.Login(CKU.CKU_USER, Pin);
                // An empty template matches every object the logged-in user can see. Exactly one
                // must remain, so Dave's key pair and certificate are gone while Eve's entry
                // stays.
                Assert.Single(session.FindAllObjects(new List<IObjectAttribute>()));
            }
        }
    }
}
