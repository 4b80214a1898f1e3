/*
 * Gives subclasses change notification and a dispose pattern: they call OnPropertyChanged with a
 * property name, and override Dispose(bool), which does nothing here.
 */
using System;
using System.ComponentModel;

namespace ZenveTor_HART_PrintUIP
{
    public class Base : INotifyPropertyChanged, IDisposable
    {
        /// <summary>
        /// Holds the subscribers added through the explicit event accessors.
        /// </summary>
        private PropertyChangedEventHandler _Handler;
        public Base()
        {
        }
        public event PropertyChangedEventHandler PropertyChanged
        {
            add
            {
                _Handler += value;
            }
            remove
            {
                _Handler -= value;
            }
        }
        protected void OnPropertyChanged(string info)
        {
            // With no subscribers, nothing is raised.
            _Handler?.Invoke(this, new PropertyChangedEventArgs(info));
        }
        public void Dispose()
        {
            this.Dispose(isDisposable: true);
            // Runs after the virtual cleanup.
            GC.SuppressFinalize(this);
        }
        protected virtual void Dispose(bool isDisposable)
        {
        }
    }
}
