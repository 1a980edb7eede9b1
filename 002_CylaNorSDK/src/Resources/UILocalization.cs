using System;
using System.Collections.Generic;
using System.Globalization;
using System.Resources;

namespace CylaNor.SDK.Resources
{
    /// <summary>
    /// Looks up UI texts by key in the resource managers registered per language. The texts of
    /// the current UI language are tried first, then the English ones; an unknown key is returned
    /// as it is.
    /// </summary>
    public static class UILocalization
    {
        private const string mc_FallbackLanguage = "en";

        private static readonly Dictionary<string, List<ResourceManager>> m_managers = new Dictionary<string, List<ResourceManager>>(StringComparer.OrdinalIgnoreCase);

        static UILocalization()
        {
            Add(new ResourceManager("CylaNor.SDK.Resources.Languages.Resources_en", typeof(UILocalization).Assembly), mc_FallbackLanguage);
        }

        /// <summary>
        /// Registers a resource manager for a language (two-letter code, e.g. "en"). A manager with
        /// the same base name is registered only once.
        /// </summary>
        public static void Add(ResourceManager resourceManager, string language)
        {
            if (resourceManager == null) { throw new ArgumentNullException("resourceManager"); }
            lock (m_managers)
            {
                List<ResourceManager> list;
                if (!m_managers.TryGetValue(language ?? "", out list))
                {
                    list = new List<ResourceManager>();
                    m_managers[language ?? ""] = list;
                }
                if (!list.Exists(m => m.BaseName == resourceManager.BaseName))
                {
                    list.Add(resourceManager);
                }
            }
        }

        /// <summary>
        /// Gets the text of the key, formatted with the arguments when any are given.
        /// </summary>
        public static string GetString(string key, params object[] args)
        {
            string text = Find(CultureInfo.CurrentUICulture.TwoLetterISOLanguageName, key)
                          ?? Find(mc_FallbackLanguage, key)
                          ?? key;
            return (args == null || args.Length == 0) ? text : string.Format(text, args);
        }

        private static string Find(string language, string key)
        {
            lock (m_managers)
            {
                List<ResourceManager> list;
                if (key == null || !m_managers.TryGetValue(language, out list)) { return null; }
                foreach (ResourceManager manager in list)
                {
                    try
                    {
                        string text = manager.GetString(key, CultureInfo.InvariantCulture);
                        if (text != null) { return text; }
                    }
                    catch (MissingManifestResourceException) { }
                }
            }
            return null;
        }
    }
}
