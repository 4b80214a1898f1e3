/*
 * Wraps an XmlTextReader around an in-memory XML string and keeps the source file name, the raw
 * text and a line offset, so that line numbers can refer to positions in the original file.
 * LineNumber either adds the offset to the parser's own line or, in constant mode, returns the
 * offset unchanged. GetInnerXmlConfigReader cuts the current node out as a string and hands it to
 * a new reader with the same file name, offset and logger.
 */
using System;
using System.IO;
using System.Xml;

using ralnoDex.Core.Log;

namespace ralnoDex.Core.Configuration
{
    public class ConfigXmlReader : XmlTextReader,IDisposable
    {
        public string Filename
        {
            get { return _Filename; }
        }
        public int LineNumber
        {
            get
            {
                if (_LineNumberIsConstant)
                {
                    return _LineOffset;
                }
                else if (_LineOffset > 0)
                {
                    return base.LineNumber + (_LineOffset - 1);
                }
                else
                {
                    return base.LineNumber;
                }
            }
        }
        internal string RawXml
        {
            get { return _RawXml; }
        }

        public ConfigXmlReader(string rawXml, string filename, int lineOffset,ILogger logger) : this(rawXml, filename, lineOffset, false,logger)
        {}

        private string  _Filename = string.Empty;
        private bool    _LineNumberIsConstant = false;
        private int     _LineOffset = 0;
        private string  _RawXml = string.Empty;
        protected ILogger _Log = null;
        public ConfigXmlReader(string rawXml, string filename, int lineOffset, bool lineNumberIsConstant,ILogger logger)
            : base(new StringReader(rawXml))
        {
            // With the resolver cleared, the reader does not fetch external entities or DTDs named
            // in the XML.
            XmlResolver = null;
            _Log = logger;
            _RawXml = rawXml;
            _Filename = filename;
            _LineOffset = lineOffset;
            _LineNumberIsConstant = lineNumberIsConstant;
        }

        public ConfigXmlReader GetInnerXmlConfigReader()
        {
            // ReadOuterXml consumes the current node and its subtree and moves this reader past
            // them. An empty result is logged and gives null.
            string rawXml = ReadOuterXml();
            if (rawXml == string.Empty)
            {
                _Log.Error(string.Format("ConfigXmlReader::GetInnerXmlConfigReader: Failed to load the inner xml, file name {0}",_Filename), LogType.Application);                
                return null;
            }

            // The new reader keeps this reader's offset, so its line numbers count from the
            // fragment's first line, not from where the fragment sat in the file.
            ConfigXmlReader innerXmlReader = new ConfigXmlReader(rawXml, _Filename, _LineOffset, _Log);
            rawXml = null;

            return innerXmlReader;
        }

        /// <summary>
        /// The class lists IDisposable again, so calls through that interface reach this method,
        /// which runs the override below and skips finalization.
        /// </summary>
        public new void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// The held raw text is released only on explicit disposal. The base call then disposes the
        /// reader itself.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if(disposing)
            {
                _RawXml = null;
            }
            base.Dispose(disposing);            
        }
    }
}
