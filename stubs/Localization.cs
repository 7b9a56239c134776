// Stand-in for the support framework's translations: the program's translation file, Translations.xml
// in its folder, with one element under LOCALIZATION for each key.
using IXVEVO.SupportFramework.Common;
using System.Xml;

namespace IXVEVO.SupportFramework.Localization
{
    public class Translations
    {
        private static Translations _instance;

        public Translations()
        {
            TranslationsDoc = new XmlDocument();
            TranslationsDoc.Load(SavedState.PathOf("Translations.xml"));
        }

        public static Translations Instance
        {
            get { return _instance ?? (_instance = new Translations()); }
        }

        public XmlDocument TranslationsDoc { get; private set; }

        /// <summary>
        /// The key's text, or the key itself where the file has none.
        /// </summary>
        public string GetTranslationFromKey(string key)
        {
            XmlNode node = TranslationsDoc.DocumentElement.SelectSingleNode(key);
            return node == null ? key : node.InnerText;
        }
    }
}
