/*
 * Sets up a SoftHSM token store in a temporary folder that belongs to this test process, and
 * offers helpers that reset the token, put keys and certificates on it, and drive the program's
 * windows. The static constructor runs once, before the first helper is used. It writes a SoftHSM
 * configuration, points SOFTHSM2_CONF at it and creates the token. Modal windows are handled by
 * polling timers, which find the next matching open form and act on it inside that form's own
 * message loop. Reflection reaches private fields of the WinForms message box and file dialog by
 * their internal names.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Net.Pkcs11Interop.Common;
using Net.Pkcs11Interop.HighLevelAPI;
using Org.BouncyCastle.Asn1.X509;
using Org.BouncyCastle.Crypto;
using Org.BouncyCastle.Crypto.Generators;
using Org.BouncyCastle.Crypto.Operators;
using Org.BouncyCastle.Crypto.Parameters;
using Org.BouncyCastle.Math;
using Org.BouncyCastle.Security;
using Org.BouncyCastle.X509;
using SK_Token.Models;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace SK_Token.Tests
{
    /// <summary>The tests' own SoftHSM token store, and ways to drive the program's windows as a user does.</summary>
    static class TestToken
    {
        /// <summary>
        /// The PUK serves as the security officer PIN. The PIN is the user PIN that Reset gives
        /// back to the token.
        /// </summary>
        public const string TokenLabel = "PELBEZA", Puk = "12345678", Pin = "1234";
        /// <summary>
        /// Using the process ID in the folder name keeps two test runs from sharing a token store.
        /// </summary>
        public static readonly string Folder = Path.Combine(Path.GetTempPath(), "pelbeza-tests-" + Process.GetCurrentProcess().Id);

        static TestToken()
        {
            Directory.CreateDirectory(Path.Combine(Folder, "tokens"));
            string conf = Path.Combine(Folder, "softhsm2.conf");
            // Tokens are kept as files under the tokens folder, and only errors are logged.
            File.WriteAllText(conf, $"directories.tokendir = {Folder}/tokens\nobjectstore.backend = file\nlog.level = ERROR\n");
            // Set for this process, so the library loaded in tests and any child process started
            // from here use this store.
            Environment.SetEnvironmentVariable("SOFTHSM2_CONF", conf);
            // Puts a new token into the first free slot. Run fails the test if the tool exits with
            // a non-zero code.
            Run("softhsm2-util", $"--init-token --free --label {TokenLabel} --so-pin {Puk} --pin {Pin}");
        }

        public static void Run(string file, string arguments)
        {
            // Standard output is read to the end before waiting, so a full pipe cannot keep the
            // tool from exiting.
            using (var p = Process.Start(new ProcessStartInfo(file, arguments) { UseShellExecute = false, RedirectStandardOutput = true }))
            {
                p.StandardOutput.ReadToEnd();
                p.WaitForExit();
                Assert.Equal(0, p.ExitCode);
            }
        }

        /// <summary>Gives the token its maker's state: label, PUK and PIN above, no objects.</summary>
        public static void Reset()
        {
            // Works on the first slot of the FIPS library, which is the token the static
            // constructor created.
            var slot = new Tokens(new Tokens.FIPS()).Slots[0].MainPkcs11Slot;
            // PKCS#11 refuses to initialize a token while sessions are open on it, and sessions
            // left over from earlier tests may still be open.
            slot.CloseAllSessions();
            // Re-initializing with the same PUK and label wipes every object on the token.
            slot.InitToken(Puk, TokenLabel);
            using (var session = slot.OpenSession(SessionType.ReadWrite))
            {
                // After re-initialization the user PIN is not set, so the security officer logs in
                // and sets it back to Pin.
                session.Login(CKU.CKU_SO, Puk);
                session.InitPin(Pin);
            }
        }

        public static Main ShowMain()
        {
            var main = new Main();
            main.Show();
            // Handles the messages that are waiting, so the window's start-up work is done before
            // a test reads its controls.
            Application.DoEvents();
            return main;
        }

        public static T Find<T>(Control parent, string name) where T : Control
        {
            // Searches all nested controls. Single makes the test fail when the name matches no
            // control or more than one.
            return (T)parent.Controls.Find(name, true).Single();
        }

        public static void Click(Control parent, string name)
        {
            Find<Button>(parent, name).PerformClick();
        }

        public static ToolStripMenuItem Menu(Main main, string name)
        {
            return (ToolStripMenuItem)Find<MenuStrip>(main, "menuStrip").Items[name];
        }

        public static void LogIn(Main main, string pin)
        {
            // Registered before the click, because the Login dialog is modal and the click does
            // not return until the dialog closes.
            OnOpen<Dialogs.Login>(dialog =>
            {
                Find<TextBox>(dialog, "textBoxPIN").Text = pin;
                Click(dialog, "buttonOK");
            });
            Click(main, "buttonLogin");
        }


        /// <summary>Hands the next window that opens and matches to act, from within its own message loop.</summary>
        public static Timer OnOpen(Func<Form, bool> match, Action<Form> act)
        {
            // Checks every 20 ms. The timer keeps ticking inside any modal loop, so it can reach a
            // dialog while the test is blocked in a click.
            var timer = new Timer { Interval = 20 };
            timer.Tick += (s, e) =>
            {
                // The last visible match is the one opened most recently.
                var form = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Visible && match(f));
                if (form == null) return;
                // Disposed before act runs, so it fires only once, even if act opens another modal
                // loop in which the timer could tick again.
                timer.Dispose();
                act(form);
                //  a dialog that a broken job leaves open would stop the test for good.
                if (form.Visible && form.DialogResult == DialogResult.None) form.Close();
            };
            timer.Start();
            return timer;
        }

        public static void OnOpen<T>(Action<T> act) where T : Form
        {
            OnOpen(f => f is T, f => act((T)f));
        }

        /// <summary>Answers the next message box with answer; what it said goes to said.</summary>
        public static Timer OnMessage(Action<string> said, DialogResult answer = DialogResult.OK)
        {
            // Found by its internal class name, which is what the WinForms implementation in use
            // calls its message box form.
            return OnOpen(f => f.GetType().Name == "MessageBoxForm", box =>
            {
                said((string)Field(box, "msgbox_text"));
                // Setting DialogResult on a modal form closes it, and the answer becomes the
                // result returned to the code that showed the box.
                box.DialogResult = answer;
            });
        }

        /// <summary>Types path into the next file dialog and presses its Open or Save button.</summary>
        public static void OnFileDialog(string path)
        {
            OnOpen(f => f.GetType().Name == "DialogForm", form =>
            {
                // Goes from the dialog's form to the file dialog object it belongs to, then fills
                // its file name box and presses its Open or Save button.
                object dialog = Field(form, "owner");
                ((ComboBox)Field(dialog, "fileNameComboBox")).Text = path;
                ((Button)Field(dialog, "openSaveButton")).PerformClick();
            });
        }

        static object Field(object o, string name)
        {
            // Walks up the base types because GetField does not return private fields declared on
            // a base class.
            for (var t = o.GetType(); t != null; t = t.BaseType)
            {
                var f = t.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
                if (f != null) return f.GetValue(o);
            }
            // Reached only when no type in the chain declares the field.
            throw new MissingFieldException(o.GetType().Name, name);
        }

        /// <summary>
        /// A single signing key for every certificate the tests issue, made once when the class is
        /// first used.
        /// </summary>
        static readonly AsymmetricCipherKeyPair Issuer = NewKey();

        public static AsymmetricCipherKeyPair NewKey()
        {
            var generator = new RsaKeyPairGenerator();
            // Each call makes a new 1024-bit RSA pair from a new random source.
            generator.Init(new KeyGenerationParameters(new SecureRandom(), 1024));
            return generator.GenerateKeyPair();
        }

        /// <summary>A certificate from the tests' own CA for the given public key.</summary>
        public static X509Certificate Issue(AsymmetricKeyParameter publicKey, string subject)
        {
            var generator = new X509V3CertificateGenerator();
            // The serial number is the current clock tick count.
            generator.SetSerialNumber(BigInteger.ValueOf(DateTime.Now.Ticks));
            generator.SetIssuerDN(new X509Name("CN=PELBEZA Test CA"));
            generator.SetSubjectDN(new X509Name(subject));
            // Valid from one day back to 30 days ahead, so the certificate is already valid when
            // it is issued.
            generator.SetNotBefore(DateTime.UtcNow.AddDays(-1));
            generator.SetNotAfter(DateTime.UtcNow.AddDays(30));
            generator.SetPublicKey(publicKey);
            // Signed with SHA-256 and RSA using the shared issuer key, under the fixed issuer name
            // set above.
            return generator.Generate(new Asn1SignatureFactory("SHA256WITHRSA", Issuer.Private));
        }

        /// <summary>Puts a public key with the given ID and label on the token, and its certificate when a subject is given.</summary>
        public static RsaKeyParameters PutKey(byte[] id, string label, string subject)
        {
            var slot = new Tokens(new Tokens.FIPS()).Slots[0];
            var key = (RsaKeyParameters)NewKey().Public;
            var a = slot.Pkcs11Slot.Factories.ObjectAttributeFactory;
            // Sessions are closed before a new read-write session is opened, which is the same
            // first step Reset takes.
            slot.Pkcs11Slot.CloseAllSessions();
            using (var session = slot.Pkcs11Slot.OpenSession(SessionType.ReadWrite))
            {
                // Logs in with the user PIN that Reset set.
                session.Login(CKU.CKU_USER, Pin);
                // CKA_TOKEN true keeps the object on the token after this session ends, so a
                // window opened later can find it.
                session.CreateObject(new List<IObjectAttribute> {
                    a.Create(CKA.CKA_CLASS, CKO.CKO_PUBLIC_KEY), a.Create(CKA.CKA_KEY_TYPE, CKK.CKK_RSA),
                    a.Create(CKA.CKA_TOKEN, true), a.Create(CKA.CKA_ID, id), a.Create(CKA.CKA_LABEL, label),
                    a.Create(CKA.CKA_MODULUS, key.Modulus.ToByteArrayUnsigned()),
                    a.Create(CKA.CKA_PUBLIC_EXPONENT, key.Exponent.ToByteArrayUnsigned()) });
                if (subject != null)
                {
                    var cert = Issue(key, subject);
                    // The certificate takes the same ID and label as the key, and stores both its
                    // full encoding and its DER-encoded subject.
                    session.CreateObject(new List<IObjectAttribute> {
                        a.Create(CKA.CKA_CLASS, CKO.CKO_CERTIFICATE), a.Create(CKA.CKA_CERTIFICATE_TYPE, CKC.CKC_X_509),
                        a.Create(CKA.CKA_TOKEN, true), a.Create(CKA.CKA_ID, id), a.Create(CKA.CKA_LABEL, label),
                        a.Create(CKA.CKA_VALUE, cert.GetEncoded()), a.Create(CKA.CKA_SUBJECT, cert.SubjectDN.GetDerEncoded()) });
                }
                session.Logout();
            }
            // Returns the public key so the caller can compare its modulus with what the window
            // shows.
            return key;
        }
    }
}
