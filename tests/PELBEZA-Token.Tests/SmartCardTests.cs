/*
 * Runs Token Info against a card described in a text file, passes that file's path through the
 * PELBEZA_CARD variable, and compares the text of the message box that appears. Dispose clears the
 * variable so that no later test sees a card.
 */
using System;
using System.IO;
using Xunit;
using static SK_Token.Tests.TestToken;

namespace SK_Token.Tests
{
    /// <summary>Job 11: Token Info reads the card in each reader over PC/SC.</summary>
    public class SmartCardTests : IDisposable
    {
        public void Dispose()
        {
            Environment.SetEnvironmentVariable("PELBEZA_CARD", null);
        }

        static string TokenInfo(string card)
        {
            Environment.SetEnvironmentVariable("PELBEZA_CARD", card);
            string said = null;
            using (var main = ShowMain())
            using (OnMessage(text => said = text))
            {
                Click(main, "buttonInfo");
            }
            // Stays null when no message box appeared.
            return said;
        }

        [Fact]
        public void ShowsCplcAppletAndSoftwareVersions()
        {
            string said = TokenInfo(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "card.txt"));
            // Each line gives the raw reply in hex; the applet and software lines add a readable
            // form in parentheses.
            Assert.Equal("CPLC: 9F7F2A479051684790520001000100010001000100010001000100010001000100010001000100010001000000"
                + "\nApplet version: DF300D49445072696D6520342E342E32 (IDPrime 4.4.2)"
                + "\nSoftware version: 7F3015C007342E342E322E41C10A323031392D30352D3134 (4.4.2.A - 2019-05-14)", said);
        }

        [Fact]
        public void CardWithoutSoftwareVersionAndEmptyReader()
        {
            string card = Path.Combine(Folder, "old-card.txt");
            // The card's last reply has no data, so the expected text ends with an empty software
            // version.
            File.WriteAllText(card, "00A404000BA000000018800000000662 9000\n00CA9F7F00 0102039000\n00CADF3000 DF30034142439000\n00CA7F3000 6A88\n");
            Assert.Equal("CPLC: 010203\nApplet version: DF3003414243 (ABC)\nSoftware version: ", TokenInfo(card));
            // With no card set, Token Info shows no message box at all.
            Assert.Null(TokenInfo(null));
        }
    }
}
