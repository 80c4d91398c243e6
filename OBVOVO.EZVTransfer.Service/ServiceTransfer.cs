/*
 * Windows service that loads the user configuration, checks it, and puts an ExFSW on the folder of
 * every DateiConfig marked OrdnerUeberwachen. Files already present at start, and each file a
 * watcher reports complete, become FileTransferAction items in one ActionQueue. A background
 * worker runs that queue head first and retries a failed item with growing delays from
 * RetryCounter instead of moving on. A timer runs Reorg for configs that have Reorg set. Failed
 * startup checks end the process with a numeric exit code, and _lock keeps start, stop, watcher
 * callbacks and timer ticks from overlapping.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.ServiceProcess;
using System.Threading;
using OBVOVO.EZVTransfer.Core;

namespace OBVOVO.EZVTransfer.Service
{
    public class ServiceTransfer : ServiceBase
    {
        private const double INIT_REORG_INTERVALL = 1.8e+6; // 30 Minuten
        private const double REORG_INTERVAL = 8.64e+7; // 24 Stunden
        private const int FILE_EMPTY_RETRY_INTERVAL = 900000; // 15 Minuten

        private List<ExFSW> _watcher = new List<ExFSW>();
        
        private UserConfig _config;

        private System.Timers.Timer _timer;

        private ActionQueue _actionQueue;

        private Thread _workerThread;
        
        /// <summary>
        /// Written under _lock by OnStart and OnStop, and polled without the lock by DoWork and
        /// RestlessSleep to end the worker.
        /// </summary>
        private bool _isRunning;
        
        /// <summary>
        /// Monitor locks are reentrant, so the nested locks in deleteWatcher and createWatcher do
        /// not block a thread that already holds _lock.
        /// </summary>
        private object _lock = new object();
        private object _ftpLock = new object();

        private System.ComponentModel.IContainer components = null;

        public ServiceTransfer()
        {
            InitializeComponent();
            _timer = new System.Timers.Timer();
            // The first reorg runs 30 minutes after the timer starts. _timer_Elapsed switches the
            // interval to 24 hours after a run completes.
            _timer.Interval = INIT_REORG_INTERVALL;
            _timer.Elapsed += _timer_Elapsed;
        }

        protected override void OnStart(string[] args)
        {
            lock (_lock)
            {
                // Load is used on the first start, and Reload when an earlier start of this
                // instance already set _config. Abort ends the process, so nothing after it runs
                // when loading fails.
                if (!(_config == null ?
                        UserConfig.Load(UserConfig.SavePath) : 
                        UserConfig.Reload(UserConfig.SavePath)
                ))
                {
                    Logger.Log("Config konnte nicht geladen werden: " + UserConfig.SavePath, LL.Low,
                        LT.Error, Logger.ServiceTransfer.CONFIG_LOAD_ERROR, LC.ServiceManager);

                    this.Abort(202001);
                }

                _config = UserConfig.GetInstance();

                // Only emptiness is checked here; the server value is first used when an action
                // runs.
                if (_config.Server.Length < 1)
                {
                    Logger.Log("Ungültiges Zielsystem (FTP-Server)", LL.Low, LT.Warning,
                        Logger.ServiceTransfer.INVALID_TARGET_SERVER, LC.ServiceManager);

                    this.Abort(202002);
                }

                // A new queue on each start drops actions left from a previous run. It must exist
                // before createWatcher, which queues the files already in the watched folders.
                _actionQueue = new ActionQueue();
                _workerThread = new Thread(DoWork);
                _workerThread.IsBackground = true;
            
                createWatcher();

                // The flag must be true before the thread starts, or DoWork's loop ends at once.
                _isRunning = true;

                _workerThread.Start();
                
                startTimer();

                Logger.Log("Service successfully started", LL.Low, LT.Info,
                    Logger.ServiceTransfer.SERVICE_START, LC.ServiceManager
                );
            }

        }


        protected override void OnStop()
        {
            lock (_lock)
            {
                // Clearing the flag first lets DoWork and any RestlessSleep return within about
                // 100 ms of their next check.
                _isRunning = false;

                deleteWatcher();

                stopTimer();

                // An action in the middle of Run, such as an FTP transfer, does not see the flag.
                // After 2 s the thread is aborted.
                if (_workerThread.IsAlive && !_workerThread.Join(2000))
                {
                    _workerThread.Abort();
                }

                Logger.Log("Service stopped", LL.Low, LT.Info,
                        Logger.ServiceTransfer.SERVICE_STOP, LC.ServiceManager);
            }
        }

        private void DoWork()
        {
            // The counter is local to the worker, so escalation starts over with each service
            // start.
            RetryCounter repetitionCounter = new RetryCounter();

            while (_isRunning)
            {
                // Peek is used, not Dequeue, so the head stays queued until it succeeds. A failing
                // action holds back everything behind it and is rerun after the retry delay.
                IAction action = _actionQueue.Peek();
                if (action != null)
                {
                    switch (action.Run())
                    {
                        case ActionResult.Abort:
                            Logger.Log("Failed to execute task (result: abort). Exit", 
                                        LL.Low, LT.Info, Logger.ServiceTransfer.DO_WORK_ABORT, LC.ServiceManager);

                            Abort(202017);
                            break;
                        // The delay is read before Increment, so consecutive failures wait 30, 60
                        // and then 180 s, up to 3600 s. The logged attempt number is Count + 1.
                        case ActionResult.Retry:
                            Logger.Log(String.Format("Failed to execute task ({0}. attempt). Try again in {1} seconds.",
                                       repetitionCounter.Count + 1, repetitionCounter.Delay),
                                       LL.Low, LT.Warning, Logger.ServiceTransfer.DO_WORK_ABORT, LC.ServiceManager);

                            RestlessSleep(repetitionCounter.Delay);
                            repetitionCounter.Increment();
                            break;
                        case ActionResult.Success:
                            // Success removes the head and resets the counter, so the next
                            // action's first failure waits 30 s again.
                            _actionQueue.Dequeue();
                            repetitionCounter.Reset();
                            break;
                        default:
                            throw new InvalidOperationException();
                    }
                }

                // A one-second pause on every loop, which is the polling interval while the queue
                // is empty.
                RestlessSleep(1);
            }
        }

        /// <summary>
        /// Polls every 100 ms until a tick deadline, returning early once _isRunning is false, so
        /// even a 3600 s retry wait does not hold up OnStop. 3600 s is 36,000,000,000 ticks,
        /// computed as long.
        /// </summary>
        private void RestlessSleep(int secondsTimeout)
        {
            long ticks = DateTime.Now.Ticks + secondsTimeout * TimeSpan.TicksPerSecond;
            while (_isRunning && DateTime.Now.Ticks < ticks)
            {
                Thread.Sleep(100);
            }
        }

        /// <summary>
        /// Stops the watchers, ignoring any exception, then ends the whole process with code as its
        /// exit code. It never returns to the caller.
        /// </summary>
        private void Abort(int code)
        {
            try
            {
                deleteWatcher();
            }
            catch
            {
            }

            Environment.Exit(code);
        }

        private void deleteWatcher()
        {
            lock (_lock)
            {
                foreach (ExFSW watcher in _watcher)
                {
                    // Setting this false through ExFSW also aborts the watcher's worker thread
                    // before the watcher is disposed.
                    watcher.EnableRaisingEvents = false;
                    watcher.Dispose();
                }

                _watcher.Clear();
            }
        }

        private void createWatcher()
        {
            lock (_lock)
            {
                List<DateiConfig> fileConfigs = _config.DateiConfigs;
                {
                    DateiConfig fileConfig1, fileConfig2;
                    int i, j;
                    int count = fileConfigs.Count;

                    // Each watching config goes through the checks below, and the first failed
                    // check exits the process through Abort. A watcher is created only when all
                    // checks pass.
                    for (i = 0; i < count; i++)
                    {
                        fileConfig1 = fileConfigs[i];

                        // für diese Datei soll der Ordner überwacht werden
                        if (fileConfig1.OrdnerUeberwachen)
                        {
                            if (!Directory.Exists(fileConfig1.Sicherungsordner))
                            {
                                Logger.Log("Sicherungsverzeichnis existiert nicht: " +
                                    fileConfig1.Sicherungsordner, LL.Low, LT.Warning,
                                    Logger.ServiceTransfer.BACKUP_FOLDER_MISSING, LC.ServiceManager);

                                Abort(202007);
                            }

                            if (!Directory.Exists(fileConfig1.UeberwachterOrdner))
                            {
                                Logger.Log("Zu überwachendes Verzeichnis existiert nicht: " +
                                    fileConfig1.UeberwachterOrdner, LL.Low, LT.Warning,
                                    Logger.ServiceTransfer.WATCH_FOLDER_MISSING, LC.ServiceManager);

                                Abort(202008);
                            }

                            if (PathHelper.PathsAreEquivalent(fileConfig1.UeberwachterOrdner,
                                    fileConfig1.Sicherungsordner)
                                )
                            {
                                Logger.Log("Überwachter Ordner = Sicherungsordner", LL.Low, LT.Warning,
                                    Logger.ServiceTransfer.WATCH_FOLDER_EQ_BACKUP_FOLDER, LC.ServiceManager);

                                Abort(202009);
                            }

                            // prüfe ob die zu überwachenden Verzeichnisse eines Eintrags
                            // nicht schon von einem anderem DateiConfig-Eintrag bearbeitet wird
                            for (j = 0; j < count; j++)
                            {
                                // Every other watching config is compared, so two configs that
                                // DateiConfig.UeberwachungIdentisch reports as identical stop the
                                // startup.
                                if (i != j)
                                {
                                    fileConfig2 = fileConfigs[j];
                                    if (fileConfig2.OrdnerUeberwachen &&
                                        DateiConfig.UeberwachungIdentisch(fileConfig1, fileConfig2)
                                        )
                                    {
                                        Logger.Log("Überwachung schon vorhanden.", LL.Low, LT.Warning,
                                            Logger.ServiceTransfer.ALREADY_WATCHED, LC.ServiceManager);

                                        Abort(202010);
                                    }
                                }
                            }

                            ExFSW watcher = new ExFSW();
                            watcher.Path = fileConfig1.UeberwachterOrdner;
                            watcher.Tag = fileConfig1;
                            // Tag lets watcher_Change find this config from the sender. The filter
                            // keeps only files ending in the config's Dateityp; Dateityp txt, for
                            // example, gives *.txt.
                            watcher.Filter = "*." + fileConfig1.Dateityp;

                            watcher.CreatedComplete += watcher_Change;
                            watcher.RenamedComplete += watcher_Change;
                            watcher.ChangedComplete += watcher_Change;

                            watcher.EnableRaisingEvents = true;

                            _watcher.Add(watcher);

                            // Files already in the folder when watching starts are queued as a
                            // single batch action holding all their paths.
                            string[] fileNames = Directory.GetFiles(fileConfig1.UeberwachterOrdner,
                                "*." + fileConfig1.Dateityp);
                            
                            if (fileNames != null && fileNames.Length > 0)
                            {
                                _actionQueue.Enqueue(new FileTransferAction(_config, fileConfig1, fileNames));
                            }
                        }
                    }
                }
            }
        }

        private void startTimer()
        {
            // The timer starts only if at least one config has Reorg. Its Interval is not reset
            // here, so after a restart that follows an earlier reorg the next run comes 24 hours
            // later.
            foreach (DateiConfig dateiConfig in _config.DateiConfigs)
            {
                if (dateiConfig.Reorg)
                {
                    _timer.Start();
                    break;
                }
            }
        }

        private void stopTimer()
        {
            _timer.Stop();
        }

        /// <summary>
        /// Runs on the raising ExFSW's worker thread once the file could be opened exclusively. A
        /// file removed before the Exists check is not queued.
        /// </summary>
        private void watcher_Change(object sender, FileSystemEventArgs e)
        {
            lock (_lock)
            {
                Logger.Log("Dateiänderung: " + e.FullPath, 
                    LL.Low, LT.Info, Logger.ServiceTransfer.WATCHER_CHANGE, LC.ServiceManager);
            
                if (File.Exists(e.FullPath))
                {
                    DateiConfig config = (DateiConfig)((ExFSW)sender).Tag;

                    // EnqueueOnce skips the path if an equal single-file action is still waiting,
                    // including one being retried at the head.
                    _actionQueue.EnqueueOnce(new FileTransferAction(_config, config, e.FullPath));
                }
            }
        }

        /// <summary>
        /// System.Timers.Timer raises this on a thread-pool thread. Holding _lock keeps it from
        /// overlapping OnStart, OnStop and watcher callbacks.
        /// </summary>
        private void _timer_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            lock (_lock)
            {
                try
                {
                    Logger.Log("Starte Reorg", LL.Low, LT.Info,
                        Logger.ServiceTransfer.REORG_START, LC.ServiceManager);

                    foreach (DateiConfig dateiConfig in _config.DateiConfigs)
                    {
                        if (dateiConfig.Reorg)
                        {
                            Reorg reorg = new Reorg(dateiConfig);
                            reorg.Fertig += reorg_Fertig;
                            // The cutoff is now minus ReorgLimit days. For example, ReorgLimit 30
                            // on a run at noon gives noon 30 days earlier.
                            reorg.Start(DateTime.Now.Subtract(TimeSpan.FromDays(dateiConfig.ReorgLimit)));
                        }
                    }

                    Logger.Log("Reorg beendet", LL.Low, LT.Info,
                        Logger.ServiceTransfer.REORG_FINISH, LC.ServiceManager);

                    // Reached only when nothing threw, so a failing first run keeps the 30-minute
                    // interval and is tried again sooner.
                    _timer.Interval = REORG_INTERVAL;
                }
                catch (Exception ex)
                {
                    Logger.Log(ex, "Failed to execute reorganisation", Logger.ServiceTransfer.REORG_ERROR,
                        LC.ServiceManager);
                }
            }
        }

        private void reorg_Fertig(object sender, Reorg.FertigEventArgs e)
        {
            Logger.Log(e.Message, LL.Low, LT.Info, Logger.ServiceTransfer.REORG_RESULT, LC.ServiceManager);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// AutoLog false stops ServiceBase writing its own start and stop entries to the event log.
        /// CanShutdown and CanPauseAndContinue false mean the service gets no shutdown, pause or
        /// continue notifications.
        /// </summary>
        private void InitializeComponent()
        {
            this.AutoLog = false;
            this.CanHandlePowerEvent = false;
            this.CanPauseAndContinue = false;
            this.CanShutdown = false;
            this.ServiceName = "ServiceTransfer";
        }
    }
}
