namespace ralnoDex.Core.Localization
{
	using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Xml;
	using System.Xml.XPath;

    using ralnoDex.Core.Log;

	/// <summary>
    /// Class to provide localized string based on culture
    /// </summary>
    public class ResourceProvider : IResourceProvider, IDisposable
	{
		#region Private Data

		/// <summary>
		/// Used as the file name of the language resource looked up in the package.
		/// </summary>
		private string _CurrentCulture = string.Empty;
        private Dictionary<string, string> _StringMap = null;
        private Dictionary<string, string> _ReplaceMap = null;
        private IDPIPackage _Package = null;
		private ILogger _Log = null;
        private LanguageChangedDelegate _LanguageChanged = null;
        /// <summary>
        /// Two spaces follow each bullet put in place of a list-item tag.
        /// </summary>
        private const string SPACE = "  "; // 2 white spaces.

		#endregion

        #region Public Events

        /// <summary>
        /// Event notifies on language change
        /// </summary>
        public event LanguageChangedDelegate LanguageChanged
        {
            add
            {
                _LanguageChanged += value;
            }
            remove
            {
                _LanguageChanged -= value;
            }
        }

        #endregion
                
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="currentCulture"></param>
        /// <param name="logger"></param>
        /// <param name="dpiPackage"></param>
        public ResourceProvider(string currentCulture, ILogger logger, IDPIPackage dpiPackage)
		{
			_CurrentCulture = currentCulture;
			_Log = logger;
            _Package = dpiPackage;
            _StringMap = new Dictionary<string, string>();
            _ReplaceMap = new Dictionary<string, string>();

            // Fill re-place map with the tags to be removed or convert to other tags.
            //  IMPORTANT: 
            //  1. Please note that in case of ul and li, the header tag may have any square brackets also so only replace the li tag without square brackets.
            //  2. Placeholder sequence must be maintained since the replacement performed sequential with input string.
            //  3. Try to mainatin order from root tags to light weight tags so that you can re-use the replace operation sequence.

            _ReplaceMap["<P>"] = string.Empty;
            _ReplaceMap["<p>"] = string.Empty;
            _ReplaceMap["</P>"] = string.Empty;
            _ReplaceMap["</p>"] = string.Empty;

            _ReplaceMap["<ul>"] = string.Empty;
            _ReplaceMap["<UL>"] = string.Empty;
            _ReplaceMap["</ul>"] = string.Empty;
            _ReplaceMap["</UL>"] = string.Empty;

            _ReplaceMap["<ol>"] = string.Empty;
            _ReplaceMap["<OL>"] = string.Empty;
            _ReplaceMap["</ol>"] = string.Empty;
            _ReplaceMap["</OL>"] = string.Empty;

            // Opening list-item tags become a bullet and two spaces; closing ones are removed.
            _ReplaceMap["<li>"] = "•" + SPACE;
            _ReplaceMap["<LI>"] = "•" + SPACE;
            _ReplaceMap["</li>"] = string.Empty;
            _ReplaceMap["</LI>"] = string.Empty;
        }

		#region Private Methods

        /// <summary>
        /// Method to load the resource file
        /// </summary>
        /// <returns></returns>
		private bool Load()
		{
            bool success = false;
            // The resource file is found by the culture string itself, so the culture must match a
            // file name in the package.
            using (Stream localeResStream = _Package.GetFileStream(_CurrentCulture))
            {
                if(localeResStream == null)
                {
                    _Log.Error(string.Format("ResourceProvider::Load:Failed load {0} Language xml. Stream is Null", _CurrentCulture), LogType.Application);
                    return success;
                }

                XmlDocument localeResDoc = new XmlDocument();
                // No resolver, so external entities and DTDs in the resource file are not fetched.
                localeResDoc.XmlResolver = null;
                XPathNodeIterator localeXpIterator = null;
                XPathNavigator localeNavigator = null;
                try
                {
                    // Load the localized stream
                    localeResDoc.Load(localeResStream);

                    // Create an XML navigator instance for get the string value
                    localeNavigator = localeResDoc.CreateNavigator();
                    // Only Text elements under /configuration/textSection are read; each gives its
                    // ID attribute as key and its text as value.
                    XPathExpression localeRes_Xpexp = localeNavigator.Compile("/configuration/textSection/Text");
                    localeXpIterator = localeNavigator.Select(localeRes_Xpexp);
                }
                catch (Exception ex)
                {
                    _Log.Error(string.Format("ResourceProvider::Load:Failed load {0} Language xml. Exception details \n {1}  ", _CurrentCulture, ex.Message), LogType.Application);
                    return success;
                }

                if (localeXpIterator != null)
                {
                    while (localeXpIterator.MoveNext())
                    {
                        string key = localeXpIterator.Current.GetAttribute("ID", string.Empty);
                        // The first entry for a key wins; later duplicates are logged and skipped.
                        if (!_StringMap.ContainsKey(key))
                        {
                            // convert to formatted text
                            _StringMap.Add(key, ToFormattedText(localeXpIterator.Current.Value));
                        }
                        else
                        {
                            _Log.Warning(string.Format("ResourceProvider::Load: Localization string for the key {0} is already exist", key), LogType.Application);
                        }
                    }
                }

                localeResDoc = null;
                localeNavigator = null;
                success = true;
            }
            
            return success;
		}

        /// <summary>
        /// Convert the input HTML formatted text to text with newline formatting for each tag.
        /// </summary>
        /// <param name="text">HTML formatted text.</param>
        /// <returns>Input HTML text with spaces for each tags having inner 2 white spaces.</returns>
        private string HtmlTidy(string text)
        {
            /*  
             *  1. <UL>, <ol>, <OL>, </ul>, </ol>, </OL> contained as base elements but some of the custom html formatted text 
             *     may contain them since they are not valid html tags so in for removal or replace operation, first preprocessed the 
             *     input to convert case insensitive tags to consistant formatted test.
             *  2. In html the unordered havs two representions (1) * @U+002A and (2) • @U+2022
             * */

            text = text.Replace("<UL>", "<ul>");
            // Every upper-case list tag, opening or closing and ordered or not, becomes "<ul>", so
            // all list markers are handled as one tag below.
            text = text.Replace("</UL>", "<ul>");
            text = text.Replace("<OL>", "<ul>");
            text = text.Replace("</OL>", "<ul>");

            text = text.Replace("<LI>", "<li>");
            text = text.Replace("</LI>", "</li>");


            // Add line breaks after and before the tags at line start.
            // This will help to distingush the ul and li tags in the text.
            text = text.Replace("<ul>", "\r\n<ul>");
            // "</ul>" can no longer occur after the step above, so only the line break before
            // "<ul>" takes effect.
            text = text.Replace("</ul>", "</ul>\r\n");

            // (Note:  For ul tag, first preprocessed to modify html representation
            //         so there is no need to handle with/without square brackets.
            //         But for li tag it may contain arbitary chars between li<> tokens
            //         Also new-line separator only perofrmed followed the closing square br
            //         since the li with square brackets may be in between texts)
            text = text.Replace("<li>", "\r\n<li>");
            text = text.Replace("</li>", "</li>\r\n");          

            // Generate seprate sentence of tokens synatically and remove empty sentences by trim operation.
            List<string> separateSequences = new List<string>();            
            string[] result;
            if(!string.IsNullOrEmpty(text))
            {
                StringReader reader = new StringReader(text);
                string line = null;
                // Splitting into trimmed lines and dropping blank ones removes the empty lines
                // made by the breaks added above.
                while((line = reader.ReadLine()) != null)
                { 
                    line = line.Trim();
                    if(string.IsNullOrEmpty(line))
                    {
                        continue;
                    }
                    separateSequences.Add(line);                                    
                }
            }
            result = separateSequences.ToArray();
            text = String.Join("\r\n",result);

            // fill other type of line break tags.
            text = text.Replace("<br/>", "\r\n");
            text = text.Replace("<BR/>", "\r\n");
            text = text.Replace("<br />", "\r\n");
            text = text.Replace("<BR />", "\r\n");

            return text;
        }

        /// <summary>
        /// Method to convert the string to formatted string
        /// </summary>
        /// <param name="text"></param>
        /// <returns></returns>
        private string ToFormattedText(string text)
        {
            // Trimmed first so leading whitespace in the XML text does not become an empty first
            // line.
            text = text.Trim();
            text = HtmlTidy(text);

            // Make a single liner html by removing line breaks.
            StringReader reader = new StringReader(text);
            string line = null;
            string newText = string.Empty;
            while((line = reader.ReadLine()) != null)
            { 
                // Rejoins the lines with CRLF, each trimmed, without a trailing break.
                if(newText != string.Empty)
                {
                    newText += "\r\n";
                }
                newText += line.Trim();
            }
            text = newText;

            // XML messages may contain these formatting tags.
            // remove the necessary tags and replace with general formatting tags.
            foreach (KeyValuePair<string, string> pair in _ReplaceMap)
            {
                if (text.Contains(pair.Key))
                {
                    // Replacements run in dictionary order; the result then depends on the
                    // insertion order set in the constructor.
                    text = text.Replace(pair.Key, pair.Value);
                }
            }

            //  Important - 
            //      1. The (line break)\r\n token may be included to replace the paragraph, break, ordered and unordered
            //         tags at generation time so these complex formattings must be done in delivered HTML tags.
            //      2. Final trim must be done before return operation since the replace tag may produce unwanted spaces 
            //         at line start and end portions of the formatted text.
            text = text.Trim();

            return text;
        }

        #endregion

		/// <summary>
		/// Loads the specified Language culture.
		/// </summary>
		/// <param name="culture">Language culture in which content to be loaded.</param>
		public void LoadLanguageCulture(string culture)
		{
			_CurrentCulture = culture;

			if (_StringMap != null)
			{
				// Cleared before loading so keys from the previous language do not remain.
				_StringMap.Clear();
			}

            // The result of Load is ignored: listeners are told of the change even when loading
            // failed, and lookups then return the keys unchanged.
            Load();
            // Notify all Change to Observers.
            if (_LanguageChanged != null)
            {
                _LanguageChanged(culture);
            }
		}

        /// <summary>
        /// Method to get the string for the lookup string
        /// </summary>
        /// <param name="lookupString"></param>
        /// <returns></returns>
		public string GetString(string lookupString)
		{
            if (string.IsNullOrEmpty(lookupString))
            {
                return string.Empty;
            }

			if (_StringMap == null)
			{
				// After Dispose the map is null and keys are returned unchanged.
				return lookupString;
			}

            lookupString = lookupString.Trim();
            // Keys containing "dnt_" are returned as given without lookup or logging.
            if (lookupString.Contains("dnt_"))
            {
                return lookupString;
            }

			if (_StringMap.ContainsKey(lookupString))
			{
				return _StringMap[lookupString];
			}

			_Log.Error("Localized string not found for label : " + lookupString, LogType.Application);
			// A missing key is logged and the key itself is shown as the text.
			return lookupString;
		}

        /// <summary>
        /// Method to disposes the resources provider.
        /// </summary>
        public void Dispose()
        {
            // Calling Dispose more than once is harmless since each field is checked for null
            // first.
            Dispose(true);
        }

        /// <summary>
        /// Method to disposes the resources provider.
        /// </summary>
        private void Dispose(bool disposable)
        {
            if (disposable)
            {
                if (_StringMap != null)
                {
                    _StringMap.Clear();
                    _StringMap = null;
                }

                if (_ReplaceMap != null)
                {
                    _ReplaceMap.Clear();
                    _ReplaceMap = null;
                }
                _Package = null;
            }
        }
	}
}
