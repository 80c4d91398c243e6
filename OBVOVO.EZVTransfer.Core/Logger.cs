/*
 * Writes messages, exceptions and stack traces to the Windows event log under a fixed source name,
 * filtered by a level threshold. All public Log overloads fill in defaults and pass through _log,
 * which builds the entry text and writes it only when the entry's level is at or below
 * MinLogLevel. Exception entries list the exception and its chain of inner exceptions; error
 * entries without an exception get the current stack trace instead. UnhandledException can be
 * attached as a thread-exception handler and routes the exception into the same path. The nested
 * classes only hold event ID constants.
 */
using System;
using System.Diagnostics;
using System.Text;
using System.Threading;

namespace OBVOVO.EZVTransfer.Core
{
    public static class Logger
    {
        /// <summary>
        /// Used both as the event source name registered in the static constructor and as the
        /// source for every written entry.
        /// </summary>
        private const string _LOG_NAME = "EZV";

        private const LL _DEF_LVL = LL.Medium;
        private const LT _DEF_TYPE = LT.Info;
        private const int _DEF_ID = 0;
        private const LC _DEF_CAT = LC.None;

        private static LL _minLevel;
        /// <summary>
        /// Guard flag for UnhandledException; it is true only while that handler is logging.
        /// </summary>
        private static bool _unhandled;

        private static readonly string _NL;

        private static string _source;

        static Logger()
        {
            _minLevel = LL.Medium;
            _unhandled = false;

            _NL = Environment.NewLine;

            _source = _LOG_NAME;
            // A failure to check for or create the event source is swallowed, so loading the class
            // never throws; later writes then fail inside _log and return false.
            try
            {
                if (!EventLog.Exists(_LOG_NAME))
                    EventLog.CreateEventSource(_LOG_NAME, _LOG_NAME);
            }
            catch
            { }
        }

        public static LL MinLogLevel
        {
            get { return _minLevel; }
            set
            {
                // Any value outside 0 to LL.High falls back to LL.Medium instead of throwing.
                if (value >= 0 && value <= LL.High)
                    _minLevel = value;
                else
                    _minLevel = LL.Medium;
            }
        }

        // Muss gesetzt werden, an die aktuelle App
        public static string Source
        {
            get { return _source; }
            set
            {
                if (value == null)
                    throw new ArgumentNullException("Source");
                _source = value;
            }
        }

        public static bool Log(string msg)
        {
            return _log(null, msg, _DEF_LVL, _DEF_TYPE, _DEF_ID, _DEF_CAT);
        }

        /// <summary>
        /// The overloads that take an exception and no level use LL.Low and, unless given a type,
        /// LT.Error; the message-only overloads without a level use LL.Medium and LT.Info.
        /// </summary>
        public static bool Log(Exception e)
        {
            return _log(e, null, LL.Low, LT.Error, _DEF_ID, _DEF_CAT);
        }

        public static bool Log(string msg, int id, LC cat)
        {
            return _log(null, msg, _DEF_LVL, _DEF_TYPE, id, cat);
        }

        public static bool Log(Exception e, int id, LC cat)
        {
            return _log(e, null, LL.Low, LT.Error, id, cat);
        }

        public static bool Log(Exception e, string msg)
        {
            return _log(e, msg, LL.Low, LT.Error, _DEF_ID, _DEF_CAT);
        }

        public static bool Log(Exception e, string msg, int id, LC cat)
        {
            return _log(e, msg, LL.Low, LT.Error, id, cat);
        }

        public static bool Log(Exception e, LT type, LC cat)
        {
            return _log(e, null, LL.Low, type, _DEF_ID, cat);
        }

        public static bool Log(Exception e, string msg, LT type, LC cat)
        {
            return _log(e, msg, LL.Low, type, _DEF_ID, cat);
        }

        public static bool Log(string msg, LL lvl, LT type, int id, LC cat)
        {
            return _log(null, msg, lvl, type, id, cat);
        }

        public static bool Log(Exception e, LL lvl, LT type, int id, LC cat)
        {
            return _log(e, null, lvl, type, id, cat);
        }

        public static bool Log(Exception e, string msg, LL lvl, LT type, int id, LC cat)
        {
            return _log(e, msg, lvl, type, id, cat);
        }

        /// <summary>
        /// Returns false when there is nothing to write or when the event log write throws, and
        /// true otherwise, including when the entry is filtered out by its level.
        /// </summary>
        private static bool _log(Exception e, string msg, LL lvl, LT type, int id, LC cat)
        {
            StringBuilder buf = new StringBuilder();

            if (msg != null)
                buf.Append(msg);

            // The exception text is added only when the level passes the threshold; a filtered
            // exception of type LT.Error falls through to the stack trace branch below.
            if (e != null && lvl <= _minLevel)
            {
                if (msg != null)
                    buf.Append(_NL + _NL);
                _exceptionToString(e, buf, 10);
            }
            else if (type == LT.Error)
            {
                if (msg != null)
                    buf.Append(_NL + _NL);
                buf.Append("*StackTrace [").Append(_NL);
                // StackTrace(true) captures the frames of this call chain with file and line data
                // where available.
                buf.Append(new StackTrace(true).ToString()).Append(_NL).Append("]");
                // Forcing LL.Low here makes the level check below use LL.Low for every error entry
                // that reaches this branch.
                lvl = LL.Low;
            }

            if (buf.Length < 1)
                return false;

            if (lvl <= _minLevel)
            {
                try
                {
                    // The cast relies on LT values matching EventLogEntryType values, and the
                    // category is passed as a short event category number.
                    EventLog.WriteEntry(_LOG_NAME, buf.ToString(), (EventLogEntryType)type, id, (short)cat);
                }
                catch
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Starting at 10, the calls run with 10, 9, down to 0, so at most 11 exceptions of the
        /// inner chain are written, one per line as type name and message.
        /// </summary>
        private static void _exceptionToString(Exception e, StringBuilder buf, int maxRecursion)
        {
            // Selbstbestimmter Exception-Name
            buf.Append(e.GetType().Name);
            buf.Append(": ");
            buf.Append(e.Message);
            buf.Append(_NL);

            // Und hier noch die innere Exception, falls vorhanden
            e = e.InnerException;
            if (e != null && maxRecursion > 0)
                _exceptionToString(e, buf, maxRecursion - 1);
        }

        public static void UnhandledException(Object sender, ThreadExceptionEventArgs e)
        {
            // A second call while the first is still logging returns at once, which stops
            // recursion if logging itself raises a thread exception.
            if (_unhandled)
                return; // In Endlosschleife geraten? Abbrechen.

            _unhandled = true;
            _log(e.Exception, null, LL.Low, LT.Error, _DEF_ID, _DEF_CAT);
            _unhandled = false;
        }

        #region Ereignis-IDs des Dienstes

        /// <summary>IDs des Moduls ExFSW (EZVTransferServiceEx.exe).</summary>
        public static class ExFSW
        {
            /// <summary>
            /// Event IDs passed as the id argument of Log, grouped per module; the same numbers are
            /// reused across groups.
            /// </summary>
            public const int FILE_NOT_FOUND = 2;
            public const int IO_EXCEPTION = 3;
            public const int GENERAL_ERROR = 4;
            public const int CREATED = 5;
            public const int CHANGED = 6;
            public const int RENAMED = 7;
            public const int ON_ERROR = 8;
        }

        /// <summary>IDs des Moduls FileTransferAction (EZVTransferServiceEx.exe).</summary>
        public static class FileTransferAction
        {
            public const int EXECUTION = 1;
            public const int FTP_EXECUTION_ERROR = 2;
        }

        /// <summary>IDs des Moduls ServiceTransfer (EZVTransferServiceEx.exe), wo vorhanden gleich dem Exit-Code 2020NN.</summary>
        public static class ServiceTransfer
        {
            public const int CONFIG_LOAD_ERROR = 1;
            public const int INVALID_TARGET_SERVER = 2;
            public const int SERVICE_START = 3;
            public const int SERVICE_STOP = 4;
            public const int WATCHER_CHANGE = 5;
            public const int REORG_START = 6;
            public const int BACKUP_FOLDER_MISSING = 7;
            public const int WATCH_FOLDER_MISSING = 8;
            public const int WATCH_FOLDER_EQ_BACKUP_FOLDER = 9;
            public const int ALREADY_WATCHED = 10;
            public const int REORG_FINISH = 11;
            public const int REORG_ERROR = 12;
            public const int REORG_RESULT = 13;
            /// <summary>
            /// Values 14 to 16 are not assigned in this group.
            /// </summary>
            public const int DO_WORK_ABORT = 17;
        }

        #endregion
    }
}
