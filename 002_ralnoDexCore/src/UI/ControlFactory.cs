/*
 * Turns control definitions into WPF elements by looking up a DataTemplate whose resource key is
 * the definition's TypeOf string and loading its content. Initialize should run first: it reads a
 * XAML resource dictionary from a package stream and merges it into this UserControl's resources,
 * where SelectTemplate later finds the templates. CreateWidget builds a top-level widget, gives it
 * its definition, device and mode, initializes it and registers its controller with the device.
 * CreateControl builds a child control under a widget controller, initializes it, applies the
 * enable and visible rules and adds it to that controller. Failures are logged and return null or
 * false instead of throwing.
 */
using System.Windows.Controls;
using System.Windows;
using System.Windows.Input;
using System;
using System.Diagnostics;
using ralnoDex.Core.Configuration;
using ralnoDex.DataTypes;
using ralnoDex.Core.Common;
using ralnoDex.Core.Log;
using ralnoDex.Core.Data;
using ralnoDex.Core.Device;

namespace ralnoDex.Core.UI
{
    /// <summary>
    /// ControlFactory to create wigets
    /// </summary>
    public class ControlFactory : UserControl, IControlFactory
    {
        /// <summary>
        /// Shared by every method and handed on to each control that CreateControl builds; methods
        /// call it without a null check, so it must be set.
        /// </summary>
        protected ILogger _Log = null;

        /// <summary>
        /// Constructor with logger
        /// </summary>
        /// <param name="log"></param>
        public ControlFactory(ILogger log)
        {
            _Log = log;
        }

        /// <summary>
        /// SelectTemplate method to get resources of control
        /// </summary>
        /// <param name="ctrlDefinition"></param>
        /// <returns>control dataTemplate</returns>
        protected virtual DataTemplate SelectTemplate(ControlDefinition ctrlDefinition)
        {
            // Stays null on every failure path, so callers get null for a null definition, an
            // empty key, an unknown key or a resource that is not a DataTemplate.
            DataTemplate dataTemplate = null;
            if (null == ctrlDefinition)
            {
                _Log.Error("ControlFactory::SelectTemplate: Failed to get the Data Template. Control definition is Null or Empty.",
                    LogType.Application);
                return dataTemplate;
            }

            if (string.IsNullOrEmpty(ctrlDefinition.TypeOf))
            {
                _Log.Error("ControlFactory::SelectTemplate: Failed to get the Data Template. Control definition doesn't have resource definition.",
                    LogType.Application);
                return dataTemplate;
            }

            try
            {
                // FindResource searches this element, its logical ancestors and the application
                // resources, including merged dictionaries. It throws when the key is absent
                // rather than returning null, and the catch below turns that into a logged null
                // result.
                object res = FindResource(ctrlDefinition.TypeOf);
                if (null != res)
                {
                    // A resource found under the key but of another type becomes null through the
                    // as cast, and no log entry is written.
                    dataTemplate = res as DataTemplate;
                }
            }
            catch (ResourceReferenceKeyNotFoundException ex)
            {
                _Log.Error(string.Format("ControlFactory::SelectTemplate:Failed to get the Data Template. Resource Key {0} not found. \n Detailed information \n {1}",
                    ctrlDefinition.TypeOf, ex.Message), LogType.Application);
            }
            return dataTemplate;
        }

        /// <summary>
        /// Create widget from DPI Control definition
        /// </summary>
        /// <param name="device"></param>
        /// <param name="controlDefinition"></param>
        /// <param name="operationMode"></param>
        /// <returns>Idwget object pointer</returns>
        public IWidget CreateWidget(IDeviceModel device, ControlDefinition controlDefinition, OperationMode operationMode)
        {
            if (null == controlDefinition)
            {
                _Log.Error("ControlFactory :: CreateWidget: DataTemplate is not found. controlDefinition is NUll.",
                      LogType.Application);
                return null;
            }

            DataTemplate dataTemplate = SelectTemplate(controlDefinition);
            if (null == dataTemplate)
            {
                // Debug builds stop here to surface a configuration error; release builds only log
                // and return null.
                Debug.Assert(false);
                _Log.Error(string.Format("ControlFactory::CreateWidget: DataTemplate is not found. Name = {0}, Type = {1}",
                    controlDefinition.Name, controlDefinition.TypeOf), LogType.Application);
                return null;
            }

            // LoadContent creates a new element tree on each call, so every widget made from the
            // same template is its own instance.
            UIElement uiElement = dataTemplate.LoadContent() as UIElement;
            if (null == uiElement)
            {
                Debug.Assert(false);
                _Log.Error(string.Format("ControlFactory::CreateWidget:Failed to load DataTemplate. Name = {0}, Type = {1}",
                    controlDefinition.Name, controlDefinition.TypeOf), LogType.Application);
                return null;
            }

            // The template root is expected to implement both IControl and IWidget.
            if (uiElement is IControl)
            {
                IControl widget = uiElement as IControl;
                widget.Definition = controlDefinition;
                widget.Device = device;
                IWidget widgetIntf = uiElement as IWidget;

                // Definition, Device and Mode are all assigned before Initialize, so they are
                // available while the widget initializes.
                widgetIntf.Mode = operationMode;
                widgetIntf.Initialize();

                // The controller is read after Initialize returns, and the device must not be null
                // here.
                device.AddWidget(widget.Controller);

                return widgetIntf;
            }

            Debug.Assert(false);
            _Log.Error(string.Format("ControlFactory::CreateWidget:Control is not a IControl: Name = {0}, type = {1}",
                 controlDefinition.Name, controlDefinition.TypeOf), LogType.Application);
            return null;
        }

        /// <summary>
        /// Apply enable rule to widget
        /// </summary>
        /// <param name="control"></param>
        public virtual void ApplyEnableRule(IControl control)
        {
            if (null == control)
            {
                Debug.Assert(false, "DPI Control is null");
                return;
            }
            if (null == control.Definition)
            {
                Debug.Assert(false, "DPI Control is null");
                return;
            }

            //Apply enable rules
            control.Enabled = control.Definition.Enabled;

            if (null != control.Device)
            {
                //Device can modify/set the control property
                if (control.Device.IsObserver)
                {
                    // An observer device disables every control, whatever its definition says.
                    control.Enabled = false;
                }
            }
        }

        /// <summary>
        /// Apply visible rule to widget
        /// </summary>
        /// <param name="DPIControl"></param>
        public void ApplyVisibleRule(IControl DPIControl)
        {
            if (null == DPIControl)
            {
                Debug.Assert(false, "DPI Control is null");
                return;
            }
            if (null == DPIControl.Definition)
            {
                Debug.Assert(false, "DPI Control is null");
                return;
            }

            // Visibility comes only from the definition. Unlike ApplyEnableRule, there is no
            // device override and the method is not virtual.
            DPIControl.Visible = DPIControl.Definition.Visible;
        }

        /// <summary>
        /// Create a control which implement the IControl interface
        /// </summary>
        /// <param name="widget"></param>
        /// <param name="controlDefinition"></param>
        /// <returns>New control pointer</returns>
        public IControl CreateControl(IWidgetController widget, ControlDefinition controlDefinition)
        {
            IControl control = null;

            DataTemplate dataTemplate = SelectTemplate(controlDefinition);
            if (null == dataTemplate)
            {
                Debug.Assert(false);
                _Log.Error(string.Format("DataTemplate is not found. Name = {0}, Type = {1}",
                    controlDefinition.Name, controlDefinition.TypeOf), LogType.Application);
                return control;
            }

            // Unlike CreateWidget, the template root here only has to implement IControl; being a
            // UIElement is optional.
            control = dataTemplate.LoadContent() as IControl;
            if (null == control)
            {
                Debug.Assert(false);
                _Log.Error(string.Format("Failed to load DataTemplate. Name = {0}, Type = {1}",
                    controlDefinition.Name, controlDefinition.TypeOf), LogType.Application);
                return control;
            }

            if(control is UIElement)
            {
                // With Local mode, TabIndex values inside the control are ordered only among its
                // own children.
                KeyboardNavigation.SetTabNavigation((control as UIElement), KeyboardNavigationMode.Local);
            }

            control.Definition = controlDefinition;
            control.Controller = widget;
            control.Device = widget.Device;
            control.Logger = _Log;
            control.Initialize();

            // The rules run after Initialize, so the definition's Enabled and Visible values
            // override whatever Initialize set.
            ApplyEnableRule(control);
            ApplyVisibleRule(control);

            // The control is added to its controller only once it is fully configured.
            widget.AddControl(control);

            return control;
        }

        /// <summary>
        /// Initialize the controlfactory to get resource dictionary for controls
        /// </summary>
        /// <param name="package"></param>
        /// <param name="ctrlDictionaryPath"></param>
        /// <returns>bool</returns>
        public bool Initialize(IDPIPackage package, string ctrlDictionaryPath)
        {
            bool status = false;

            if (null == package)
            {
                _Log.Error("DeviceControlFactory:: Initialize:Failed to load Resource Dictionary file. DPI Package pointer is null",
                    LogType.Application);
                return status;
            }

            if (string.IsNullOrEmpty(ctrlDictionaryPath))
            {
                _Log.Error("DeviceControlFactory:: Initialize:Failed to load Resource Dictionary file. Control Dictionary resource name is null or empty",
                    LogType.Application);
                return status;
            }

            //Load control dictionary
            using (var ResourceDictionaryStream = package.GetFileStream(ctrlDictionaryPath))
            {
                if (null != ResourceDictionaryStream)
                {
                    // The direct cast throws InvalidCastException when the XAML root is not a
                    // ResourceDictionary.
                    var resources = (ResourceDictionary)System.Windows.Markup.XamlReader.Load(ResourceDictionaryStream);
                    // Each call adds another merged dictionary, and for duplicate keys the
                    // dictionary added last takes precedence in FindResource.
                    this.Resources.MergedDictionaries.Add(resources);

                    status = true;

                    ResourceDictionaryStream.Close();
                }
                else
                {
                    _Log.Error(string.Format("DeviceControlFactory:: Initialize:Failed to load Control Dictionary file {0} , UI May not load properly.", ctrlDictionaryPath), LogType.Application);
                }
            }

            // True only when the package returned a stream and its XAML was loaded and merged.
            return status;
        }
    }
}
