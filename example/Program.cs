/*
 * Takes an input and an output path, logs both, then streams the input one real line at a time
 * through MyUtility. Each line is split on ':', and each field is unescaped. The second field is
 * normalised with standardDate, and the record is echoed to the console joined by " | ". The
 * fields are then re-escaped and written back ':'-joined with a CRLF ending. MyLog is opened
 * before its first WriteLine and closed after both streams are disposed.
 */
using System;
using System.IO;

namespace MyLibraryExample
{
    /*
     * Reads records of ':'-separated fields (name, m/d/yyyy date, note), skipping '#' comment
     * lines, prints their fields and writes them to the output file with the dates normalised.
     */
    static class Program
    {
        // Main
        static int Main(string[] args)
        {
            // Any argument count other than two prints the usage and returns 1 before the log or
            // either file is opened.
            if (args.Length != 2)
            {
                Console.WriteLine("usage: MyLibraryExample <input file> <output file>");
                return 1;
            }

            MyLibrary.MyLog.open("example.log");
            MyLibrary.MyLog.WriteLine("Program.Main:1: input=" + args[0] + ", output=" + args[1]);

            using (FileStream input = File.OpenRead(args[0]))
            using (FileStream output = File.Create(args[1]))
            {
                string line;
                while ((line = MyLibrary.MyUtility.readRealLine(input)) != null)
                {
                    // Empty lines are neither echoed nor written, so they drop out of the output
                    // file.
                    if (line.Length < 1)
                    {
                        continue;
                    }

                    string[] fields = MyLibrary.MyUtility.SplitField(line, ':');
                    for (int k = 0; k < fields.Length; k++)
                    {
                        // SplitField leaves "\:" inside a field, so unescaping here lets the
                        // console show plain colons.
                        fields[k] = MyLibrary.MyUtility.UnEscapeColon(fields[k]);
                    }
                    // A record with only a name has no date field, and this guard keeps index 1
                    // from being read.
                    if (fields.Length > 1)
                    {
                        fields[1] = MyLibrary.MyUtility.standardDate(fields[1]);
                    }
                    Console.WriteLine(string.Join(" | ", fields));

                    // Re-escaping keeps a colon inside a field, such as "10:30" in a note, from
                    // splitting it into two fields when the output is read back.
                    for (int k = 0; k < fields.Length; k++)
                    {
                        fields[k] = MyLibrary.MyUtility.EscapeColon(fields[k]);
                    }
                    MyLibrary.MyUtility.writeString(output, MyLibrary.MyUtility.writeReturnTermLine(string.Join(":", fields)));
                }
            }

            MyLibrary.MyLog.Close();
            return 0;
        }
    }
}
