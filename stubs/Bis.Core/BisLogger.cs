// Stand-in for the platform's logger (Bis.Core), which cannot be had here. It writes each
// message as one line to standard error, prefixed with its level.
using System;

namespace Bis.Core
{
    public class BisLogger
    {
        private static BisLogger _Instance = new BisLogger();

        public static BisLogger Instance
        {
            get { return _Instance; }
        }

        public void WriteNormal(string format, params object[] args)
        {
            Write("NORMAL", format, args);
        }

        public void WriteWarning(string format, params object[] args)
        {
            Write("WARNING", format, args);
        }

        public void WriteError(string format, params object[] args)
        {
            Write("ERROR", format, args);
        }

        private void Write(string level, string format, object[] args)
        {
            Console.Error.WriteLine("{0}: {1}", level, string.Format(format, args));
        }
    }
}
