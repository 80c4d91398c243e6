using System.Xml.Serialization;

namespace OBVOVO.EZVTransfer.Core
{
    /// <summary>
    /// Ort des Protokolleintrags.
    /// </summary>
    public enum LC : short
    {
        /// <summary>
        /// Keine Angabe
        /// </summary>
        None = 0,

        /// <summary>
        /// DLL: EZVTransfer Core
        /// </summary>
        CoreConfig = 101,

        /// <summary>
        /// DLL: EZVTransfer Core
        /// </summary>
        CoreCrypt = 102,

        /// <summary>
        /// DLL: EZVTransfer Core
        /// </summary>
        CorePathHelper = 103,

        /// <summary>
        /// DLL: EZVTransfer Core
        /// </summary>
        CoreSerializer = 104,

        /// <summary>
        /// DLL: EZVTransfer Core
        /// </summary>
        CoreFtpClient = 105,

        /// <summary>
        /// DLL: EZVTransfer Core
        /// </summary>
        CoreFtpClientEx = 106,

        /// <summary>
        /// DLL: EZVTransfer Core
        /// </summary>
        CoreReorg = 107,

        /// <summary>
        /// DLL: EZVTransfer Core, Dateisystem (Sicherungsordner)
        /// </summary>
        FILESYSTEM = 108,



        /// <summary>
        /// AUSGABE EXE: EZVTransferServiceEx.exe, Modul: ExFileSystemWatcher
        /// </summary>
        ServiceExFSW = 201,

        /// <summary>
        /// AUSGABE EXE: EZVTransferServiceEx.exe, Modul: ManagerInstance
        /// </summary>
        ServiceManager = 202,

        /// <summary>
        /// AUSGABE EXE: EZVTransferServiceEx.exe, Modul: FileTransferAction
        /// </summary>
        ServiceFileTransferAction = 203,



        /// <summary>
        /// AUSGABE EXE: EZVTransferConfig.exe, Modul: ConfigView
        /// </summary>
        ConfigForm = 301,

        /// <summary>
        /// AUSGABE EXE: EZVTransferTransfer.exe, Modul: TransferControl
        /// </summary>
        TransferForm = 401,

        /// <summary>
        /// Ausgabe EXE: EZVTransferReorg.exe, Modul: Reorg
        /// </summary>
        ReorgForm = 402,

        /// <summary>
        /// DLL: EZVTransfer.UI.WinForms
        /// </summary>
        CoreGUIConfigControl = 501,
    }

    /// <summary>
    /// Die Priorität des Protkolleintrags.<para />
    /// Anmerkung: Der XML-Enumeration-Wert wird für die Prüfung des Configs ausgelesen.
    /// </summary>
    public enum LL : int
    {
        /// <summary>
        /// Sehr gering (Stufe 0)
        /// </summary>
        [XmlEnum(Name = "low")]
        Low = 0,

        /// <summary>
        /// Mittel (Stufe 1)
        /// </summary>
        [XmlEnum(Name = "medium")]
        Medium = 1,
        /// <summary>
        /// Sehr hoch (Stufe 2)
        /// </summary>
        [XmlEnum(Name = "high")]
        High = 2,

        /// <summary>
        /// Mittel (Stufe 1)
        /// </summary>
        [XmlEnum(Name = "default")]
        Default = 1,
    }

    /// <summary>
    /// Typ des Protokolleintrags.
    /// </summary>
    public enum LT : int
    {
        /// <summary>
        /// Fehler
        /// </summary>
        Error = 1,

        /// <summary>
        /// Warning
        /// </summary>
        Warning = 2,

        /// <summary>
        /// Info
        /// </summary>
        Info = 4,
    }

    /// <summary>
    /// Ereignis-IDs des FTP-Clients (FtpClientEx).
    /// </summary>
    public enum LE : int
    {
        /// <summary>
        /// These values are passed to EventLog.WriteEntry as event IDs. FtpClientEx also logs a raw
        /// ID 2 for a non-empty target, which is not listed here.
        /// </summary>
        FTP_SIZE_CHECK_BEFORE_SENDING = 1,
        /// <summary>
        /// Logged when the size check temp file cannot be deleted. Sending continues.
        /// </summary>
        OPERATION_OVERHEAD = 3,
        /// <summary>
        /// Logged when packing the files fails. The rethrown exception keeps only the message text.
        /// </summary>
        OPERATION_FINAL = 4,
        /// <summary>
        /// Logged when a file cannot be moved or copied to the backup folder. The exception is then
        /// rethrown.
        /// </summary>
        FILE_SAVE = 5
    }
}
