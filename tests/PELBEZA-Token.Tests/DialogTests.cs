/*
 * Drives the token-initialisation and PIN-change dialogs through the main window and checks both
 * the token state and the messages they show. Each test sets a dialog handler with OnOpen before
 * clicking the main-window button that opens the dialog, so the handler is ready when the dialog
 * appears. Fill and PressOK act on the open dialog. LogOutAndIn then shows that a PIN really works
 * on the token. The constructor calls Reset, so every test starts from the same token contents.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using SK_Token.Dialogs;
using Xunit;
using static SK_Token.Tests.TestToken;

namespace SK_Token.Tests
{
    /// <summary>Jobs 6 and 7: Initialize token and Change PIN.</summary>
    public class DialogTests
    {
        /// <summary>
        /// xUnit builds a new instance for each Fact, so Reset runs once before every test.
        /// </summary>
        public DialogTests()
        {
            Reset();
        }

        /// <summary>
        /// Arguments come in name, text pairs. For example, ("textBoxPIN", "5678") sets that box to
        /// "5678". Boxes that are not named keep their text, so a later Fill can change only some
        /// of the fields. An odd count throws when the missing text is read.
        /// </summary>
        static void Fill(Form dialog, params string[] nameThenText)
        {
            for (int i = 0; i < nameThenText.Length; i += 2)
                Find<TextBox>(dialog, nameThenText[i]).Text = nameThenText[i + 1];
        }

        /// <summary>Presses OK in the open dialog and returns the message it showed, if any.</summary>
        static string PressOK(Form dialog)
        {
            // Stays null when the dialog shows no message, and null is what the caller gets back.
            string said = null;
            OnMessage(text => said = text);
            Click(dialog, "buttonOK");
            // When no message was captured, events are pumped once so the effects of the click are
            // processed before returning.
            if (said == null) Application.DoEvents();
            return said;
        }

        /// <summary>Logs out through Main and in again with pin, which must be taken.</summary>
        static void LogOutAndIn(Main main, string pin)
        {
            // Discards any message raised by the logout, so it does not reach a handler left over
            // from earlier.
            OnMessage(text => { });
            // With the token logged in, this click logs it out; the button text is "Logout" only
            // while logged in.
            Click(main, "buttonLogin");
            LogIn(main, pin);
            Assert.Equal("Logout", Find<Button>(main, "buttonLogin").Text);
        }

        [Fact]
        public void InitTokenWipesItAndLeavesItLoggedInUnderNewLabelAndPin()
        {
            // Puts a key on the token first, so the empty key list after the wipe shows that it
            // was removed.
            PutKey(new byte[] { 0x01 }, "Old", null);
            using (var main = ShowMain())
            {
                OnOpen<InitToken>(dialog =>
                {
                    Fill(dialog, "textBoxTokenLabel", "Renamed", "textBoxPUK", Puk, "textBoxPIN", "5678", "textBoxConfirmPIN", "5678");
                    Click(dialog, "buttonOK");
                });
                Click(main, "ButtonInitToken");
                Assert.Equal("Logout", Find<Button>(main, "buttonLogin").Text);
                Assert.Equal("Renamed", Find<Label>(main, "LabelTokenLabel").Text);
                Assert.Empty(Find<ListBox>(main, "listBoxKeys").Items);

                // Logging out and back in with "5678" shows that the new PIN, not the old one, is
                // now set on the token.
                LogOutAndIn(main, "5678");
            }
        }

        [Fact]
        public void InitTokenMistakesLeaveTokenAsItWas()
        {
            PutKey(new byte[] { 0x01 }, "Kept", null);
            using (var main = ShowMain())
            {
                string differ = null, wrongPuk = null;
                OnOpen<InitToken>(dialog =>
                {
                    // The confirmation "8765" differs from "5678", so the dialog rejects the input
                    // before the token is touched.
                    Fill(dialog, "textBoxTokenLabel", "Renamed", "textBoxPUK", Puk, "textBoxPIN", "5678", "textBoxConfirmPIN", "8765");
                    differ = PressOK(dialog);
                    // Only the PUK and the confirmation change. The PINs now match, so the check
                    // passes and the token itself refuses the wrong PUK.
                    Fill(dialog, "textBoxPUK", "87654321", "textBoxConfirmPIN", "5678");
                    wrongPuk = PressOK(dialog);
                    Click(dialog, "buttonCancel");
                });
                Click(main, "ButtonInitToken");
                Assert.Equal("The PIN and its confirmation differ", differ);
                Assert.Contains("CKR_PIN_INCORRECT", wrongPuk);
                Assert.Equal("Login", Find<Button>(main, "buttonLogin").Text);

                // After the dialog is cancelled, the first item of the token menu is clicked. The
                // original label and the single key "Kept" must then still be shown.
                Menu(main, "tokenToolStripMenuItem").DropDownItems[0].PerformClick();
                Assert.Equal(TokenLabel, Find<Label>(main, "LabelTokenLabel").Text);
                Assert.Single(Find<ListBox>(main, "listBoxKeys").Items);
            }
        }

        [Fact]
        public void InitTokenFailureAfterWipeIsRecordedWithoutPuk()
        {
            // Deletes any dump left by an earlier run, so the checks below read only what this
            // test writes.
            File.Delete("PELBEZA-Token-Dump.txt");
            using (var main = ShowMain())
            {
                string said = null;
                OnOpen<InitToken>(dialog =>
                {
                    // "1" matches its confirmation, so the length error comes from the token
                    // rather than from the dialog.
                    Fill(dialog, "textBoxTokenLabel", "Short", "textBoxPUK", Puk, "textBoxPIN", "1", "textBoxConfirmPIN", "1");
                    said = PressOK(dialog);
                    Click(dialog, "buttonCancel");
                });
                Click(main, "ButtonInitToken");
                Assert.Contains("CKR_PIN_LEN_RANGE", said);
                string dump = File.ReadAllText("PELBEZA-Token-Dump.txt");
                Assert.Contains("CKR_PIN_LEN_RANGE", dump);
                // The dump must record the error code while leaving out the PUK text that was
                // entered.
                Assert.DoesNotContain(Puk, dump);
            }
        }

        [Fact]
        public void ChangePinTakesOldPinToNewAndLeavesTokenLoggedIn()
        {
            using (var main = ShowMain())
            {
                OnOpen<ChangePin>(dialog =>
                {
                    // No login comes first, yet the button must read "Logout" after the PIN
                    // change.
                    Fill(dialog, "textBoxPIN", Pin, "textBoxNewPIN", "9999", "textBoxConfirmPIN", "9999");
                    Click(dialog, "buttonOK");
                });
                Click(main, "buttonChangePIN");
                Assert.Equal("Logout", Find<Button>(main, "buttonLogin").Text);

                LogOutAndIn(main, "9999");
            }
        }

        [Fact]
        public void ChangePinMistakesKeepDialogAndOldPin()
        {
            using (var main = ShowMain())
            {
                string differ = null, wrongPin = null;
                OnOpen<ChangePin>(dialog =>
                {
                    Fill(dialog, "textBoxPIN", Pin, "textBoxNewPIN", "9999", "textBoxConfirmPIN", "9998");
                    differ = PressOK(dialog);
                    // The current PIN becomes the wrong "0000" and the confirmation now matches
                    // "9999", so only the token's PIN check can fail.
                    Fill(dialog, "textBoxPIN", "0000", "textBoxConfirmPIN", "9999");
                    wrongPin = PressOK(dialog);
                    Click(dialog, "buttonCancel");
                });
                Click(main, "buttonChangePIN");
                Assert.Equal("The new PIN and its confirmation differ", differ);
                Assert.Contains("CKR_PIN_INCORRECT", wrongPin);
                Assert.Equal("Login", Find<Button>(main, "buttonLogin").Text);

                // The old PIN still logs in, which shows that neither failed attempt changed it.
                LogIn(main, Pin);
                Assert.Equal("Logout", Find<Button>(main, "buttonLogin").Text);
            }
        }
    }
}
