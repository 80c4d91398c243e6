/*
 * A queue item that sends one or more files to the configured FTP server using the settings of one
 * DateiConfig. Every failure is turned into Retry, so the worker tries the same item again later.
 */
using System;
using OBVOVO.EZVTransfer.Core;
using  Core;

namespace OBVOVO.EZVTransfer.Service
{
    internal class FileTransferAction : IAction
    {
        private string[] _filenames;
        private UserConfig _config;
        private DateiConfig _fileConfig;

        /// <summary>
        /// All three arguments are required, but filenames may still be empty. The array reference
        /// is stored as passed.
        /// </summary>
        public FileTransferAction(UserConfig config, DateiConfig fileConfig, params string[] filenames)
        {
            if (filenames == null)
            {
                throw new ArgumentNullException("filenames");
            }

            if (config == null)
            {
                throw new ArgumentNullException("config");
            }

            if (fileConfig == null)
            {
                throw new ArgumentNullException("fileConfig");
            }

            _filenames = filenames;
            _config = config;
            _fileConfig = fileConfig;
        }

        public string[] Filenames
        {
            get { return _filenames; }
        }

        public ActionResult Run()
        {
            try
            {
                // A new FtpClientEx is built for every run from the server, user and password in
                // UserConfig.
                new FtpClientEx(_config.Server, _config.User, _config.Pwd).DateienSenden(_fileConfig, _filenames);
                Logger.Log("Files were successfully transfered: " + String.Join(", ", _filenames),
                           LL.Medium, LT.Info, Logger.FileTransferAction.EXECUTION, LC.ServiceFileTransferAction);

                return ActionResult.Success;
            }
            catch(TargetFileNotEmptyEx)
            {
                // TargetFileNotEmptyEx is retried without a log entry. Run never returns Abort.
                return ActionResult.Retry;

            }
            catch (Exception e)
            {
                // Any other exception is logged together with the file list and also yields Retry.
                Logger.Log(e, "Failed to transfer file(s): " + String.Join(", ", _filenames),
                           LL.Low, LT.Info, Logger.FileTransferAction.FTP_EXECUTION_ERROR,
                           LC.ServiceFileTransferAction);

                return ActionResult.Retry;
            }
        }

        /// <summary>
        /// Equal only to another FileTransferAction with the same number of paths, each equivalent
        /// by PathHelper and in the same order. EnqueueOnce relies on this to drop duplicates.
        /// </summary>
        public override bool Equals(object obj)
        {
            FileTransferAction other = obj as FileTransferAction;
            if (other == null)
            {
                return false;
            }

            if (_filenames.Length != other._filenames.Length)
            {
                return false;
            }

            for (int i = 0, t = _filenames.Length; i < t; i++)
            {
                if (!PathHelper.PathsAreEquivalent(_filenames[i], other._filenames[i]))
                {
                    return false;
                }
            }

            return true;
        }
    }
}
