/*
 * Base class that raises PropertyChanged through a protected helper and holds a logger. Its
 * Dispose runs an empty virtual hook and suppresses finalization.
 */
using System;
using System.ComponentModel;

using ralnoDex.Core.Log;

namespace ralnoDex.Core
{
    public class DPIBase : INotifyPropertyChanged, IDisposable
	{ 
		protected PropertyChangedEventHandler _PropertyChanged;

		protected ILogger _Log = null;

		public DPIBase(ILogger logger)
		{
			_Log = logger;
		}

		public event PropertyChangedEventHandler PropertyChanged
		{
			add
			{
				_PropertyChanged += value;
			}
			remove
			{
				_PropertyChanged -= value;
			}
		}

		protected void OnPropertyChanged(string propertyName)
		{
			// With no subscribers the delegate is null, so invoking it without this check would
			// throw.
			if (_PropertyChanged != null)
			{
				_PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		/// <summary>
		/// Empty hook for subclasses to override with their own cleanup.
		/// </summary>
		protected virtual void Dispose(bool disposing)
		{

		}
	}
}
