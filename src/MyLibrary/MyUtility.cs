/*
 * Static helpers for reading and writing ASCII text through a FileStream and for handling
 * delimiter-separated fields. readLine pulls one line byte by byte, and readRealLine builds on it
 * to skip lines that start with '#'. SplitField splits on a delimiter unless a backslash directly
 * precedes it, and EscapeColon and UnEscapeColon add or drop those backslashes before colons. The
 * parsing methods trace their input and output through MyLog.WriteLine, which writes nothing
 * unless the log is open. Two static flags hold dirty state that callers set and read.
 */
using System;
using System.IO;
using System.Text;

namespace MyLibrary
{
    public static class MyUtility
    {
        /// <summary>
        /// These flags are only stored and returned by the setters and getters at the end of the
        /// class.
        /// </summary>
        static bool form1Dirty;
        static bool headerDirty;

        /// <summary>
        /// Encodes with ASCII before writing. Returns false and logs the exception if the write
        /// throws, so callers must check the result.
        /// </summary>
        public static bool writeString(FileStream fs, string data)
        {
            ASCIIEncoding asciiEncoding = new ASCIIEncoding();

            byte[] bytes;
            bytes = asciiEncoding.GetBytes(data);

            try
            {
                fs.Write(bytes, 0, bytes.Length);
            }
            catch (Exception e)
            {
                MyLog.WriteLine("writeString: failed to write file");
                MyLog.WriteLine("Exception is: " + e.ToString());
                return false;
            }

            return true;
        }

        /// <summary>
        /// Returns the first line that is empty or does not start with '#'. Empty lines are
        /// returned at once rather than skipped, so for lines "#x", "", "a" the result is "". Null
        /// means the stream ran out.
        /// </summary>
        public static string readRealLine(FileStream fs)
        {
            string line = null;

            MyLog.WriteLine("readRealLine: start");

            while ((line = readLine(fs)) != null)
            {
                MyLog.WriteLine("readRealLine: did readLine");

                MyLog.WriteLine("readRealLine:1: got line='" + line + "'");

                if (line.Length < 1)
                {
                    return (line);
                }

                MyLog.WriteLine("readRealLine:2: line.Length=" + line.Length);

                if (line[0] != '#')
                {
                    return (line);                   
                }
            }

            return null;
        }

        /// <summary>
        /// Reads one byte at a time until '\n' or end of stream. '\r' does not advance i, so the
        /// next byte overwrites it and "ab\r\n" yields "ab". A line longer than 1024 stored bytes
        /// is cut at 1024, and the rest comes back on the next call.
        /// </summary>
        public static string readLine(FileStream fs)
        {
            int n = -1;
            byte[] myRead = new byte[1024];
            int i = 0;
            
            ASCIIEncoding asciiEncoding = new ASCIIEncoding();

            while ((n = fs.ReadByte()) != -1)
            {
                myRead[i] = Convert.ToByte(n);

                if (n == (int)'\n')
                {
                    break;
                }

                if (n != (int)'\r')
                {
                    i++;

                    // This cap keeps i inside the 1024-byte buffer.
                    if (i >= 1024)
                    {
                        break;
                    }
                }
            }

            // Null only when the stream ended with nothing collected. A bare "\n" still yields ""
            // because n is '\n', not -1.
            if (n == -1 && i < 1)
            {
                return null;
            }
            if (i < myRead.Length)
            {
                myRead[i] = 0;
            }

            string result = asciiEncoding.GetString(myRead, 0, i);
            MyLog.WriteLine("Utility.readLine:3: result='" + result + "'");
            return result;
        }

        /// <summary>
        /// Puts a backslash before each colon that does not directly follow a backslash, so
        /// "a:b\:c" becomes "a\:b\:c" and already escaped colons are not doubled.
        /// </summary>
        public static string EscapeColon(string s)
        {
            int i;
            int lastBackslash = -1;

            if (s.Length < 1)
            {
                return s;
            }

            StringBuilder dest = new StringBuilder(s.Length * 2);

            for (i = 0; i < s.Length; i++)
            {
                if (s[i] == ':' && lastBackslash != i - 1)
                {
                    dest.Append('\\');
                }

                if (s[i] == '\\')
                {
                    lastBackslash = i;
                }            

                dest.Append(s[i]);
            }

            MyLog.WriteLine("EscapeColon: from='" + s + "', to='" + dest.ToString() + "'");
            return dest.ToString();
        }

        /// <summary>
        /// Drops every backslash that directly precedes a colon, so "a\:b" becomes "a:b". Strings
        /// shorter than two characters cannot hold such a pair and come back unchanged.
        /// </summary>
        public static string UnEscapeColon(string s)
        {
            if (s.Length < 2)
            {
                return s;
            }

            StringBuilder dest = new StringBuilder(s.Length);

            int i;

            for (i = 0; i < s.Length; i++)
            {
                if (!(i < s.Length - 1 && s[i] == '\\' && s[i + 1] == ':'))
                {
                    dest.Append(s[i]);
                }
            }

            MyLog.WriteLine("UnEscapeColon: from='" + s + "', to='" + dest.ToString() + "'");
              
            return dest.ToString();
        }

        /// <summary>
        /// The backslash before a protected delimiter stays in the field. With ':' as delimiter,
        /// "a:b\:c" gives "a" and "b\:c", and UnEscapeColon can be applied afterwards.
        /// </summary>
        public static string[] SplitField(string src, char delimiter)
        {
            StringBuilder[] resultTemp;
            string[] result;

            if (src.Length < 1)
            {
                result = new string[1];
                result[0] = "";
                return result;
            }

            int numFields = 0;
            
            int i;
            
            for (i = 0; i < src.Length; i++)
            {
                if (src[i] == delimiter)
                {
                    numFields++;
                }
            }

            // With no delimiter at all, the whole string is returned as the only field.
            if (numFields < 1)
            {
                result = new string[1];
                result[0] = src;
                return result;
            }
            // The array is sized for every delimiter, so protected ones leave unused slots. The
            // result is copied out using the real count jf.
            resultTemp = new StringBuilder[numFields + 1];
            
            int jf = 0; // resultTemp array index
            int lastBackslash = -99; // don't track delimiters preceded by a backslash
            int jb = 0; // index into string for beginning of current field

            for (i = 0; i < src.Length; i++)
            {
                if (src[i] == delimiter && lastBackslash != i - 1)
                {
                    resultTemp[jf] = new StringBuilder(src.Substring(jb, i - jb));
                    jf++;
                    jb = i + 1;
                }

                if (src[i] == '\\')
                {
                    lastBackslash = i;
                }
            }

            // A trailing delimiter yields a final empty field, so "a:" gives "a" and "".
            if (jb < src.Length)
            {
                resultTemp[jf] = new StringBuilder(src.Substring(jb));
                jf++;
            }
            else if (jb == src.Length)
            {
                resultTemp[jf] = new StringBuilder("");
                jf++;
            }

            result = new string[jf];
            
            for (i = 0; i < jf; i++)
            {
                result[i] = resultTemp[i].ToString();
            }

            MyLog.WriteLine("SplitField: src='" + src + "', delimiter= '" + delimiter + "'");
            MyLog.WriteLine("SplitField:Result (" + result.Length + " entries):");

            for (i = 0; i < result.Length; i++)
            {
                MyLog.WriteLine("SplitField:  [" + i + "]: '" + result[i] + "'");
            }
            return result;
        }

        /// <summary>
        /// Zero-pads the parts of a slash-separated date, so "1/2/2003" becomes "01/02/2003". Any
        /// count of parts other than three gives the fixed default, and non-numeric parts make
        /// Convert.ToInt32 throw.
        /// </summary>
        public static string standardDate(string dt)
        {
            String [] dts = dt.Split('/');
            int n = dts.Length;
            int mm, dd, yyyy;

            if (n != 3)
            {
                return "01/01/1900"; // default date (not _really_ good!)
            }

            mm = Convert.ToInt32(dts[0]);
            dd = Convert.ToInt32(dts[1]);
            yyyy = Convert.ToInt32(dts[2]);

            return String.Format("{0:00}/{1:00}/{2:0000}", mm, dd, yyyy);
        }

        /// <summary>
        /// Appends "\r\n" unless the line already ends with it. A single character always gets the
        /// terminator, and null or empty input returns "".
        /// </summary>
        public static string writeReturnTermLine(string line)
        {
            if (line == null || line.Length == 0)
            {
                return ""; // no string - no line terminator!
            }

            if (line.Length < 2)
            {
                return line + "\r\n";
            }


            string end = line.Substring(line.Length - 2);

            if (end.CompareTo("\r\n") != 0)
            {
                return line + "\r\n";
            }
            return line;
        }

        public static void setForm1Dirty(bool drt)
        {
            form1Dirty = drt;
        }
        public static bool getForm1Dirty()
        {
            return form1Dirty;
        }

        public static void setHeaderDirty(bool drt)
        {
            headerDirty = drt;
        }
        public static bool getHeaderDirty()
        {
            return headerDirty;
        }
    }
}
