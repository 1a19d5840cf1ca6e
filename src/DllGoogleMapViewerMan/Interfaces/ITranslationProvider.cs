using System.Collections.Generic;
using CommonLib;

namespace DllGoogleMapViewerMan.Util.Localization
{
    /// <summary>
    /// Represents a translation provider that can be used to localize the controls and other elements in the WPF application.
    /// </summary>
    public interface ITranslationProvider
    {
        /// <summary>
        /// Gets the list of supported languages.
        /// </summary>
        /// <value>The languages.</value>
        IEnumerable<LANGUAGE_TYPE> Languages { get; }

        /// <summary>
        /// Translates the specified key.
        /// </summary>
        /// <param name="key">The key.</param>
        /// <returns></returns>
        object Translate(string key);

        /// <summary>
        /// Translates the specified key.
        /// </summary>
        /// <param name="key">The key.</param>
        /// <returns></returns>
        object TranslateErrCode(string key);

        /// <summary>
        /// Sets the current language.
        /// </summary>
        /// <param name="lang">The lang.</param>
        void SetCurrentLanguage(LANGUAGE_TYPE lang);


    }
}
