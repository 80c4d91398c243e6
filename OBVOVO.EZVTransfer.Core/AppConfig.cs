/*
 * Holds an application password that is written to XML under the root "ezv" as the encrypted "pwd"
 * element, while code reads and writes the plain text through Pwd. It also provides the fixed
 * application name and two timestamp formats for backup folder names.
 */
using System.Xml.Serialization;

namespace OBVOVO.EZVTransfer.Core
{
    [XmlRoot("ezv")]
    public class AppConfig : Serializer
    {
        /// <summary>
        /// Konstruktor für den Serializer, der zwingend nötig ist.
        /// </summary>
        private AppConfig()
        {
        }

        /// <summary>Enthält das Passwort.</summary>
        [XmlElement("pwd")]
        public string CryptPwd
        {
            // Each read encrypts again with a fresh random IV, so the serialized text differs on
            // every save even when the password is unchanged.
            get { return Crypt.Encode(_pwd, STDKEY); }
            set
            {
                if (value == null)
                {
                    // A null value only logs and keeps the previous password.
                    Logger.Log("CryptPwd = [null]", LL.Low, LT.Error, 7, LC.CoreCrypt);
                }
                else
                {
                    // Decode returns "" when it fails, so an unreadable value leaves an empty
                    // password.
                    _pwd = Crypt.Decode(value, STDKEY);
                }
            }
        }

        /// <summary>Enthält das unverschlüsselte Passwort.</summary>
        [XmlIgnore]
        public string Pwd
        {
            get { return _pwd; }
            // Null is stored as "", so Encode always receives a string.
            set { _pwd = value ?? ""; }
        }

        private string _pwd = "";

        private const string STDKEY = "PLACEHOLDER_APP_CONFIG_KEY";

        public static string AppName
        {
            get { return "EZVTransfer"; }
        }

        // für den backup-Ordner
        public static string BackupDateTimeFormat
        {
            // This yields a 14-digit stamp that sorts in time order.
            get { return "yyyyMMddHHmmss"; }
        }

        // für den backup-Ordner
        public static string BackupDateFormat
        {
            get { return "yyyyMMdd"; }
        }
    }
}
