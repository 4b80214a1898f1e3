using System;

namespace ralnoDex.Core.Localization
{
    /// <summary>
    /// Interface for the resource provider.
    /// </summary>
    public interface IResourceProvider:IDisposable
    {
        /// <summary>
        /// Gets the string from the loaded resource.
        /// This will return the string that matches the key
        /// provided. If there is no match then it returns null.
        /// </summary>
        /// <param name="lookupString">The lookup string.</param>
        /// <returns></returns>
        string GetString(string lookupString);

        /// <summary>
        /// Loads the language culture.
        /// </summary>
        /// <param name="culture">The culture.</param>
        void LoadLanguageCulture(string culture);

        /// <summary>
        /// Occurs when [language changed].
        /// </summary>
        event LanguageChangedDelegate LanguageChanged;
    }

    /// <summary>
    /// Carries the culture string passed to LoadLanguageCulture. Handlers should re-read their
    /// strings through GetString, which returns null for a key that is not found. Callers must
    /// handle that null rather than assume a fallback.
    /// </summary>
    public delegate void LanguageChangedDelegate(string culture);
}
