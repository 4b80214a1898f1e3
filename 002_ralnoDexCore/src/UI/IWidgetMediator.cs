using System;
using ralnoDex.DataTypes;
using ralnoDex.Core.Data;
using System.Windows.Controls;

namespace ralnoDex.Core.UI
{
    /// <summary>
    /// Mediator Interface
    /// </summary>
    public interface IWidgetMediator : IDisposable
    {
        /// <summary>
        /// Gets the name.
        /// </summary>
        /// <value>
        /// The name.
        /// </value>
        string Name { get; }

        /// <summary>
        /// Call to initialize the mediator. Use to link up to the widget controller and other extensions of the Widget.
        /// </summary>
        void Initialize();

        /// <summary>
        /// On widget activation perform any specific tasks that need to be done here
        /// </summary>
        void OnWidgetActivate();
        
        /// <summary>
        /// On widget deactivation perform any specific tasks that need to be done here
        /// </summary>
        void OnWidgetDeactivate();


        /// <summary>
        /// Pres the read action.
        /// </summary>
        /// <param name="source">The source.</param>
        /// <param name="eventArgs">The <see cref="ReadItemsEventArgs"/> instance containing the event data.</param>
        void OnPreReadAction(object source, ReadItemsEventArgs eventArgs);
        
        /// <summary>
        /// Pres the read action.
        /// </summary>
        /// <param name="source">The source.</param>
        /// <param name="eventArgs">The <see cref="ReadResultItemsEventArgs"/> instance containing the event data.</param>
        void OnPostReadAction(object source, ReadResultItemsEventArgs eventArgs);
        
        /// <summary>
        /// Pres the write action.
        /// </summary>
        /// <param name="source">The source.</param>
        /// <param name="eventArgs">The <see cref="WriteItemsEventArgs"/> instance containing the event data.</param>
        void OnPreWriteAction(object source, WriteItemsEventArgs eventArgs);

        /// <summary>
        /// Pres the write action.
        /// </summary>
        /// <param name="source">The source.</param>
        /// <param name="eventArgs">The <see cref="WriteResultItemsEventArgs"/> instance containing the event data.</param>
        void OnPostWriteAction(object source, WriteResultItemsEventArgs eventArgs);
        
        /// <summary>
        /// Pres the edit action.
        /// </summary>
        /// <param name="sender">The <see cref="System.Object"/> instance containing the event data.</param>
        /// <param name="eventArgs">The <see cref="DataItemEventArgs"/> instance containing the event data.</param>
        void OnPreEditAction(object sender, DataItemEventArgs eventArgs);

        /// <summary>
        /// Pres the edit action. 
        /// </summary>
        /// <param name="sender">The <see cref="System.Object"/> instance containing the event data.</param>
        /// <param name="eventArgs">The <see cref="DataItemEventArgs"/> instance containing the event data.</param>
        void OnPostEditAction(object sender, DataItemEventArgs eventArgs);

        /// <summary>
        /// Dataitem value changed
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="eventArgs"></param>
        void OnDeviceValueChanged(object sender, DataItemEventArgs eventArgs);
    }
}
