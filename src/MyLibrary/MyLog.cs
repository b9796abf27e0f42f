using System.IO;
using System.Text;

namespace MyLibrary
{
    /// <summary>
    /// Log state persists across calls. UNINIT is the default, so writes made before open are
    /// dropped silently.
    /// </summary>
    public static class MyLog
    {
        /// <summary>
        /// Private members.
        /// </summary>
        private static FileStream fs;
        private enum LogState
        {
            UNINIT,
            OFF,
            ERROR,
            OK
        }
        private static LogState logstate;

        // Open the log file and make it ready to receive messages.
        
        public static void open()
        { // Normally we want the actual program
            // to call this method with another name.
            open("log.txt");
        }
        
        /// <summary>
        /// File.Create truncates any existing file of that name.
        /// </summary>
        public static void open(string fname)
        {
            if (logstate == LogState.OFF)
            { // If explicitly turned off, don't try to reopen!
                return;
            }

            try
            {
                fs = File.Create(fname);
            }
            catch
            {
                // A failed create leaves the log OFF for the rest of the run, because open returns
                // early in that state and never retries.
                logstate = LogState.OFF;
                return;
            }
            logstate = LogState.OK;
        }

        public static void WriteLine(string line)
        {
            if (logstate != LogState.OK)
            { // Quit now if the log file is not operating.
                return;
            }

            AddText(fs, line);
            AddText(fs, "\r\n");

            // Flushing after every line puts each message on disk immediately, at the cost of one
            // flush per call.
            fs.Flush(); // Don't keep any messages if program fails
        }

        public static void Write(string line)
        {
            if (logstate != LogState.OK)
            { // Quit now if the log file is not operating.
                return;
            }

            AddText(fs, line);

            fs.Flush(); // Don't keep any messages if program fails
        }

        public static void Close()
        {
            if (logstate != LogState.OK)
            { // Quit now if the log file is not operating.
                return;
            }

            fs.Close();
            // Back to UNINIT rather than OFF, so a later open can create the file again.
            logstate = LogState.UNINIT;
        }

        public static bool getLogOpen()
        {
            return (logstate == LogState.OK);
        }

        public static bool getLogOff()
        {
            return (logstate == LogState.OFF);
        }

        private static void AddText(FileStream fs, string value)
        {
            if (value == null || value.Length < 1)
            { // Nothing to do!
                return;
            }

            if (logstate != LogState.OK)
            { // Quit now if the log file is not operating.
                return;
            }
            // GetBytes writes no byte-order mark even with true; the flag only affects
            // GetPreamble.
            byte[] data = new UTF8Encoding(true).GetBytes(value);
            fs.Write(data, 0, data.Length);           	
        }
    }
}
