/*
 * Exercises the WavPlayer helper classes through their entry points: IniFile reading, writing and
 * deleting against a scratch file, EncryptDecrypt round trips, and the AND/OR expression matching
 * in GeneralFunctions.CheckString.
 */
using System;
using System.IO;
using System.Linq;
using WavPlayer;
using Xunit;

namespace Tests
{
    /// <summary>The rules the WavPlayer's own helper classes carry.</summary>
    public class WavPlayerRulesTests
    {
        [Fact]
        public void IniFileReadsDefaultsAndMatchesNamesWithoutCase()
        {
            string sIni = Path.Combine(TestFolders.NewScratch(), "Test.ini");
            // Reading from a file that does not exist yet yields the default, which is empty when
            // none is given.
            Assert.Equal("", IniFile.GetString(sIni, "General", "Missing"));
            Assert.Equal("dflt", IniFile.GetString(sIni, "General", "Missing", "dflt"));

            IniFile.WriteString(sIni, "General", "Volume", "50");
            // Section and key names match without case, so this replaces the value, while the
            // first spellings, General and Volume, are what GetAllSections and GetKeys report.
            IniFile.WriteString(sIni, "general", "VOLUME", "70");
            IniFile.WriteString(sIni, "Other", "Key", "Value");

            Assert.Equal("70", IniFile.GetString(sIni, "GENERAL", "volume", "dflt"));
            Assert.Equal(new[] { "General", "Other" }, IniFile.GetAllSections(sIni));
            Assert.Equal(new[] { "Volume" }, IniFile.GetKeys(sIni, "General").ToArray());
        }

        [Fact]
        public void IniFileDeletesKeysAndSections()
        {
            string sIni = Path.Combine(TestFolders.NewScratch(), "Test.ini");
            IniFile.WriteString(sIni, "A", "One", "1");
            IniFile.WriteString(sIni, "A", "Two", "2");
            IniFile.WriteString(sIni, "B", "Three", "3");

            // A null value removes just that key, and a null key, below, removes the whole section
            // with its keys while other sections stay.
            IniFile.WriteString(sIni, "A", "One", null);
            Assert.Equal(new[] { "Two" }, IniFile.GetKeys(sIni, "A").ToArray());

            IniFile.WriteString(sIni, "A", null, null);
            Assert.Equal(new[] { "B" }, IniFile.GetAllSections(sIni));
            Assert.Empty(IniFile.GetKeys(sIni, "A"));
            Assert.Equal("3", IniFile.GetString(sIni, "B", "Three"));
        }

        [Fact]
        public void EncryptDecryptRoundTripsOnOneLine()
        {
            EncryptDecrypt ed = new EncryptDecrypt(AppVars.EncryptionKey);
            string sSecret = ed.Encrypt("pass word=;[x]");

            Assert.NotEqual("pass word=;[x]", sSecret);
            // Encryption is deterministic, since a fresh instance with the same key gives the same
            // text. The result holds no line break, so it fits in one INI value even with =, ; and
            // brackets in the input.
            Assert.Equal(sSecret, new EncryptDecrypt(AppVars.EncryptionKey).Encrypt("pass word=;[x]"));
            Assert.DoesNotContain("\n", sSecret);
            Assert.Equal("pass word=;[x]", ed.Decrypt(sSecret));
            Assert.Equal("", ed.Decrypt(""));
        }

        [Fact]
        public void CheckStringEvaluatesAndOrAndParentheses()
        {
            // Terms match without case, so bob finds Bob; AND needs both sides, OR needs either,
            // and parentheses group.
            Assert.True(GeneralFunctions.CheckString("Call with Bob about the invoice", "bob AND invoice"));
            Assert.False(GeneralFunctions.CheckString("Call with Bob about the invoice", "bob AND contract"));
            Assert.True(GeneralFunctions.CheckString("Call with Bob about the invoice", "contract OR invoice"));
            Assert.True(GeneralFunctions.CheckString("Call with Bob", "(alice OR bob) AND call"));
            Assert.False(GeneralFunctions.CheckString("Call with Bob", "alice OR (bob AND meeting)"));
            // An expression of only blanks matches anything.
            Assert.True(GeneralFunctions.CheckString("anything", " "));
            // A term inside another term is replaced only where it stands.
            Assert.True(GeneralFunctions.CheckString("Two cats", "cat OR cats"));
            Assert.False(GeneralFunctions.CheckString("A dog", "cat AND (dog OR dogs)"));
        }
    }
}
