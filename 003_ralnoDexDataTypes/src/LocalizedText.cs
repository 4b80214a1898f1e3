using System;

namespace ralnoDex.DataTypes
{
    /// <summary>
    /// A text with the locale it is written in. The text comes first in the constructor.
    /// </summary>
    [Serializable]
    public class LocalizedText
    {
        public LocalizedText() { }

        public LocalizedText(string text, string locale)
        {
            Text = text;
            Locale = locale;
        }

        public string Text { get; set; }

        public string Locale { get; set; }
    }
}
