/*
 * A widget is a DockPanel with a bold header on top and a vertical StackPanel that holds the child
 * controls. Initialize creates the WidgetController, forwards its hot-state event, and asks the
 * device's control factory for a control for each ControlDefinition child. Children that are
 * themselves widgets are also kept in Widgets, so activation, deactivation and removal reach
 * nested widgets. Most members forward to Controller, so they need Initialize to have run first.
 */
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using ralnoDex.Core.Common;

namespace ralnoDex.Core.UI
{
    /// <summary>
    /// The WPF container a package DataTemplate holds as its root: ControlFactory.CreateWidget sets Definition,
    /// Device and Mode, then Initialize creates the controller and, through the control factory, a control for
    /// each control definition among the definition's children.
    /// </summary>
    public class Widget : DataControl, IWidget
    {
        /// <summary>
        /// Shown only when the label text is not empty and the definition does not set NoTitle (see
        /// SetHeaderLabel).
        /// </summary>
        private readonly TextBlock _Header = new TextBlock { FontWeight = FontWeights.Bold };
        private readonly StackPanel _Panel = new StackPanel();

        public Widget()
        {
            EnableCloseWidget = true;
            Widgets = new UIWidgetCollection();
            // The DockPanel's last child fills the remaining space, so the header docked at the
            // top takes only its own height and the panel gets the rest.
            Content = new DockPanel { Children = { _Header, _Panel } };
            DockPanel.SetDock(_Header, Dock.Top);
        }

        public event WidgetHotStateChangeDelegate WidgetHotStateChanged;
        public event SelectionChangedEventHandler SelectionChanged;

        public bool EnableCloseWidget { get; set; }
        public string WidgetName { get; set; }
        public OperationMode Mode { get; set; }
        public UIWidgetCollection Widgets { get; private set; }

        public bool IsDirty
        {
            get { return Controller != null && Controller.IsDirty; }
        }

        public override void Initialize()
        {
            base.Initialize();
            // A logger set by the control factory is kept; otherwise the device's logger is used.
            Logger = Logger ?? Device.Logger;
            WidgetName = Definition.Name;
            // The back reference lets the controller reach this widget.
            Controller = new WidgetController(Definition, Device, Mode) { Widget = this };
            // Forwards the controller's hot-state changes as this widget's own event, so listeners
            // only need the widget.
            Controller.WidgetHotStateChanged += () => WidgetHotStateChanged?.Invoke();
            Controller.Initialize();
            ApplyLabels();
            // Children of other definition types are not turned into controls here; the
            // controller's Initialize handles the subscription definitions.
            foreach (ControlDefinition child in Definition.Children.OfType<ControlDefinition>())
            {
                IControl control = Device.ControlFactory.CreateControl(Controller, child);
                // A control may be both: one that is not a UIElement is never shown but is still
                // tracked if it is a widget.
                if (control is UIElement)
                {
                    _Panel.Children.Add((UIElement)control);
                }
                if (control is IWidget)
                {
                    Widgets.Add((IWidget)control);
                }
            }
        }

        protected override void ApplyLabels()
        {
            SetHeaderLabel(Device.ResourceProvider.GetString(Definition.Label));
        }

        public void SetHeaderLabel(string str)
        {
            _Header.Text = str;
            // A collapsed header takes no layout space, so an untitled widget starts straight with
            // its controls.
            _Header.Visibility = string.IsNullOrEmpty(str) || Definition.NoTitle ? Visibility.Collapsed : Visibility.Visible;
        }

        public void CancelChanges()
        {
            Controller.CancelChanges();
        }

        public void ActivateWidget()
        {
            // Activation runs from the parent down; DeactivateWidget reverses this and stops the
            // children before their parent's controller.
            Controller.Activate();
            Widgets.ForEach(w => w.ActivateWidget());
        }

        public void DeactivateWidget()
        {
            Widgets.ForEach(w => w.DeactivateWidget());
            Controller.Deactivate();
        }

        public void ClearHotItems()
        {
            Controller.ClearAllHotItems();
        }

        public void SetEnableState(bool state)
        {
            Enabled = state;
        }

        public void Close()
        {
            Controller.Close();
        }

        public void Remove(string widgetName)
        {
            // Only direct children are searched, and the first widget with a matching name is
            // taken.
            IWidget widget = Widgets.FirstOrDefault(w => w.WidgetName == widgetName);
            if (widget == null)
            {
                return;
            }
            Widgets.Remove(widget);
            // The widget is detached from the list and the panel before Close deactivates it,
            // cancels its requests and drops its subscriptions, and before it is disposed.
            _Panel.Children.Remove(widget as UIElement);
            widget.Close();
            widget.Dispose();
        }

        public void RemoveAll()
        {
            // Iterates over a copy because Remove takes items out of Widgets during the loop.
            Widgets.ToList().ForEach(w => Remove(w.WidgetName));
        }

        public override void Dispose()
        {
            // The controller disposes the controls it holds, nested widgets among them.
            Controller?.Dispose();
            // Clears only this widget's list, without disposing the entries here.
            Widgets.Clear();
            base.Dispose();
        }
    }
}
