/*
 * Checks the MyUtility text helpers and MyLog on their own, using temp files for anything that
 * reads or writes a stream. The cases pin down the edges the example program relies on. These are
 * comment lines, mixed line endings, escaped delimiters and trailing empty fields, date padding
 * with a fallback, CRLF only where missing, ASCII output, and writes after Close.
 */
using System.IO;
using MyLibrary;
using Xunit;

namespace AsterDodge.Tests
{
    public class MyLibraryTests
    {
        [Fact]
        public void ReadRealLineSkipsCommentsAndEndsWithNull()
        {
            string lPath = Path.GetTempFileName();
            // Both comment forms are skipped, with or without a space after '#', and both CRLF and
            // LF endings are stripped.
            File.WriteAllText(lPath, "# first\r\nA:1\r\n#second\nB:2\n");

            using (FileStream lFs = File.OpenRead(lPath))
            {
                Assert.Equal("A:1", MyUtility.readRealLine(lFs));
                Assert.Equal("B:2", MyUtility.readRealLine(lFs));
                Assert.Null(MyUtility.readRealLine(lFs));
            }
        }

        [Fact]
        public void SplitFieldKeepsEscapedDelimitersAndTrailingEmptyField()
        {
            // The trailing ':' yields a final empty field, and the escaped colon does not split.
            Assert.Equal(new[] { "a\\:b", "c", "" }, MyUtility.SplitField("a\\:b:c:", ':'));
        }

        [Fact]
        public void EscapeColonRoundTripsAndLeavesEscapedColonsAlone()
        {
            string lEscaped = MyUtility.EscapeColon("at 10:30\\: late");

            Assert.Equal("at 10\\:30\\: late", lEscaped);
            Assert.Equal("at 10:30: late", MyUtility.UnEscapeColon(lEscaped));
        }

        [Fact]
        public void StandardDatePadsAndDefaults()
        {
            Assert.Equal("06/03/1912", MyUtility.standardDate("6/3/1912"));
            // A date not written as m/d/yyyy with '/' falls back to 01/01/1900.
            Assert.Equal("01/01/1900", MyUtility.standardDate("6-3-1912"));
        }

        [Fact]
        public void WriteReturnTermLineAddsCrLfOnlyWhereMissing()
        {
            // An empty string gets no terminator.
            Assert.Equal("", MyUtility.writeReturnTermLine(""));
            Assert.Equal("a\r\n", MyUtility.writeReturnTermLine("a"));
            Assert.Equal("ab\r\n", MyUtility.writeReturnTermLine("ab\r\n"));
        }

        [Fact]
        public void WriteStringWritesAscii()
        {
            string lPath = Path.GetTempFileName();
            using (FileStream lFs = File.Create(lPath))
            {
                Assert.True(MyUtility.writeString(lFs, "x:1\r\n"));
            }

            Assert.Equal(new byte[] { (byte)'x', (byte)':', (byte)'1', 13, 10 }, File.ReadAllBytes(lPath));
        }

        [Fact]
        public void MyLogWritesToItsFileUntilClosed()
        {
            string lPath = Path.GetTempFileName();
            MyLog.open(lPath);
            MyLog.WriteLine("one");
            MyLog.Write("two");
            Assert.True(MyLog.getLogOpen());
            MyLog.Close();
            // This write after Close is dropped without an error, so the file ends with "two",
            // which Write left without a line end.
            MyLog.WriteLine("after close");

            Assert.False(MyLog.getLogOpen());
            Assert.EndsWith("one\r\ntwo", File.ReadAllText(lPath));
        }
    }
}
