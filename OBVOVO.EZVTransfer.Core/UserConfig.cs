/*
 * Per-user settings, stored as XML with the root "ezv": server, login, encrypted password,
 * language, log level, timeouts and the list of DateiConfig entries. One shared instance lives in
 * a static field. Load fills it once under a lock, Reload replaces it, and GetInstance returns it,
 * so one of the first two must run before GetInstance is used. When the file is missing or cannot
 * be deserialized, the instance becomes a default object and the call returns false. Setters turn
 * null into "" or an empty list and clamp or replace values that are out of range.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Xml.Serialization;

namespace OBVOVO.EZVTransfer.Core
{
   [XmlRoot("ezv")]
   public class UserConfig : Serializer
   {
      /// <summary>
      /// The field is assigned only inside the lock in Reload.
      /// </summary>
      private static UserConfig _instance;

      private static readonly object _lock = new object();

      /// <summary>
      /// Konstruktor für den Serializer, der zwingend nötig ist.
      /// </summary>
      private UserConfig()
      {
      }
      
      [XmlElement("language")]
      public string Sprache
      {
         get { return _sprache; }
         set { _sprache = value ?? ""; }
      }

      private string _sprache = "";

      [XmlElement("delete_old_files")]
      public bool AlteDateienLoeschen
      {
         get { return _alteDateienLoeschen; }
         set { _alteDateienLoeschen = value; }
      }

      /// <summary>
      /// Old files are deleted by default unless the file says otherwise.
      /// </summary>
      private bool _alteDateienLoeschen = true;

      [XmlElement("server")]
      public string Server
      {
         get { return _server; }
         set { _server = value ?? ""; }
      }

      private string _server = "";

      [XmlElement("login_user")]
      public string User
      {
         get { return _user; }
         set { _user = value ?? ""; }
      }

      private string _user = "";

      /// <summary>Enthält das Passwort.</summary>
      [XmlElement("login_pwd")]
      public string CryptPwd
      {
         // As in the application config, each serialization uses a fresh IV, so the stored text
         // changes on every save.
         get { return Crypt.Encode(_pwd, STDKEY); }
         set
         {
            if (value == null)
            {
               // A null value only logs and leaves the previous password in place.
               Logger.Log("CryptPwd = [null]", LL.Low, LT.Error, 2, LC.CoreCrypt);
            }
            else
            {
               // A value that cannot be decoded leaves an empty password, because Decode returns
               // "" on failure.
               _pwd = Crypt.Decode(value, STDKEY);
            }
         }
      }

      /// <summary>Enthält das unverschlüsselte Passwort.</summary>
      [XmlIgnore]
      public string Pwd
      {
         get { return _pwd; }
         set { _pwd = value ?? ""; }
      }

      private string _pwd = "";

      private const string STDKEY = "PLACEHOLDER_USER_CONFIG_KEY";

      [XmlArray("file_types")]
      [XmlArrayItem("type", typeof(DateiConfig))]
      public List<DateiConfig> DateiConfigs
      {
         get { return _dateiConfigs; }
         // Null becomes an empty list, so callers can iterate without checking for null.
         set { _dateiConfigs = value ?? new List<DateiConfig>(); }
      }

      private List<DateiConfig> _dateiConfigs = new List<DateiConfig>();


      [XmlElement("log_level")]
      public LL LogLevel
      {
         get { return _logLevel; }
         set
         {
            // Only the three named levels are accepted; any other value, such as an integer cast
            // to LL, falls back to Medium.
            if (value == LL.Low ||
                value == LL.Medium || value == LL.High)
            {
               _logLevel = value;
            }
            else
            {
               _logLevel = LL.Medium;
            }

            // The setter also sets the global logger level, so loading a config changes logging at
            // once.
            Logger.MinLogLevel = _logLevel;
         }
      }

      private LL _logLevel = LL.Medium;

      [XmlElement("last_folder")]
      public string Durchsuchen
      {
         get { return _durchsuchen; }
         set
         {
            try
            {
               // A null path or a missing directory leaves the previous value unchanged, because
               // Directory.Exists returns false for both.
               if (Directory.Exists(value))
               {
                  _durchsuchen = PathHelper.AddDS(value);
               }
            }
            catch (Exception e)
            {
               Logger.Log(e, (value == null ? "value = null" : value), 3, LC.CoreConfig);
               _durchsuchen = "";
            }
         }
      }

      private string _durchsuchen = "";

      [XmlElement("timeout")]
      public int Timeout
      {
         get { return _ftpTimeout; }
         set
         {
            // Values below 1000 are raised to it: 500 becomes 1000, while 5000 stays 5000.
            _ftpTimeout = (value < 1000 ? 1000 : value);
         }
      }

      private int _ftpTimeout = 1000;

      [XmlElement("show_config")]
      public bool ConfigAnzeigen
      {
         get { return _showConfig; }
         set { _showConfig = value; }
      }

      private bool _showConfig = true;

      /// <summary>
      /// Gibt den zuletzte offene Konfigurationstab im Wizard an.
      /// </summary>
      [XmlElement("last_config_tab")]
      public int LetzterConfigTab
      {
         get { return _lastTab; }
         set { _lastTab = value; }
      }

      /// <summary>
      /// Gibt den zuletzte offene Konfigurationstab im Wizard an.
      /// </summary>
      private int _lastTab = 0;

      /// <summary>
      /// Gibt die Zeit in Sekunden an, die das watchAPI-Objekt benutzt, um zu prüfen, ob eine Datei in einen überwachten Ordner kopiert wird.
      /// Default: 20 Sekunden
      /// </summary>
      [XmlElement("watch_delay")]
      public int WatchDelay
      {
         get { return _watchDelay; }
         set
         {
            // Unlike the other setters, this one throws on a negative value instead of clamping
            // it.
            if (value < 0)
            {
               throw new ArgumentOutOfRangeException("WatchDelay");
            }

            _watchDelay = value;
         }
      }

      private int _watchDelay = 20;

      /// <summary>
      /// Lädt die Konfigurationsdatei und speichert die Werte in einem statischen Objekt.
      /// </summary>
      /// <returns>True, falls das Laden erfolgreich war, sonst false.</returns>
      public static bool Load(string path)
      {
         // The check outside the lock skips locking once an instance exists. The second check
         // inside the lock stops two threads from both loading. Once any instance is set, even a
         // default one left by a failed load, Load returns true.
         if (_instance == null)
         {
            lock (_lock)
            {
               if (_instance == null)
               {
                  // Monitor locks are reentrant, so Reload can take the same lock again here.
                  return Reload(path);
               }
            }
         }

         return true;
      }

      /// <summary>
      /// Lädt die Konfigurationsdatei und speichert die Werte in einem statischen Objekt.
      /// Bereits geladene Daten werden dabei überschrieben.
      /// </summary>
      /// <returns>True, falls das Laden erfolgreich war, sonst false.</returns>
      public static bool Reload(string path)
      {
         lock (_lock)
         {
            if (!File.Exists(path))
            {
               _instance = new UserConfig();
               Logger.Log("Config nicht vorhanden: " + path, LL.Low, LT.Warning, 4, LC.CoreConfig);

               return false;
            }

            // Deserialize assigns _instance through the out parameter. On failure it is replaced
            // with defaults so that GetInstance does not return null.
            if (!Deserialize(path, out _instance))
            {
               _instance = new UserConfig();
               return false;
            }
         }

         return true;
      }

      /// <summary>
      /// This returns null until Load or Reload has been called.
      /// </summary>
      public static UserConfig GetInstance()
      {
         // Die Instanz sollte inzwischen erfolgreich initialisiert worden sein (Rückgabe von Load())

         return _instance;
      }

      public bool Save(string path)
      {
         // The && operator short-circuits, so Serialize runs only when CreateDir returns true.
         return PathHelper.CreateDir(path) && this.Serialize(path);
      }

      /// <summary>
      /// Joins the server, user, plain-text password, delete flag and the fields of each
      /// DateiConfig in list order, then adds a fixed suffix and hashes the result. Reordering the
      /// entries therefore changes the hash.
      /// </summary>
      private static string getHash(UserConfig o)
      {
         StringBuilder sqs = new StringBuilder(1000);
         sqs.Append(o._server);
         sqs.Append(o._user);
         sqs.Append(o._pwd);
         sqs.Append(o._alteDateienLoeschen);

         foreach (DateiConfig dc in o._dateiConfigs)
         {
            sqs.Append(dc.AS400Parameter);
            sqs.Append(dc.AS400Programm);
            sqs.Append(dc.Dateityp);
            sqs.Append(dc.OrdnerUeberwachen);
            sqs.Append(dc.Sicherungsordner);
            sqs.Append(dc.UeberwachterOrdner);
            sqs.Append(dc.ZielDatei);
         }

         sqs.Append(@"PLACEHOLDER_HASH_SALT");

         return getReadableHash(sqs.ToString());
      }

      private static string getReadableHash(string input)
      {
         byte[] ba;

         try
         {
            System.Security.Cryptography.SHA256Managed hasher = new System.Security.Cryptography.SHA256Managed();
            ba = hasher.ComputeHash(Encoding.UTF8.GetBytes(input));
         }
         catch (Exception e)
         {
            Logger.Log(e, 6, LC.CoreConfig);
            
            // If hashing fails, the result is "".
            return "";
         }

         string s = "";

         foreach (byte b in ba)
         {
            // b >> 4 gives the high nibble. The byte cast of b << 4 drops the high nibble, so
            // shifting right by 4 gives the low one. For b = 0xA7 this yields 10 and 7, which
            // become "a7". The 32 SHA-256 bytes give 64 lowercase hex characters.
            s = s + _getChar(b >> 4) + _getChar((byte)(b << 4) >> 4);
         }

         return s;
      }

      private static char _getChar(int n)
      {
         // The value 0x30 is ASCII '0' and 0x61 is 'a', so 0–9 map to '0'–'9' and 10–15 map to
         // 'a'–'f'.
         if (n < 10)
         {
            return (char)(0x30 + n);
         }
         else
         {
            return (char)(0x61 + (n - 10));
         }
      }

      public static string SavePath
      {
         get
         {
            // The path is the roaming application data folder followed by OBVOVO, EZV and
            // config.xml, joined with the platform's directory separator.
            return PathHelper.AddDS(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData)) +
                   @"OBVOVO" + Path.DirectorySeparatorChar + @"EZV" + Path.DirectorySeparatorChar + @"config.xml";
         }
      }
   }
}
