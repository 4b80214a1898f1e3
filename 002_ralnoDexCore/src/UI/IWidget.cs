using System;
using ralnoDex.Core.Common;
using ralnoDex.Core.Subscription;
using System.Windows.Controls;

namespace ralnoDex.Core.UI
{
    /// <summary>
    /// Widget hot state delegate
    /// </summary>
    public delegate void WidgetHotStateChangeDelegate();
    /// <summary>
    /// The UI widget interface
    /// </summary>
    public interface IWidget : IControl, IDisposable
    {
        /// <summary>
        /// Sets the header label.
        /// </summary>
        /// <param name="str">The STR.</param>
        void SetHeaderLabel(string str);

        /// <summary>
        /// Gets or sets a value indicating whether to enable close widget
        /// A widget may have several active method controls
        /// close widget should be enabled only when all method controls are
        /// completed
        /// </summary>
        bool EnableCloseWidget { get; set; }

        /// <summary>
        /// Event to communicate widget hot state change
        /// </summary>
        event WidgetHotStateChangeDelegate WidgetHotStateChanged;

        /// <summary>
        /// Gets or sets a value indicating whether [is dirty].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [is dirty]; otherwise, <c>false</c>.
        /// </value>
        bool IsDirty { get; }

        /// <summary>
        /// Cancels the changes.
        /// </summary>
        void CancelChanges();

        /// <summary>
        /// Activates the widget.
        /// </summary>
        void ActivateWidget();

        /// <summary>
        /// Deactivates the widget.
        /// </summary>
        void DeactivateWidget();

        /// <summary>
        /// Gets/Sets the Name of the Widget
        /// </summary>
        string WidgetName { get; set; }
        
        /// <summary>
        /// Clears the hot items.
        /// </summary>
        void ClearHotItems();

        /// <summary>
        /// Inherits from IControl, set enabled or disabled
        /// </summary>
        /// <param name="state">The state.</param>
        void SetEnableState(bool state);

        /// <summary>
        /// Occurs when [selection changed].
        /// </summary>
        event SelectionChangedEventHandler SelectionChanged;

        /// <summary>
        /// Removes the specified widget name.
        /// </summary>
        /// <param name="widgetName">Name of the widget.</param>
        void Remove(string widgetName);

        /// <summary>
        /// Removes all.
        /// </summary>
        void RemoveAll();

        /// <summary>
        /// Gets the widgets.
        /// </summary>
        /// <value>
        /// The widgets.
        /// </value>
        UIWidgetCollection Widgets { get; }

        /// <summary>
        /// Gets/Sets the Name of the Widget
        /// </summary>
        string Name { get; set; }

        /// <summary>
        /// Diagnostics and Maintenance mode - Diagnostics is Default
        /// </summary>
        OperationMode Mode { get; set; }
        
        /// <summary>
        /// Closes the widget.
        /// </summary>
        void Close();
    }
}
