using System;
using System.IO;

namespace OBVOVO.EZVTransfer.Core
{
    /// <summary>
    /// Löst Probleme beim arbeiten mit Pfaden.
    /// </summary>
    public static class PathHelper
    {
        /// <summary>
        /// Sucht nach ungültigen Zeichen im Dateinamen.<para />
        /// Konvertiert den Pfad entsprechend der Umgebung (win/unix).
        /// </summary>
        /// <param name="s">Dateityp.</param>
        /// <returns>Der konvertierte Dateityp oder "*" im Fehlerfall.</returns>
        public static string GetValidDateityp(string s)
        {
            // A null type yields the wildcard "*" rather than an exception.
            if (s == null) return "*";
            s = s.Trim();
            if (Environment.OSVersion.Platform != PlatformID.Unix)
                s.ToLower(); //KEINE Zuweisung!
            // Only a bare extension without dot, separators, commas or wildcards passes: "txt" is
            // returned, ".txt" or "*.txt" give "*".
            if ((s != "") &&
                (s.IndexOfAny(Path.GetInvalidFileNameChars()) <= -1) &&
                (s.IndexOfAny(Path.GetInvalidPathChars()) <= -1) &&
                (s.IndexOfAny(new char[] { '\\', '.', ',', '/', '*' }) <= -1))
            {
                return s;
            }
            else return "*";
        }

        /// <summary>
        /// Fügt an den Pfad das nötige DirectorySeparator an WENN nicht bereits vorhanden.
        /// </summary>
        /// <param name="path">Der Pfad.</param>
        /// <returns>Der ergänzte Pfad.</returns>
        public static string AddDS(string path)
        {
            // Null, empty or a lone separator give "", so "/" on Unix becomes "" rather than "/".
            if (path == null || path.Length == 0 || (path.Length == 1 && path[0] == Path.DirectorySeparatorChar))
                return "";
            // A separator is appended only once: "dir" becomes "dir/" on Unix or "dir\" on
            // Windows, "dir/" stays as it is.
            if (!path.EndsWith(Path.DirectorySeparatorChar.ToString()))
                return path + Path.DirectorySeparatorChar.ToString();
            else
                return path;
        }

        /// <summary>
        /// Vergleicht 2 Pfade auf inhaltlicher Gleichheit (ändert dabei die Pfadeingabe entsprechend dem OS).<para />
        /// </summary>
        /// <param name="path1">Pfad 1.</param>
        /// <param name="path2">Pfad 2.</param>
        /// <returns>Sind die Pfade inhaltlich gleich ?</returns>
        public static bool PathsAreEquivalent(string path1, string path2)
        {
            // Both paths must be non-null; Trim would throw otherwise.
            path1 = path1.Trim();
            path2 = path2.Trim();
            // Lowercasing makes the comparison case-insensitive everywhere except Unix.
            if (Environment.OSVersion.Platform != PlatformID.Unix)
            {
                path1 = path1.ToLower();
                path2 = path2.ToLower();
            }

            // Empty paths are handled before GetFullPath, which throws on an empty string.
            if (path1.Length == 0 && path2.Length == 0) return true;
            if (path1.Length == 0 || path2.Length == 0) return false;
            // Relative paths resolve against the current directory, so "a" and "./a" compare
            // equal.
            return Path.GetFullPath(path1) == Path.GetFullPath(path2);
        }

        /// <summary>
        /// Legt das Verzeichnis des Zielpfads an wenn es noch nicht vorhanden ist.
        /// </summary>
        /// <param name="path">Zielpfad (wird ausgewertet).</param>
        /// <returns>True wenn es keinen Grund (Fehler) gibt, in dem Verzeichnis zu arbeiten.</returns>
        public static bool CreateDir(string path)
        {
            if (path == null || path.Length < 1)
                return false;
            try
            {
                // Only the parent of the path is created; "out/data.xml" creates "out", never a
                // folder named "data.xml".
                if (!Directory.Exists(Path.GetDirectoryName(path)))
                    Directory.CreateDirectory(Path.GetDirectoryName(path));
            }
            catch (Exception ex)
            {
                Logger.Log(ex, path, LT.Error, LC.CorePathHelper);
                return false;
            }
            return true;
        }
    }
}
