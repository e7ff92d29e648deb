/*
 * Drives the main window as a user would, using the TestToken helpers, and checks what it shows at
 * start, after switching library or token, when a key is selected, and around login and logout.
 * Each test opens a fresh window with ShowMain and disposes it at the end. Dialogs and message
 * boxes are modal, so each one is answered by a timer that is set up before the click that opens
 * it. One test instead starts the program as a separate mono process with a broken SoftHSM
 * configuration and reads the dump file it leaves behind.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using SK_Token.Dialogs;
using SK_Token.Models;
using Xunit;
using static SK_Token.Tests.TestToken;

namespace SK_Token.Tests
{
    /// <summary>Jobs 1 to 5: start, token libraries, tokens, key details, login and logout.</summary>
    public class MainTests
    {
        public MainTests()
        {
            // xUnit makes a new instance for each test, so every test starts from a wiped token
            // with the known label, PUK and PIN.
            Reset();
        }

        [Fact]
        public void StartChoosesFipsLibraryAndShowsFirstToken()
        {
            using (var main = ShowMain())
            {
                var libraries = Menu(main, "toolStripMenuItemTokenType").DropDownItems.Cast<ToolStripMenuItem>().ToList();
                // The library menu must list exactly these three entries, in this order, and the
                // middle one must be the only one checked.
                Assert.Equal(new[] { "Gemalto ID Prime MD (CC)", "Gemalto eToken (FIPS)", "Gemalto eToken (Legacy)" }, libraries.Select(i => i.Text));
                Assert.Equal(new[] { false, true, false }, libraries.Select(i => i.Checked));

                var token = (ToolStripMenuItem)Menu(main, "tokenToolStripMenuItem").DropDownItems[0];
                Assert.True(token.Checked);
                Assert.Contains(TokenLabel, token.Text);
                Assert.Equal(TokenLabel, Find<Label>(main, "LabelTokenLabel").Text);
                Assert.Equal("SoftHSM project", Find<Label>(main, "LabelTokenManufacturer").Text);
                Assert.StartsWith("HW Version ", Find<Label>(main, "LabelHWVersion").Text);
                Assert.Equal("1.0.0", Find<Label>(main, "labelVersion").Text);
                Assert.True(Find<Button>(main, "buttonLogin").Enabled);
            }
        }

        [Fact]
        public void FailureAtStartIsWrittenToDump()
        {
            string folder = Path.Combine(Folder, "start");
            Directory.CreateDirectory(folder);
            // The exe is run under mono from an empty working folder, and the dump file is looked
            // for in that same folder.
            var start = new ProcessStartInfo("mono", "\"" + Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "PELBEZA-Token.exe") + "\"")
            {
                WorkingDirectory = folder,
                UseShellExecute = false,
                RedirectStandardError = true,
                RedirectStandardOutput = true
            };
            // Only the child's copy of SOFTHSM2_CONF is changed. It names a file that does not
            // exist, so the library should fail to start, while this process keeps its own
            // configuration.
            start.EnvironmentVariables["SOFTHSM2_CONF"] = Path.Combine(folder, "missing.conf");
            using (var p = Process.Start(start))
            {
                // Standard output is drained in the background while standard error is read to the
                // end. If both pipes filled up, the child could block and never exit.
                p.StandardOutput.ReadToEndAsync();
                p.StandardError.ReadToEnd();
                // Waits at most 60 seconds so a hung start fails the test instead of stalling it,
                // then expects a non-zero exit code.
                Assert.True(p.WaitForExit(60000));
                Assert.NotEqual(0, p.ExitCode);
            }
            // The dump is expected to name the PKCS#11 initialization call that failed.
            Assert.Contains("C_Initialize", File.ReadAllText(Path.Combine(folder, "PELBEZA-Token-Dump.txt")));
        }

        [Fact]
        public void EachLibraryListsItsTokensAgain()
        {
            using (var main = ShowMain())
            {
                var libraries = Menu(main, "toolStripMenuItemTokenType").DropDownItems.Cast<ToolStripMenuItem>().ToList();
                foreach (var library in libraries)
                {
                    // Marking the item "stale" before each click shows that the token menu is
                    // rebuilt. Afterwards there must be exactly one item, and it must carry the
                    // real label again.
                    Menu(main, "tokenToolStripMenuItem").DropDownItems[0].Text = "stale";
                    library.PerformClick();
                    Assert.Equal(new[] { library }, libraries.Where(i => i.Checked));
                    var token = (ToolStripMenuItem)Menu(main, "tokenToolStripMenuItem").DropDownItems.Cast<ToolStripItem>().Single();
                    Assert.Contains(TokenLabel, token.Text);
                    Assert.True(token.Checked);
                }
            }
        }

        [Fact]
        public void ChoosingTokenListsItsKeys()
        {
            PutKey(new byte[] { 0x12 }, "Twelve", null);
            using (var main = ShowMain())
            {
                var keys = Find<ListBox>(main, "listBoxKeys");
                // The key list is emptied first, so the assertion can only pass if clicking the
                // token fills it again.
                keys.DataSource = null;
                Menu(main, "tokenToolStripMenuItem").DropDownItems[0].PerformClick();
                // Each entry reads as the ID in hex, a space, then the label: ID byte 0x12 with
                // label "Twelve" gives "12 Twelve".
                Assert.Equal(new[] { "12 Twelve" }, keys.Items.Cast<Slot.Object>().Select(k => k.Label));
            }
        }

        [Fact]
        public void SelectingKeyShowsModulusExponentAndCertificateSubject()
        {
            var withCertificate = PutKey(new byte[] { 0x01 }, "Signed", "CN=Alice, O=Example, C=KR");
            var without = PutKey(new byte[] { 0x02 }, "Bare", null);
            using (var main = ShowMain())
            {
                var keys = Find<ListBox>(main, "listBoxKeys");
                var labels = keys.Items.Cast<Slot.Object>().Select(k => k.Label).ToList();

                // ID byte 0x01 shows as "1", with no leading zero, so the entry is found by that
                // text.
                keys.SelectedIndex = labels.IndexOf("1 Signed");
                Assert.Equal(withCertificate.Modulus.ToByteArrayUnsigned().ToHexString(), Find<TextBox>(main, "textBoxModulus").Text);
                // The generated keys use public exponent 65537, which is 0x010001 in hex.
                Assert.Equal("010001", Find<TextBox>(main, "textBoxExponent").Text);
                // The subject was stored with spaces after the commas, but the box is expected to
                // show it without them.
                Assert.Equal("CN=Alice,O=Example,C=KR", Find<TextBox>(main, "textBoxCertSubject").Text);

                keys.SelectedIndex = labels.IndexOf("2 Bare");
                Assert.Equal(without.Modulus.ToByteArrayUnsigned().ToHexString(), Find<TextBox>(main, "textBoxModulus").Text);
                // A key with no certificate on the token leaves the subject box empty.
                Assert.Equal("", Find<TextBox>(main, "textBoxCertSubject").Text);
            }
        }

        [Fact]
        public void LoginTurnsButtonToLogoutAndLogoutAsksFirst()
        {
            using (var main = ShowMain())
            {
                var login = Find<Button>(main, "buttonLogin");
                LogIn(main, Pin);
                Assert.Equal("Logout", login.Text);
                Assert.Equal(Color.Red, login.BackColor);
                Assert.True(Find<Button>(main, "buttonGenerateCSR").Enabled);
                // While logged in, Change PIN is disabled and CSR generation is enabled. Logging
                // out swaps both back.
                Assert.False(Find<Button>(main, "buttonChangePIN").Enabled);

                string asked = null;
                // Answering Cancel to the confirmation must leave the session open, so the button
                // still reads Logout.
                OnMessage(text => asked = text, DialogResult.Cancel);
                login.PerformClick();
                Assert.Equal("Are you sure you want to logout?", asked);
                Assert.Equal("Logout", login.Text);

                OnMessage(text => asked = text);
                login.PerformClick();
                Assert.Equal("Login", login.Text);
                Assert.False(Find<Button>(main, "buttonGenerateCSR").Enabled);
                Assert.True(Find<Button>(main, "buttonChangePIN").Enabled);
            }
        }

        [Fact]
        public void WrongPinShowsTokensErrorAndKeepsDialogOpen()
        {
            using (var main = ShowMain())
            {
                string said = null;
                bool stayed = false;
                OnOpen<Login>(dialog =>
                {
                    // "0000" is not the token's PIN, so the token rejects the login.
                    Find<TextBox>(dialog, "textBoxPIN").Text = "0000";
                    OnMessage(text => said = text);
                    Click(dialog, "buttonOK");
                    // Read before Cancel is pressed: after a failed login the dialog must still be
                    // showing and still have no result.
                    stayed = dialog.Visible && dialog.DialogResult == DialogResult.None;
                    Click(dialog, "buttonCancel");
                });
                Click(main, "buttonLogin");
                // The message must carry the token's own error code name, not a generic text.
                Assert.Contains("CKR_PIN_INCORRECT", said);
                Assert.True(stayed);
                Assert.Equal("Login", Find<Button>(main, "buttonLogin").Text);
            }
        }
    }
}
