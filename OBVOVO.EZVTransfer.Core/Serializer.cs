using System;
using System.IO;
using System.Xml.Serialization;

namespace OBVOVO.EZVTransfer.Core
{
    /// <summary>
    /// Serializer bzw. Deserialzier.
    /// </summary>
    public abstract class Serializer
    {
        /// <summary>
        /// Serialisieren. Pfad wird nicht auf Korrektheit geprüft.
        /// </summary>
        /// <param name="path">Der Pfad.</param>
        /// <returns>Erfolgreich ? Dann ist die Datei gültig.</returns>
        protected bool Serialize(string path)
        {
            try
            {
                XmlSerializerNamespaces ns = new XmlSerializerNamespaces();
                // Mapping the empty prefix to the empty namespace suppresses the xsi and xsd
                // declarations on the root element.
                ns.Add("", "");
                // The runtime type is used, so members of derived classes are written too.
                XmlSerializer xs = new XmlSerializer(this.GetType());

                // An existing file is overwritten; disposal flushes and closes it even if
                // serialization throws.
                using (StreamWriter writer = new StreamWriter(path))
                {
                    xs.Serialize(writer, this, ns);
                }
            }
            catch (Exception ex)
            {
                // Failures never propagate; callers learn of them only through the return value.
                Logger.Log(ex, LT.Error, LC.CoreSerializer);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Deserialisieren. Pfad wird nicht auf Korrektheit geprüft.
        /// </summary>
        /// <typeparam name="T">Klassentyp.</typeparam>
        /// <param name="path">Der Pfad.</param>
        /// <param name="obj">Instanz.</param>
        /// <returns>Erfolgreich ? Dann ist die obj-Instanz Ok.</returns>
        protected static bool Deserialize<T>(string path, out T obj) where T : class
        {
            // On failure obj stays null, so callers must check the result.
            obj = null;

            try
            {
                using (StreamReader reader = new StreamReader(path))
                {
                    obj = new XmlSerializer(typeof(T)).Deserialize(reader) as T;
                }
            }
            catch (Exception ex)
            {
                Logger.Log(ex, LT.Warning, LC.CoreSerializer);
                return false;
            }
            return true;
        }
    }
}
