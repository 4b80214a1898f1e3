using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Threading;
using Fdi.DeviceAccess;
using Fdi.Dtm.Ui;
using Fdi.Frame;
using ralnoDex.Core;
using ralnoDex.Core.Common;
using ralnoDex.Core.Device;
using ralnoDex.Core.Log;
using ralnoDex.Core.UI;
using ralnoDex.Core.Util;
using ralnoDex.HART;
using ralnoDex.Service;

namespace ZenveTor_HART_ImportExportUIP
{
    /// <summary>
    /// The HART import/export plug-in as the FDI host opens it: Open brings up the device model over the host's
    /// device access and frame (no WPF type, so it runs anywhere), CreateViewModel then builds the view model.
    /// </summary>
    public class ImportExportUip : IDisposable
    {
        /// <summary>The device type of the package's registry this plug-in serves.</summary>
        public const string DeviceTypeName = "FEW5xxFEX6xxFExx1xHART";

        /// <summary>Public key token of the package assembly (ZenveTor_HART_ImportExportUIP.snk).</summary>
        public const string PackagePublicKeyToken = "0fd8cc149a11c949";

        private Context _Context;
        private IDeviceAccess _DeviceAccess;
        private FdiDeviceModelService _FdiDeviceModel;
        private FdiCommunicationChannel _CommunicationChannel;
        private FdiFrameUiServices _FrameUi;
        private bool _LaunchesShown;

        public ILogger Log { get; private set; }

        public DeviceModel DeviceModel { get; private set; }

        /// <summary>The operation mode of the host's context.</summary>
        private OperationMode Mode
        {
            get { return _Context == Context.Online ? OperationMode.Online : OperationMode.Offline; }
        }

        /// <summary>
        /// The package is this assembly, in the folder it was installed in (its code base, also when shadow-copied).
        /// </summary>
        public static AssemblyPackageInformation PackageInformation
        {
            get
            {
                AssemblyName name = typeof(ImportExportUip).Assembly.GetName();
                return new AssemblyPackageInformation(name.Name, name.Version.ToString(), PackagePublicKeyToken,
                    Path.GetDirectoryName(new Uri(name.CodeBase).LocalPath));
            }
        }

        /// <summary>
        /// Creates the device model for the host's context and culture (LCID), and goes online when the context is
        /// online. Null when the package does not give a model.
        /// </summary>
        public DeviceModel Open(Context context, IDeviceAccess deviceAccess, IFrame frame, uint cultureCode)
        {
            _Context = context;
            _DeviceAccess = deviceAccess;
            AssemblyPackageInformation package = PackageInformation;
            Log = new Logger("ImportExportUip", package.Path);
            _FdiDeviceModel = new FdiDeviceModelService(deviceAccess, Log);
            _CommunicationChannel = new FdiCommunicationChannel(deviceAccess, Log);
            _FrameUi = new FdiFrameUiServices(frame, Log);

            DeviceModel = DeviceFactory.CreateDeviceModel(cultureCode, DeviceTypeName, package,
                new FdiOfflineCommunicationChannel(deviceAccess, Log), _FrameUi, _FdiDeviceModel);
            if (DeviceModel == null)
            {
                Log.Error("ImportExportUip::Open: No device model for the package", LogType.Application);
                return null;
            }

            // Configurations, features, formatters, validators and the language; the control factory comes with the UI.
            DeviceModel.InitializeModel();
            if (context == Context.Online && !DeviceModel.EnableCommunication(_CommunicationChannel))
            {
                Log.Error("ImportExportUip::Open: Failed to go online", LogType.Application);
            }

            return DeviceModel;
        }

        /// <summary>
        /// Builds the device model's control factory once and creates the view model over the opened model (WPF).
        /// </summary>
        public BaseViewModel CreateViewModel()
        {
            if (DeviceModel.ControlFactory == null)
            {
                DeviceModel.InitializeControlFactory();
            }

            return new BaseViewModel(_Context, DeviceModel.TypeLoader as TypeLoader, PackageInformation, Log, _DeviceAccess, _FdiDeviceModel, DeviceModel)
            {
                HartDataSource = DeviceModel.OnlineDataSource as HartDataSource,
            };
        }

        /// <summary>
        /// The device UI (WPF, on the host's UI thread): the model's control factory once, then the root widget of the
        /// UI configuration's layoutSection, which creates its controls (the Ethernet control among them). Launched
        /// methods and popups are shown from then on.
        /// </summary>
        public IWidget CreateDeviceUi()
        {
            Dispatcher ui = Application.Current?.Dispatcher;
            if (ui != null && !ui.CheckAccess())
            {
                return ui.Invoke(() => CreateDeviceUi());
            }

            if (DeviceModel.ControlFactory == null && !DeviceModel.InitializeControlFactory())
            {
                Log.Error("ImportExportUip::CreateDeviceUi: Failed to initialize the control factory", LogType.Application);
                return null;
            }

            if (!_LaunchesShown)
            {
                _FrameUi.ShowMethod += ShowLayout;
                _FrameUi.ShowPopup += ShowLayout;
                _LaunchesShown = true;
            }

            ControlDefinition root = DeviceModel.UIConfiguration?.GetSection("layoutSection")?.Children.OfType<ControlDefinition>().FirstOrDefault();
            IWidget widget = DeviceModel.ControlFactory.CreateWidget(DeviceModel, root, Mode);
            widget?.ActivateWidget();
            return widget;
        }

        /// <summary>
        /// A launched method or popup: the widget of the UI configuration's layoutSection that the name gives, in a
        /// window of its own owned by the host's UI. An unknown name is logged.
        /// </summary>
        private void ShowLayout(string name)
        {
            Dispatcher ui = Application.Current?.Dispatcher;
            if (ui != null && !ui.CheckAccess())
            {
                ui.Invoke(() => ShowLayout(name));
                return;
            }

            ControlDefinition definition = DeviceModel?.UIConfiguration?.GetSection("layoutSection")?.GetElement(name) as ControlDefinition;
            if (definition == null)
            {
                Log.Error(string.Format("ImportExportUip::ShowLayout: No layout {0} in the UI configuration", name), LogType.Application);
                return;
            }

            IWidget widget = DeviceModel.ControlFactory.CreateWidget(DeviceModel, definition, Mode);
            if (widget == null)
            {
                Log.Error(string.Format("ImportExportUip::ShowLayout: Failed to create the widget {0}", name), LogType.Application);
                return;
            }

            Window window = new Window { Title = name, Content = widget, Owner = Application.Current?.MainWindow, SizeToContent = SizeToContent.WidthAndHeight };
            window.Closed += (sender, e) =>
            {
                widget.Close();
                widget.Dispose();
            };
            widget.ActivateWidget();
            window.Show();
        }

        public void Dispose()
        {
            DeviceModel?.Dispose();
            DeviceModel = null;
            _FdiDeviceModel?.Dispose();
        }
    }
}
