/*
 * Abstract base for commands that turn read or write specifiers into a byte payload through Pack
 * and turn a TransactionResponse back into parameters through Unpack. It holds a request list and
 * a response list, both created by the constructor and cleared and released on dispose, and a
 * settable name.
 */
using System;

using ralnoDex.DataTypes;
using ralnoDex.DataTypes.Communication;
using ralnoDex.Core.Log;
using ralnoDex.Core.Configuration;

namespace ralnoDex.Core
{
    public abstract class Command :ICommand, IDisposable
	{
        protected ILogger _Log = null;

        protected DpiList<Parameter> _Requests = null;

        protected DpiList<Parameter> _Responses = null;

        protected string _Name = string.Empty;

		/// <summary>
		/// The lists are created here, so subclasses can use them from their own constructors
		/// without null checks.
		/// </summary>
		public Command(ILogger logger)
		{
            _Log = logger;

			_Requests = new DpiList<Parameter>();
			_Responses = new DpiList<Parameter>();
		}

		public abstract bool Initialize();

        public abstract byte[] Pack(IConfigurationElement configurationElement, DpiList<ReadSpecifier> readSpecifiers);

        public abstract byte[] Pack(IConfigurationElement configurationElement, DpiList<WriteSpecifier> writeSpecifiers);

        /// <summary>
        /// Reports the outcome as a StatusCode and hands back the parsed parameters and any error
        /// text through the out arguments.
        /// </summary>
        public abstract StatusCode Unpack(TransactionResponse response, out DpiList<Parameter> responseParameter, out string errorCode, out string errorInfo);


        public string Name
        {
            get => _Name;
            set
            {
                _Name = value;
            }
        }

        public void Dispose()
        {
            Dispose(true);
        }

        /// <summary>
        /// Public and virtual so subclasses can release their own state; after this runs both lists
        /// are null, so an override that touches them must do so before calling the base.
        /// </summary>
        public virtual void Dispose(bool disposable)
        {
            if(disposable)
            {
                if (_Requests != null)
                {
                    _Requests.Clear();
                    _Requests = null;
                }

                if (_Responses != null)
                {
                    _Responses.Clear();
                    _Responses = null;
                }
            }
        }
    }
}
