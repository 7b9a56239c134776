// Stand-in for the support framework: the one helper through which the stand-in reads and writes
// the state that the framework and the host program keep, in SupportState.xml in the program's folder.
using System;
using System.IO;
using System.Xml;

namespace IXVEVO.SupportFramework.Common
{
    internal static class SavedState
    {
        private const string FileName = "SupportState.xml";

        /// <summary>
        /// A file in the program's folder.
        /// </summary>
        public static string PathOf(string fileName)
        {
            return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, fileName);
        }

        /// <summary>
        /// The saved value, or null where there is none.
        /// </summary>
        public static string Read(string name)
        {
            try
            {
                XmlNode node = Load().DocumentElement.SelectSingleNode(name);
                return node == null ? null : node.InnerText;
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Saves names and values given in pairs; false where the file can't be written.
        /// </summary>
        public static bool Write(params string[] namesAndValues)
        {
            try
            {
                XmlDocument doc = Load();
                for (int i = 0; i < namesAndValues.Length; i += 2)
                {
                    XmlNode node = doc.DocumentElement.SelectSingleNode(namesAndValues[i]) ?? doc.DocumentElement.AppendChild(doc.CreateElement(namesAndValues[i]));
                    node.InnerText = namesAndValues[i + 1] ?? "";
                }
                doc.Save(PathOf(FileName));
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        private static XmlDocument Load()
        {
            XmlDocument doc = new XmlDocument();
            if (File.Exists(PathOf(FileName)))
                doc.Load(PathOf(FileName));
            else
                doc.AppendChild(doc.CreateElement("SupportState"));
            return doc;
        }
    }
}
