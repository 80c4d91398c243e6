using System;
using System.Xml.Serialization;

namespace OBVOVO.EZVTransfer.Core
{
   /// <summary>
   /// Diese Klasse enthält alle Informationen, die für das Überwachen eines Ordners notwendig sind.
   /// Mit DateiConfig.UeberwachungIdentisch(DateiConfig, DateiConfig) kann geprüft werden, ob zwei
   /// Instanzen auf zwei identische Ordner zeigen, die auf die gleiche Weise überwacht werden.
   /// </summary>
   public class DateiConfig
   {
      /// <summary>
      /// The public parameterless constructor is required by XmlSerializer.
      /// </summary>
      public DateiConfig()
      { }

      /// <summary>
      /// Gibt die Dateiendung für die Überwachung an.
      /// </summary>
      [XmlElement("extension")]
      public string Dateityp
      {
         get { return _dateityp; }
         set
         {
            // null-Werte werden in "" umgesetzt.
            _dateityp = PathHelper.GetValidDateityp(value ?? "");
         }
      }

      private string _dateityp = "";

      /// <summary>Erzeugt einen kombinierten Wert aus OriginalText und ogf. Dateityp, um im GUI Verwendung zu finden.</summary>
      [XmlIgnore]
      public string Text
      {
         get { return TrimText(_text); }
      }

      /// <summary>
      /// The stored value is trimmed. Text is only the shortened display form and is not
      /// serialized.
      /// </summary>
      [XmlElement("text")]
      public string OriginalText
      {
         get { return _text; }
         set { _text = (value ?? "").Trim(); }
      }

      private string _text = "";

      /// <summary>Enthält die Zieldatei.</summary>
      [XmlElement("target_file")]
      public string ZielDatei
      {
         get { return _zielDatei; }
         set { _zielDatei = value ?? ""; }
      }

      private string _zielDatei = "";

      /// <summary>Gibt an, ob der Ordner 'UeberwachterOrdner' beobachtet wird.</summary>
      [XmlElement("watching_folder")]
      public bool OrdnerUeberwachen
      {
         get { return _ordnerUeberwachen; }
         set { _ordnerUeberwachen = value; }
      }

      private bool _ordnerUeberwachen = false;

      /// <summary>
      /// Gibt den Ordner an, der überwacht werden soll.
      /// </summary>
      [XmlElement("watch_folder")]
      public string UeberwachterOrdner
      {
         get { return _ueberwachterOrdner; }
         set { _ueberwachterOrdner = PathHelper.AddDS(value ?? ""); }
      }
      
      private string _ueberwachterOrdner = "";

      /// <summary>Gibt die Zeichenkette an, die als Programmaufruf benutzt wird.</summary>
      [XmlElement("as400_program")]
      public string AS400Programm
      {
         get { return _as400Programm; }
         set { _as400Programm = value ?? ""; }
      }

      private string _as400Programm = "";

      /// <summary>Gibt den Parameter an, der als Programmaufruf benutzt wird.</summary>
      [XmlElement("as400_parameter")]
      public string AS400Parameter
      {
         get { return _as400Parameter; }
         set { _as400Parameter = value ?? ""; }
      }
      
      private string _as400Parameter = "";

      /// <summary>Enthält die Informationen für das Sichern von Dateien.</summary>
      [XmlElement("backup_folder")]
      public string Sicherungsordner
      {
         get { return _sicherungsordner; }
         set
         {
            // Falls noch nicht vorhanden, Zielverzeichnis anlegen.
            value = PathHelper.AddDS(value ?? "");

            // This setter creates the directory, so deserializing a config can create folders. If
            // that fails, the value becomes "" instead of throwing.
            try
            {
               PathHelper.CreateDir(value);

               _sicherungsordner = value;
            }
            catch (Exception e)
            {
               Logger.Log(e, "Ungültiger Sicherungsordner", LL.Low, LT.Warning, 1, LC.CoreConfig);
               _sicherungsordner = "";
            }
         }
      }

      private string _sicherungsordner = "";

      /// <summary>Gibt an, ob das REORG-Kommando aufgerufen werden soll.</summary>
      [XmlElement("use_reorg")]
      public bool Reorg
      {
         get { return _reorg; }
         set { _reorg = value; }
      }

      private bool _reorg = false;

      /// <summary>
      /// Gibt an, wie oft das REORG-Kommando aufgerufen werden soll.
      /// </summary>
      [XmlElement("reorg_limit")]
      public int ReorgLimit
      {
         get { return _reorgLimit; }
         set
         {
            // Out-of-range values are not clamped but replaced by MAX_REORG: 10 becomes 365, 400
            // becomes 365, 14 stays 14.
            _reorgLimit = ((value < MIN_REORG) || (value > MAX_REORG) ? MAX_REORG : value);
         }
      }

      private int _reorgLimit = 200;

      public const int MIN_REORG = 14;
      public const int MAX_REORG = 365;

      /// <summary>Gibt einen eingekürzten Text in der Form [Länge text]-* zurück.</summary>
      public string TrimText(string text)
      {
         return TrimText(text, _dateityp);
      }

      /// <summary>
      /// Gibt einen eingekürzten Text in der Form [Länge text]-* zurück.
      /// </summary>
      public static string TrimText(string text, string dateityp)
      {
         if (text == null)
         {
            text = "";
         }

         // Only texts longer than 20 characters are cut, to 15 characters plus "...". Example:
         // "Lieferscheine Import Nord" with type "txt" gives "Lieferscheine I... (*.txt)". Texts
         // of 16 to 20 characters stay whole.
         return string.Format("{0} (*.{1})",
            (text.Length > 20 ? text.Substring(0, 15) + "..." : text), PathHelper.GetValidDateityp(dateityp));
      }

      /// <summary>
      /// Neither argument may be null.
      /// </summary>
      public static bool UeberwachungIdentisch(DateiConfig x, DateiConfig y)
      {
         return UeberwachungIdentisch(x.UeberwachterOrdner, x.Dateityp, y.UeberwachterOrdner, y.Dateityp);
      }

      public static bool UeberwachungIdentisch(string ordner1, string typ1, string ordner2, string typ2)
      {
         typ1 = PathHelper.GetValidDateityp(typ1);
         typ2 = PathHelper.GetValidDateityp(typ2);

         // The types are compared after normalization, and "*" on either side matches every type.
         // So "*" and "csv" on the same folder count as identical.
         return ((typ1 == typ2) || (typ1 == "*") || (typ2 == "*")) &&
                 PathHelper.PathsAreEquivalent(ordner1, ordner2);
      }
   }
}
