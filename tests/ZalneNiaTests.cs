/*
 * xUnit tests that pin down which sample strings ZalneNia's checks accept or refuse: forbidden
 * name characters, rooted and relative paths, code units above 0xFF, storage and analysis rules,
 * and null or empty input. All tests share the instance field, which xUnit creates anew for each
 * test, so no state carries from one test to the next.
 */
using System.IO;
using Xunit;

namespace VelteTix.Tests
{
    public class ZalneNiaTests
    {
        private readonly ZalneNia checks = new ZalneNia();

        // A root that exists on this machine, whatever the OS.
        private static readonly string Root = Path.GetPathRoot(Path.GetTempPath());
        /// <summary>
        /// Joined with Root so the built paths use this platform's separator.
        /// </summary>
        private static readonly char Sep = Path.DirectorySeparatorChar;

        [Fact]
        public void NameCheckRefusesForbiddenCharacters()
        {
            Assert.True(checks.CheckValidCharacters("report.txt"));
            Assert.False(checks.CheckValidCharacters("what?.txt"));
            // After a refusal, the message ends with the URL constant.
            Assert.EndsWith(ZalneNia.InvalidCharactersURL, checks.InvalidCharactersMsg);
        }

        [Fact]
        public void PathCheckStripsAnExistingRootAndChecksEachPiece()
        {
            // A rooted path with separators passes the path check even though the name check
            // refuses it.
            Assert.True(checks.CheckValidCharactersForPath(Root + "data" + Sep + "a.txt"));
            // A separator is forbidden in a name, so the name check refuses the same path.
            Assert.False(checks.CheckValidCharacters(Root + "data" + Sep + "a.txt"));
        }

        [Fact]
        public void PathCheckFailsOnAForbiddenCharacterInALaterPiece()
        {
            // A '|' in the last piece refuses the whole path.
            Assert.False(checks.CheckValidCharactersForPath(Root + "data" + Sep + "a|b.txt"));
        }

        [Fact]
        public void PathCheckSplitsARelativePath()
        {
            // Without a root, the separator still passes, while a '?' in the last piece fails.
            Assert.True(checks.CheckValidCharactersForPath("data" + Sep + "a.txt"));
            Assert.False(checks.CheckValidCharactersForPath("data" + Sep + "a?.txt"));
        }

        [Fact]
        public void WideCheckPassesOnlySingleByteCodeUnits()
        {
            Assert.True(checks.CheckForWideCharacters("caf\u00e9\u00ff"));
            Assert.False(checks.CheckForWideCharacters("\u0100"));
            Assert.False(checks.CheckForWideCharacters("\U0001F600"));
        }

        [Fact]
        public void NameAndWidthCheckRefusesEitherFault()
        {
            Assert.True(checks.CheckValidAndWideCharacters("report.txt"));
            Assert.False(checks.CheckValidAndWideCharacters("a<b"));
            Assert.False(checks.CheckValidAndWideCharacters("price\u20ac"));
            // CheckValidCharactersForAPT2 refuses the same euro sign.
            Assert.False(checks.CheckValidCharactersForAPT2("price\u20ac"));
        }

        [Fact]
        public void StorageCheckRefusesDotsAndQuotes()
        {
            Assert.True(checks.CheckValidCharactersForDB("plain value"));
            // A dot, as in a decimal number, and an equals sign are each refused.
            Assert.False(checks.CheckValidCharactersForDB("3.5"));
            Assert.False(checks.CheckValidCharactersForDB("a=b"));
        }

        [Fact]
        public void AnalysisCheckRefusesAQuoteThatTheNameAndWidthCheckLetsThrough()
        {
            // The apostrophe passes the name-and-width check but fails the analysis check, which
            // also refuses '*' and the euro sign and passes a plain file name.
            Assert.True(checks.CheckValidAndWideCharacters("it's.dat"));
            Assert.False(checks.CheckValidCharactersForAPT("it's.dat"));
            Assert.False(checks.CheckValidCharactersForAPT("a*b"));
            Assert.False(checks.CheckValidCharactersForAPT("\u20ac.dat"));
            Assert.True(checks.CheckValidCharactersForAPT("run1.dat"));
        }

        [Fact]
        public void NullAndEmptyPassEveryCheck()
        {
            // No check refuses null or the empty string.
            foreach (string s in new string[] { null, "" })
            {
                Assert.True(checks.CheckValidCharacters(s));
                Assert.True(checks.CheckValidCharactersForPath(s));
                Assert.True(checks.CheckForWideCharacters(s));
                Assert.True(checks.CheckValidAndWideCharacters(s));
                Assert.True(checks.CheckValidCharactersForDB(s));
                Assert.True(checks.CheckValidCharactersForAPT(s));
            }
        }
    }
}
