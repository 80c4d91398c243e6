/*
 * Extends FileSystemWatcher so that listeners hear about a file only once it can be opened
 * exclusively. The base Created, Changed and Renamed handlers only log and append to the shared
 * _queue list. A worker thread, started through the EnableRaisingEvents setter, walks that list
 * and tries an exclusive open on each entry. On success it removes the entry and raises
 * CreatedComplete, ChangedComplete or RenamedComplete on that thread. Entries whose file has
 * vanished are dropped, locked ones stay for the next pass, and other errors go to OnError.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Threading;
using OBVOVO.EZVTransfer.Core;
using System.ComponentModel;

namespace OBVOVO.EZVTransfer.Service
{
    public class ExFSW : FileSystemWatcher
    {
        public delegate void CompleteHandler(object sender, FileSystemEventArgs e);
        public event CompleteHandler CreatedComplete;
        public event CompleteHandler ChangedComplete;
        public event CompleteHandler RenamedComplete;

        /// <summary>
        /// Pending events shared by the watcher callbacks and the worker thread. An entry stays
        /// here until its file opens or disappears.
        /// </summary>
        List<FileSystemEventArgs> _queue = new List<FileSystemEventArgs>();

        Thread _thread;
        bool _run;
        int _sleep = 2000;
        object _tag;

        public ExFSW()
        {
            _addEvents();
        }

        public ExFSW(string path)
            : base(path)
        {
            _addEvents();
        }

        public ExFSW(string path, string filter)
            : base(path, filter)
        {
            _addEvents();
        }

        /// <summary>
        /// This property is declared with new, not override, so the worker thread is started or
        /// aborted only when it is set through an ExFSW reference. Through a FileSystemWatcher
        /// reference the setter reaches only the base.
        /// </summary>
        public new bool EnableRaisingEvents
        {
            set
            {
                // _run must be set before the thread starts, because _watch loops only while it is
                // true. Enabling twice replaces the running worker rather than adding a second
                // one.
                _run = value;
                if (value)
                {
                    if (_thread != null && _thread.IsAlive)
                    {
                        _thread.Abort();
                    }

                    _thread = new Thread(_watch);
                    // A foreground thread keeps the process alive while it runs, until setting
                    // this property to false aborts it.
                    _thread.IsBackground = false;
                    _thread.Start();
                }
                else if (_thread != null && _thread.IsAlive)
                {
                    _thread.Abort();
                }
                base.EnableRaisingEvents = value;
            }
            get { return base.EnableRaisingEvents; }
        }

        /// <summary>
        /// Returns a copy taken under the lock, or null rather than an empty array when nothing is
        /// pending.
        /// </summary>
        public FileSystemEventArgs[] FileQueue
        {
            get
            {
                FileSystemEventArgs[] r = null;
                lock (_queue)
                {
                    if (_queue.Count > 0)
                    {
                        r = new FileSystemEventArgs[_queue.Count];
                        _queue.CopyTo(r);
                    }
                }

                return r;
            }
        }

        public int SleepDuration
        {
            set
            {
                if (value < 1)
                {
                    throw new ArgumentException("SleepDuration darf nicht kleiner als eins sein.", "SleepDuration");
                }

                _sleep = value;
            }
            get { return _sleep; }
        }

        public object Tag
        {
            set { _tag = value; }
            get { return _tag; }
        }

        private void _addEvents()
        {
            Changed += _changed;
            Renamed += _renamed;
            Created += _created;
            Error += _error;
        }
        
        private void _watch()
        {
            int i, t;
            FileSystemEventArgs entry;
            // The per-entry wait in milliseconds is read once when the thread starts. For example,
            // WatchDelay 2 with three pending entries makes one pass last at least 6 s before the
            // pause set by SleepDuration.
            int delay = UserConfig.GetInstance().WatchDelay * 1000;
            while (_run)
            {
                // t snapshots the count, so entries added during a pass wait for the next pass.
                // Each removal below decrements both i and t, so the entry that shifts into slot i
                // is not skipped.
                for (i = 0, t = _queue.Count; i < t; i++)
                {
                    Thread.Sleep(delay);
                    lock (_queue)
                    {
                        entry = _queue[i];
                    }
                    try
                    {
                        // Opening with FileShare.None fails with IOException while any other
                        // handle is open, and that failure is the completeness test. The handle is
                        // closed at once.
                        File.Open(entry.FullPath, FileMode.Open, FileAccess.Read, FileShare.None).Close();

                        lock (_queue)
                        {
                            _queue.RemoveAt(i); i--; t--;
                        }

                        Logger.Log(String.Format("fire complete event [{0}] for {1}", entry.ChangeType, entry.FullPath),
                                   1, LC.ServiceExFSW);

                        // Deleted events are never queued, so only these three types arrive here.
                        // The handlers run on this worker thread.
                        switch (entry.ChangeType)
                        {
                            case WatcherChangeTypes.Changed:
                                if (this.ChangedComplete != null)
                                {
                                    this.ChangedComplete(this, entry);
                                }

                                break;

                            case WatcherChangeTypes.Created:
                                if (this.CreatedComplete != null)
                                {
                                    this.CreatedComplete(this, entry);
                                }

                                break;

                            case WatcherChangeTypes.Renamed:
                                if (this.RenamedComplete != null)
                                {
                                    this.RenamedComplete(this, entry);
                                }

                                break;
                        }
                    }
                    catch (FileNotFoundException e)
                    {
                        // FileNotFoundException derives from IOException and so has to be caught
                        // before it. The entry of the vanished file is removed.
                        Logger.Log(e, "file not found: " + entry.FullPath, LL.High, LT.Info,
                            Logger.ExFSW.FILE_NOT_FOUND, LC.ServiceExFSW);

                        lock (_queue)
                        {
                            _queue.RemoveAt(i); i--; t--;
                        }
                    }
                    catch (IOException e)
                    {
                        // A locked file keeps its entry and i is not changed, so the file is tried
                        // again on the next pass.
                        Logger.Log(e, "cannot access file: " + entry.FullPath, LL.High, LT.Info,
                            Logger.ExFSW.IO_EXCEPTION, LC.ServiceExFSW);
                    }
                    catch (Exception e)
                    {
                        // Other failures leave the entry queued and are reported through the base
                        // Error event, which also reaches _error.
                        Logger.Log(e, Logger.ExFSW.GENERAL_ERROR, LC.ServiceExFSW);
                        OnError(new ErrorEventArgs(e));
                    }
                }
                
                Thread.Sleep(_sleep);
            }
        }

        private void _created(object sender, FileSystemEventArgs e)
        {
            Logger.Log("*ExFSW._created(): " + e.FullPath, LL.High, LT.Info,
                       Logger.ExFSW.CREATED, LC.ServiceExFSW);

            lock (_queue)
            {
                _queue.Add(e);
            }
        }

        private void _changed(object sender, FileSystemEventArgs e)
        {
            Logger.Log("*ExFSW._changed(): " + e.FullPath, LL.High, LT.Info,
                       Logger.ExFSW.CHANGED, LC.ServiceExFSW);

            lock (_queue)
            {
                // A Changed event is skipped when an entry with the same path and change type is
                // already pending, so a file written in many chunks yields one ChangedComplete.
                foreach (FileSystemEventArgs queued in _queue)
                {
                    if (e.FullPath == queued.FullPath && e.ChangeType == queued.ChangeType)
                    {
                        return;
                    }
                }

                _queue.Add(e);
            }
        }

        private void _renamed(object sender, RenamedEventArgs e)
        {
            Logger.Log("*ExFSW._renamed(), Old=" + e.OldFullPath + ", New=" + e.FullPath, LL.High,
                       LT.Info, Logger.ExFSW.RENAMED, LC.ServiceExFSW);

            lock (_queue)
            {
                // The rename is stored as a plain Renamed entry built from the new path's folder
                // and the new name. RenamedComplete therefore reports only where the file now is.
                _queue.Add(
                    new FileSystemEventArgs(WatcherChangeTypes.Renamed, new FileInfo(e.FullPath).DirectoryName, e.Name));
            }
        }

        private void _error(object sender, ErrorEventArgs e)
        {
            Exception ex = e.GetException();
            string info = "Error from FileSystemWatcher";
            
            // For a Win32Exception the native and HRESULT codes are added to the logged text. The
            // error is only logged, and nothing is stopped here.
            if (ex is Win32Exception)
            {
                Win32Exception win32Ex = (Win32Exception)ex;
                info += "(nativeErrorCode=" + win32Ex.NativeErrorCode;
                info += ", errorCode=" + win32Ex.ErrorCode + ")";
            }
            Logger.Log(ex,
                        info,
                        LL.Low, LT.Error,
                        Logger.ExFSW.ON_ERROR, LC.ServiceExFSW);
        }
    }
}
