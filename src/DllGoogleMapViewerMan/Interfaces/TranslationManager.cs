using CommonLib;

namespace DllGoogleMapViewerMan.Util.Localization
{
    /// <summary>
    /// Keeps the language that the translation of the WPF controls follows.
    /// </summary>
    public class TranslationManager
    {
        private static readonly TranslationManager instance = new TranslationManager();

        private TranslationManager()
        {
        }

        /// <summary>
        /// Gets the single instance.
        /// </summary>
        public static TranslationManager Instance
        {
            get { return instance; }
        }

        /// <summary>
        /// Gets or sets the current language.
        /// </summary>
        public LANGUAGE_TYPE CurrentLanguage { get; set; }
    }
}
