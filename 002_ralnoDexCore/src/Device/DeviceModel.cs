/*
 * Models one device for the UI: it loads the package's FDA and UI configurations, builds feature,
 * formatter and validator managers, caches data items and widgets by name, and forwards dialog and
 * progress calls to the frame UI. The constructors resolve the logger, package and type loader
 * from the container. The channel constructor also creates the offline data source, and
 * EnableCommunication creates the online one. Initialize must run before data items or filtered
 * reads and writes are used, because they depend on _FDADeviceConfiguration. Upload and download
 * copy values group by group between the two sources on a thread-pool thread.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;
using ralnoDex.Core.Cache;
using ralnoDex.Core.Common;
using ralnoDex.Core.Communication;
using ralnoDex.Core.Configuration;
using ralnoDex.Core.Data;
using ralnoDex.Core.DataAccess;
using ralnoDex.Core.Delegates;
using ralnoDex.Core.Feature;
using ralnoDex.Core.Formatters;
using ralnoDex.Core.Interfaces;
using ralnoDex.Core.Localization;
using ralnoDex.Core.Log;
using ralnoDex.Core.UI;
using ralnoDex.Core.UI.Validators;
using ralnoDex.Core.Util;
using ralnoDex.DataTypes;

namespace ralnoDex.Core.Device
{
    /// <summary>
    /// Holds the status of the method, device type.
    /// </summary>
    public class DeviceModel : IDeviceModel, IDisposable
    {
        #region Members

        /// <summary>
        /// holds the OfflineDataSource
        /// </summary>
        protected IDataSource _OfflineDataSource = null;
        /// <summary>
        /// Holds the OnlineDataSource
        /// </summary>
        protected IDataSource _OnlineDataSource = null;
        /// <summary>
        /// Holds the featureManager AutoResrtEvent 
        /// </summary>
        private AutoResetEvent _FeatureResetEvent = null;
        /// <summary>
        /// Holds the formatterMagager AutoResetEvent
        /// </summary>
        private AutoResetEvent _FormatterResetEvent = null;
        /// <summary>
        /// Holds the ValidatorManager
        /// </summary>
        private IValidatorManager _ValidatorManager = null;
        /// <summary>
        /// Holds the DataItemCollection
        /// </summary>
        private DataItemCollection _VariableCollection = null;
        /// <summary>
        /// Holds the UIConfiguration
        /// </summary>
        protected UIConfiguration _UIConfiguration = null;
        /// <summary>
        /// Holds the CurrentCulture
        /// </summary>
        private string _CurrentCulture;
        /// <summary>
        /// Hold the IsStopped Status
        /// </summary>
        protected volatile bool _IsStopped = false;
        /// <summary>
        /// Holds the WidgetCollection
        /// </summary>
        protected WidgetCollection _WidgetCollection = null;
        /// <summary>
        /// Holds the RequestQueueLock
        /// </summary>
        protected object _RequestQueueLock = new object();
        /// <summary>
        /// Holds the RequestQueue
        /// </summary>
        protected PriorityQueue<DPIRequest> _RequestQueue = new PriorityQueue<DPIRequest>();
        /// <summary>
        /// Holds the ControlFactory
        /// </summary>
        protected IControlFactory _ControlFactory = null;
        /// <summary>
        /// Holds the OnlineStateChangeEvent
        /// </summary>
        protected OnlineStateChangeEventDelegate _OnlineStateChangedEvent = null;
        /// <summary>
        /// Holds the Logger
        /// </summary>
        protected ILogger _Log = null;
        /// <summary>
        /// holds the DPIContainer
        /// </summary>
        protected IDPIContainer _DPIContainer = null;
        /// <summary>
        /// Holds the Device Definition
        /// </summary>
        protected DataTypes.DeviceType _DeviceDefinition = null;
        /// <summary>
        /// Holds the Resource Provider
        /// </summary>
        protected IResourceProvider _ResourceProvider = null;
        /// <summary>
        /// Holds the Formatter Manager
        /// </summary>
        protected IFormatterManager _FormatterManager = null;
        /// <summary>
        /// Holds the Featuremanager
        /// </summary>
        protected IFeatureManager _FeatureManager = null;
        /// <summary>
        /// Holds the Device Package
        /// </summary>
        protected IDPIPackage _Package = null;
        /// <summary>
        /// Holds the TypeLoader
        /// </summary>
        protected ITypeLoader _TypeLoader = null;
        /// <summary>
        /// Holds the FDADeviceConfiguration
        /// </summary>
        protected FDADeviceConfiguration _FDADeviceConfiguration = null;
        /// <summary>
        /// Holds the FdiDeviceModel
        /// </summary>
        protected IFdiDeviceModel _FdiDeviceModel;
        /// <summary>
        /// Holds the IframeUI
        /// </summary>
        protected IFrameUi _FrameUi;
        #endregion

        #region Properties

        /// <summary>
        /// DPI Container
        /// </summary>
        public IDPIContainer Container
        {
            get { return _DPIContainer; }
        }

        /// <summary>
        /// Device Definition
        /// </summary>
        public DataTypes.DeviceType DeviceDefinition
        {
            get { return _DeviceDefinition; }
        }

        /// <summary>
        /// Resource Provider
        /// </summary>
        public IResourceProvider ResourceProvider
        {
            get { return _ResourceProvider; }
        }

        /// <summary>
        /// Formatter Manager
        /// </summary>
        public IFormatterManager FormatterManager
        {
            get { return _FormatterManager; }
        }

        /// <summary>
        /// Feature Manager
        /// </summary>
        public IFeatureManager FeatureManager
        {
            get { return _FeatureManager; }
        }

        /// <summary>
        /// DPI Package
        /// </summary>
        public IDPIPackage Package
        {
            get { return _Package; }
        }

        /// <summary>
        /// Type Loader
        /// </summary>
        public ITypeLoader TypeLoader
        {
            get { return _TypeLoader; }
        }

        /// <summary>
        /// Triggers Event when device online state changes
        /// </summary>
        public event OnlineStateChangeEventDelegate OnlineStateChangedEvent
        {
            // The event accessors add to and remove from the private delegate field, which
            // OnOnlineStateChange raises. Subscribers therefore share one multicast delegate, and
            // removing a handler that was never added has no effect.
            add { _OnlineStateChangedEvent += value; }
            remove { _OnlineStateChangedEvent -= value; }
        }

        /// <summary>
        /// FDA Device Configuration
        /// </summary>
        public FDADeviceConfiguration FDADeviceConfiguration
        {
            get { return _FDADeviceConfiguration; }
        }

        /// <summary>
        /// FrameUi pointer
        /// </summary>
        public IFrameUi FrameUi
        {
            get { return _FrameUi; }
        }

        /// <summary>
        /// WidgetCollection containing all active widget and its properties
        /// </summary>
        public WidgetCollection WidgetCollection
        {
            get { return _WidgetCollection; }
        }

        /// <summary>
        /// UIConfiguration 
        /// </summary>
        public UIConfiguration UIConfiguration
        {
            get { return _UIConfiguration; }
        }

        /// <summary>
        /// Logger
        /// </summary>
        public ILogger Logger
        {
            get { return _Log; }
        }

        /// <summary>
        /// Control Factory
        /// </summary>
        public ralnoDex.Core.UI.IControlFactory ControlFactory
        {
            get { return _ControlFactory; }
        }

        /// <summary>
        /// ValidatorManager
        /// </summary>
        public IValidatorManager ValidatorManager
        {
            get { return _ValidatorManager; }
        }

        /// <summary>
        /// Read and Write send every item whose definition is a DDVariableDefinition to this model,
        /// through BeginRead/EndRead and BeginWrite/EndWrite. It is set in the constructor and is
        /// never replaced afterwards.
        /// </summary>
        public IFdiDeviceModel FdiDeviceModel
        {
            get { return _FdiDeviceModel; }
        }

        /// <summary>
        /// The culture of the model's texts, picked from the package's languages.
        /// </summary>
        public string CurrentCulture
        {
            get { return _CurrentCulture; }
        }

        /// <summary>
        /// The online data source EnableCommunication created; null while offline.
        /// </summary>
        public IDataSource OnlineDataSource
        {
            get { return _OnlineDataSource; }
        }

        public bool IsObserver
        {
            get
            {
                // This always returns false, including for instances built with the constructor
                // that takes no communication channel.
                return false;
            }
        }
        #endregion

        #region Constructor

        /// <summary>
        /// Constructor for deviceModel when working as a Observer.
        /// </summary>
        /// <param name="deviceType"></param>
        /// <param name="fdiDeviceModel"></param>
        /// <param name="container"></param>
        /// <param name="currentCulture"></param>
        /// <param name="frameUi"></param>
        public DeviceModel(DataTypes.DeviceType deviceType, IFdiDeviceModel fdiDeviceModel,
            IDPIContainer container, string currentCulture, IFrameUi frameUi)
        {
            // This constructor creates no data source. Both _OfflineDataSource and
            // _OnlineDataSource stay null until InitializeDataSource or EnableCommunication
            // assigns them, so direct-access reads and writes fail with a log entry until then.
            _DeviceDefinition = deviceType;
            _CurrentCulture = currentCulture;
            _FdiDeviceModel = fdiDeviceModel;
            _DPIContainer = container;
            // The container must already hold registrations for ILogger, IDPIPackage and
            // ITypeLoader. The logger is resolved first because the ResourceProvider built two
            // lines later takes it as an argument.
            _Log = container.Resolve<ILogger>();
            _Package = container.Resolve<IDPIPackage>();
            _TypeLoader = container.Resolve<ITypeLoader>();
            // The resource provider is built from the caller's culture and the package. It is
            // registered in the container right after, so later resolves of IResourceProvider
            // through this container get this same instance.
            _ResourceProvider = new ResourceProvider(currentCulture, _Log, _Package);
            _FrameUi = frameUi;
            _DPIContainer.RegisterInstanceWithLifetimeManager<IResourceProvider>(_ResourceProvider);
            // Both collections start empty and stay non-null until Dispose(true) sets them to
            // null. The widget and data item methods rely on that.
            _VariableCollection = new DataItemCollection();
            _WidgetCollection = new WidgetCollection();
        }

        /// <summary>
        /// Constructor for the DeviceModel class.
        /// </summary>
        /// <param name="deviceType">Generic type information about a device type.</param>
        /// <param name="container">Generic container </param>
        /// <param name="communicationChannel"></param>
        /// <param name="currentCulture"></param>
        /// <param name="frameUi"></param>
        public DeviceModel(DataTypes.DeviceType deviceType, IFdiDeviceModel fdiDeviceModel, 
            IDPIContainer container, ICommunicationChannel communicationChannel, string currentCulture, IFrameUi frameUi)
            : this(deviceType, fdiDeviceModel, container, currentCulture, frameUi)
        {          
            // The chained constructor has already run when this line executes, so _Log,
            // _TypeLoader and _DPIContainer are available to InitializeDataSource. If the offline
            // source cannot be created, that is only logged and construction still succeeds,
            // leaving _OfflineDataSource null.
            InitializeDataSource(communicationChannel);
        }

        #endregion

        #region Public Methods
      
        /// <summary>
        /// Initializes the device model, then its control factory. InitializeModel is the part
        /// that names no WPF type.
        /// </summary>
        /// <returns>Returns true or false based on the result from the initialization.</returns>
        public bool Initialize()
        {
            // The control factory is built only when the model part succeeds. A false from either
            // step becomes the result of Initialize.
            if (!InitializeModel())
            {
                return false;
            }

            return InitializeControlFactory();
        }

        /// <summary>
        /// Creates the control factory over the package's resource dictionary (WPF, UI thread).
        /// </summary>
        public bool InitializeControlFactory()
        {
            _ControlFactory = new ControlFactory(_Log);
            // ResourceDictionary is read through PacakgeInfo without a null check. InitializeModel
            // has already verified both when Initialize calls this, but a direct call depends on
            // the device definition having them.
            return _ControlFactory.Initialize(_Package, _DeviceDefinition.PacakgeInfo.ResourceDictionary);
        }

        /// <summary>
        /// Initializes the device model by initializing the various device definition parameters:
        /// configurations, features, formatters, validators and the language.
        /// </summary>
        /// <returns>Returns true or false based on the result from the initialization.</returns>
        public bool InitializeModel()
        {
            // Each required part of the package information is checked in order, and the first one
            // that is missing stops initialization with false. The FDA configuration must load
            // before the UI configuration is even looked at.
            bool success = false;
            if (_DeviceDefinition == null)
            {
                _Log.Error("DeviceModel::Initialize:Device Initialization Failed. Device Definition is Null.", LogType.Application);
                return false;
            }

            if (_DeviceDefinition.PacakgeInfo == null)
            {
                _Log.Error("DeviceModel::Initialize: Device Initialization Failed. Client device definition not found in device registry.", LogType.Application);
                return false;
            }

            if (_DeviceDefinition.PacakgeInfo.FdaConfiguration == null)
            {
                _Log.Error("DeviceModel::Initialize: Device Initialization Failed. UI Configuration path not found in device registry.", LogType.Application);
                return false;
            }

            // The FDA configuration is loaded first because data item creation, read/write
            // filtering and upload/download all look up variable definitions through
            // _FDADeviceConfiguration.
            string fdaConfigPath = _DeviceDefinition.PacakgeInfo.FdaConfiguration;
            success = InitializeFDAConfiguration(fdaConfigPath);
            if (!success)
            {
                _Log.Error(string.Format("DeviceModel::Initialize:Device Initialization Failed. Failed to initialize th FDA Configuration {0}", fdaConfigPath), LogType.Application);
                return false;
            }

            if (_DeviceDefinition.PacakgeInfo.UIConfiguration == null)
            {
                _Log.Error("DeviceModel::Initialize: Device Initialization Failed. UI Configuration path not found in device registry.", LogType.Application);
                return false;
            }

            string uiConfigPath = _DeviceDefinition.PacakgeInfo.UIConfiguration;
            // A load failure of the UI configuration is fatal here. When it happens, features,
            // formatters and validators are never created and the event subscriptions below are
            // not made.
            success = InitializeUIConfiguration(uiConfigPath);
            if (!success)
            {
                _Log.Error("DeviceModel :: Initialize :Device Initialization Failed. Failed to initialize th UI Configuration", LogType.Application);
                return false;
            }

            // The resource dictionary is only checked for presence at this point.
            // InitializeControlFactory uses it later.
            if (_DeviceDefinition.PacakgeInfo.ResourceDictionary == null)
            {
                _Log.Error("DeviceModel::Initialize: Device Initialization Failed. Resource Dictionary not found in device registry.", LogType.Application);
                return false;
            }

            // Failures of features, formatters and validators are only logged, and initialization
            // goes on.
            success = InitializeFeatures();
            if (!success)
            {
                _Log.Error("DeviceModel::Initialize:Failed to initialize the features", LogType.Application);
            }

            success = InitializeFormatters();
            if (!success)
            {
                _Log.Error("DeviceModel::Initialize:Failed to initialize the formatters", LogType.Application);
            }

            success = InitializeValidators();
            if (!success)
            {
                _Log.Error("DeviceModel :: Initialize : Failed to initialize Validators", LogType.Application);
            }

            // The Initialize* methods above create their manager whenever the field is null, so
            // both managers exist here even if their own Initialize returned false. Each call of
            // InitializeModel adds one more subscription to these events.
            _FeatureManager.FeatureValueChanged +=  new FeatureValueChangedDelegate(OnFeatureValueChanged);
            _FormatterManager.FormatterValueChanged += new FormatterValueChangedDelegate(OnFormatterValueChanged);
            // The language culture is loaded last.
            _ResourceProvider.LoadLanguageCulture(_CurrentCulture);
            return true;
        }

        /// <summary>
        /// Initializes the FDA Device Configuration
        /// </summary>
        /// <param name="configPath">FDA configuration file path</param>
        /// <returns></returns>
        public virtual bool InitializeFDAConfiguration(string configPath)
        {
            // The configuration object comes from the container rather than being built with new.
            // Even when loading fails, the resolved instance stays in _FDADeviceConfiguration.
            bool success = false;
            _FDADeviceConfiguration = _DPIContainer.Resolve<FDADeviceConfiguration>();
            if (_FDADeviceConfiguration == null)
            {
                _Log.Error("DeviceBase::InitializeFDAConfiguration:Failed to create _FDADeviceConfiguration instance", LogType.Application);
                return success;
            }

            // With a null or empty path nothing is loaded and success stays false, which
            // InitializeModel treats as fatal.
            if (!string.IsNullOrEmpty(configPath))
            {
                success = _FDADeviceConfiguration.Load(configPath);
            }

            return success;
        }

        /// <summary>
        /// Initializes the Feature Manager
        /// </summary>
        /// <returns></returns>
        protected virtual bool InitializeFeatures()
        {
            // A manager that already exists, for example one set by a subclass or by an earlier
            // call, is reused. Initialize is still called on it every time.
            if (_FeatureManager == null)
            {
                _FeatureManager = new FeatureManager(this, _Log);
            }

            return _FeatureManager.Initialize();
        }

        /// <summary>
        /// Initializes the Formatter Manager
        /// </summary>
        /// <returns></returns>
        protected virtual bool InitializeFormatters()
        {
            // This follows the same pattern as InitializeFeatures: the manager is created once and
            // lazily, with this model and the logger, and then Initialize runs on every call.
            if (_FormatterManager == null)
            {
                _FormatterManager = new FormatterManager(this, _Log);
            }

            return _FormatterManager.Initialize();
        }

        /// <summary>
        /// Initializes the UIConfiguration
        /// </summary>
        /// <param name="configFile">UIConfiguration file path</param>
        /// <returns></returns>
        public virtual bool InitializeUIConfiguration(string configFile)
        {
            // The TypeLoader property returns _TypeLoader, which the constructor resolved from the
            // container. The new UIConfiguration is stored before the path is checked, so an empty
            // path leaves the field holding an unloaded instance.
            bool success = false;
            if (TypeLoader == null)
            {
                _Log.Error("DeviceModel :: InitializeUIConfiguration : Failed to create instance for DeviceConfiguration, Typeloader is null", LogType.Application);
                return success;
            }

            _UIConfiguration = new UIConfiguration(TypeLoader, _Log);
            if (_UIConfiguration == null)
            {
                _Log.Error("DeviceModel :: InitializeUIConfiguration : Failed to initialize UI configuration, Deviceconfiguration is null", LogType.Application);
                return success;
            }

            if (string.IsNullOrEmpty(configFile))
            {
                _Log.Error("DeviceModel :: InitializeUIConfiguration : Failed to initialize UI configuration, Configuration path is null", LogType.Application);
                return success;
            }

            _Log.Info("DeviceModel :: InitializeUIConfiguration : Loading Device Configuration " + configFile, LogType.Application);
            // The Load result is stored in success and returned. InitializeModel logs and stops on
            // false.
            return success = _UIConfiguration.Load(configFile);
        }

        /// <summary>
        /// Gets the feature name as input and returns true or false status about the feature availability
        /// </summary>
        /// <param name="name">Variable Name</param>
        /// <returns>Variable Status of type bool</returns>
        public bool IsFeatureEnabled(string name)
        {
            // The result is false both for a disabled feature and for an unusable call (empty name
            // or no manager). Only the log tells the two cases apart.
            if (string.IsNullOrEmpty(name))
            {
                _Log.Error("DeviceBase :: IsFeatureEnabled : Failed to check condition, argument is null", LogType.Application);
                return false;
            }

            if (_FeatureManager == null)
            {
                _Log.Error(string.Format("DeviceBase :: IsFeatureEnabled : Failed to check condition for {0} feature, Feature Manager is null", name), LogType.Application);
                return false;
            }

            return _FeatureManager.IsFeatureEnabled(name);
        }

        /// <summary>
        /// Gets a logical expression as input and returns true or false on matching it with the deviceState
        /// </summary>
        /// <param name="expressionString">Expression</param>
        /// <returns>True or False</returns>
        public bool IsFeatureSetMatch(string expressionString)
        {
            // ProcessDownload uses this to evaluate each variable's IncludeIf expression. An empty
            // expression or a missing manager yields false, which would skip the group.
            if (string.IsNullOrEmpty(expressionString))
            {
                _Log.Error("DeviceBase :: IsFeatureSetMatch : Failed to match expression, argument is null", LogType.Application);
                return false;
            }

            if (_FeatureManager == null)
            {
                _Log.Error(string.Format("DeviceBase :: IsFeatureSetMatch : Failed to match expression, expressionString {0}, Feature Manager is null", expressionString), LogType.Application);
                return false;
            }

            return _FeatureManager.IsFeatureSetMatch(expressionString);
        }

        #region Feature Manager Procedures
        /// <summary>
        /// Triggers this method on feature value change
        /// </summary>
        /// <param name="featureName"></param>
        private void OnFeatureValueChanged(string featureName)
        {
            // Any feature change refreshes the controls of every active widget, whichever feature
            // changed. The feature name is not used.
            RefreshWidgets();
        }

        /// <summary>
        /// Trigger this method on feature manager read operation
        /// </summary>
        private void ReadFeatureManager()
        {
            // This blocks the calling thread until the manager raises FeaturesReadComplete. An
            // AutoResetEvent stays signaled if Set happens before WaitOne, so a completion raised
            // inside SubscribeAll still releases the wait. If the event never fires, this call
            // never returns.
            if (_FeatureManager != null)
            {
                _FeatureResetEvent = new AutoResetEvent(false);
                // Each call creates a new reset event and adds another handler. Every handler Sets
                // whichever event the field holds at that moment.
                _FeatureManager.FeaturesReadComplete +=new FeaturesReadCompleteDelegate(OnFeaturesReadComplete);
                _FeatureManager.SubscribeAll(OperationMode.Online);
                _FeatureResetEvent.WaitOne();
            }
        }

        /// <summary>
        /// Triggers on feature read complete
        /// </summary>
        private void OnFeaturesReadComplete()
        {
            // The null check covers completions that arrive after Dispose(true) has closed the
            // event and set the field to null; such a completion is ignored.
            if (_FeatureResetEvent != null)
            {
                _FeatureResetEvent.Set();
            }
        }
        #endregion

        #region Formatter Manager Procedures
        /// <summary>
        /// Returns Formatter text in string format
        /// </summary>
        /// <param name="formatterType">formattype</param>
        /// <param name="value">Value</param>
        /// <param name="formatString">formatString</param>
        /// <returns>Formatted value</returns>
        public string GetFormattedText(string formatterType, Object value, string formatString)
        {

            // A null value or an empty formatter type gives an empty string instead of an
            // exception. formatString is passed on unchecked and may be null.
            if (string.IsNullOrEmpty(formatterType) || value == null)
            {
                _Log.Debug("DeviceBase :: GetFormatterText : Error getting the formatted text, argument is null returning empty string", LogType.Application);
                return string.Empty;
            }

            if (_FormatterManager == null)
            {
                _Log.Debug("DeviceBase :: GetFormatterText : Error getting the formatted text, Formatter Manager pointer is null", LogType.Application);
                return string.Empty;
            }

            return _FormatterManager.GetFormattedText(formatterType, value, formatString);
        }

        /// <summary>
        /// Refreshes the formatted value into controls
        /// </summary>
        public void RefreshFormattedValue()
        {
            // The collection is copied with ToList before iterating, so a widget added or removed
            // while it refreshes does not disturb the enumeration. Null and inactive widgets are
            // skipped.
            if (_WidgetCollection == null)
            {
                _Log.Debug("DeviceModel::RefreshFormattedValue:Failed to refresh widgets, _WidgetCollection is null", LogType.Application);
                return;
            }

            _WidgetCollection.ToList().ForEach(W =>
            {
                if (W != null && W.IsActive)
                {
                    W.RefreshFormattedValue();
                }
            });
        }

        /// <summary>
        /// Triggers this method on formatter value change
        /// </summary>
        /// <param name="formatterName">formatter name</param>
        private void OnFormatterValueChanged(string formatterName)
        {
            // Any formatter change re-applies formatting to every active widget, whichever
            // formatter changed.
            RefreshFormattedValue();
        }

        /// <summary>
        /// Triggers this method on formatter read operation
        /// </summary>
        private void ReadFormatterManager()
        {
            // This is the same blocking handshake as ReadFeatureManager, here waiting for
            // FormattersReadComplete after subscribing all formatters in online mode.
            if (_FormatterManager != null)
            {
                _FormatterResetEvent = new AutoResetEvent(false);
                _FormatterManager.FormattersReadComplete += new FormattersReadCompleteDelegate(OnFormattersReadComplete);
                _FormatterManager.SubscribeAll(OperationMode.Online);
                _FormatterResetEvent.WaitOne();
            }
        }

        /// <summary>
        /// Triggers this method on formatters read complete
        /// </summary>
        private void OnFormattersReadComplete()
        {
            // Late completions after Dispose(true) find the field null and are ignored.
            if (_FormatterResetEvent != null)
            {
                _FormatterResetEvent.Set();
            }
        }
        #endregion
        #region DataItem Collection Operations
        /// <summary>
        /// Gets from memory or creates a new bindable object.
        /// </summary>
        /// <param name="name">Dataitem Name</param>
        /// <param name="mode">Operation mode</param>
        /// <returns>Returns the new dataitem object.</returns>
        public IDataItem GetOrCreateDataItem(string name, OperationMode mode)
        {
            // This acts as a name-keyed cache. The first call for a name builds the item and
            // stores it, and later calls return that same instance. An empty name makes HasItem
            // false and CreateBindableDataItem return null, so the caller gets null.
            if (HasItem(name))
            {
                return GetDataItem(name);
            }

            IDataItem dataItem = CreateBindableDataItem(name, mode);
            if (dataItem == null)
            {
                _Log.Error("DeviceModel::GetOrCreateVariable:Failed to create bindable dataItem, return null", LogType.Application);
                return null;
            }
            // The new item is stored only after creation succeeds, so a failed creation leaves
            // nothing cached and the next call tries again.
            AddDataItem(dataItem);
            return dataItem;
        }

        /// <summary>
        /// Adds current dataitem to DataItemCollection
        /// </summary>
        /// <param name="dataItem"></param>
        public void AddDataItem(IDataItem dataItem)
        {
            // dataItem must not be null, because its Name is read before any check. An item whose
            // name is already present is dropped, so the first item stored under a name wins.
            if (HasItem(dataItem.Name))
            {
                return;
            }

            // The Contains call here checks the instance itself, while the HasItem call above
            // checks by name. Both guard against storing duplicates.
            if (_VariableCollection != null && !_VariableCollection.Contains(dataItem))
            {
                _VariableCollection.Add(dataItem);
            }
        }

        /// <summary>
        /// Returns the corresponding dataitem associated with the name supplied.
        /// </summary>
        /// <param name="name">Dataitem Name</param>
        /// <returns>Returns the dataitem object.</returns>
        public IDataItem GetDataItem(string name)
        {
            // An empty name is logged as a warning and gives null, which is the same result as a
            // name that is simply not cached.
            if (string.IsNullOrEmpty(name))
            {
                _Log.Warning("DeviceBase :: GetVariable : Failed to get variable, Argument (variable name) is null", LogType.Application);
                return null;
            }

            if (_VariableCollection != null && _VariableCollection.Contains(name))
            {
                return _VariableCollection[name];
            }

            return null;
        }

        /// <summary>
        /// Checks if the current variable collection is already created
        /// </summary>
        /// <param name="name">Dataitem name</param>
        /// <returns></returns>
        public bool HasItem(string name)
        {
            // Before construction finishes, and after Dispose(true) has set the collection to
            // null, this always returns false.
            if (string.IsNullOrEmpty(name))
            {
                _Log.Warning("DeviceBase :: HasVariable : Failed to check variable in variableCollection, variable name is null", LogType.Application);
                return false;
            }

            if (_VariableCollection != null && _VariableCollection.Contains(name))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Instantiates single instance of DataItem.
        /// </summary>
        /// <param name="dataItemName">DataItemName</param>
        /// <returns></returns>
        public IDataItem CreateBindableDataItem(string dataItemName, OperationMode mode)
        {
            // The item is built in steps: the definition comes from "variableSection", the
            // concrete type from the FDA configuration by the definition's TypeOf, and the
            // instance from reflection. Each missing step is logged and returns null. The created
            // item is not added to the collection here; only GetOrCreateDataItem does that.
            IDataItem dataItem = null;
            Object bindableObject = null;
            if (string.IsNullOrEmpty(dataItemName))
            {
                _Log.Error("DeviceModel::CreateBindableDataItem: Failed to Create DataItem. dataItemName is empty or Null", LogType.Application);
                return dataItem;
            }

            // GetVariableDefinition passes an empty name to Guard before any lookup, but the check
            // above already returns for that case.
            VariableDefinition variableDefinition = GetVariableDefinition(dataItemName);
            if (variableDefinition == null)
            {
                _Log.Error(String.Format("DeviceModel::CreateBindableDataItem: Failed to Create DataItem. Could not found data item definition for {0}", dataItemName), LogType.Application);
                return dataItem;
            }

            if (FDADeviceConfiguration == null)
            {
                _Log.Error("DeviceModel::CreateBindableDataItem:Failed to Create DataItem. FDADeviceConfiguration is Null", LogType.Application);
                return dataItem;
            }

            Type bindableItemType = FDADeviceConfiguration.GetConfigElementType(variableDefinition.TypeOf);
            if (bindableItemType == null)
            {
                _Log.Error("DeviceModel::CreateBindableDataItem:Failed to Create DataItem. bindableItemType is Null", LogType.Application);
                return dataItem;
            }

            if (_ResourceProvider == null)
            {
                _Log.Error("DeviceModel::CreateBindableDataItem:Failed to Create DataItem. ResourceProvider is Null", LogType.Application);
                return dataItem;
            }

            try
            {
                // The resolved type needs a public constructor taking, in this order, the
                // definition, this model, the resource provider, the logger and the mode. Any
                // other signature makes CreateInstance throw, which is logged and turned into a
                // null result.
                bindableObject = Activator.CreateInstance(bindableItemType, new Object[] { variableDefinition, this, _ResourceProvider, _Log , mode});
            }
            catch (Exception e)
            {
                _Log.Exception(string.Format("DeviceModel::CreateBindableDataItem: Failed to create data item instance for the type {0} and definition {1}", bindableItemType, variableDefinition.Name), e, LogType.Application);
                return dataItem;
            }

            if (bindableObject == null)
            {
                _Log.Error(string.Format("DeviceModel::CreateBindableDataItem: Failed to Create Data Iteminstance for the type {0} and definition {1}", bindableItemType, variableDefinition.Name), LogType.Application);
                return dataItem;
            }

            // The as cast returns null if the created type does not implement IDataItem, so such a
            // type also yields null, but without a log entry.
            dataItem = bindableObject as IDataItem;
            return dataItem;
        }
        #endregion

        #region Validators
        /// <summary>
        /// Initializes ValidatorManager
        /// </summary>
        /// <returns></returns>
        protected bool InitializeValidators()
        {
            // This follows the lazy pattern of the other managers. InitializeModel only logs a
            // false result, so the validator manager exists even if its initialization failed.
            if (_ValidatorManager == null)
            {
                _ValidatorManager = new ValidatorManager(this, _Log);
            }

            return _ValidatorManager.Initialize();
        }

        /// <summary>
        /// Gets the validator object associated with the validator name
        /// </summary>
        /// <param name="name">validator name</param>
        /// <returns>Validator object</returns>
        public IValidator GetValidator(string name)
        {
            // Before InitializeModel has run there is no manager, and every name gives null.
            if (_ValidatorManager == null)
            {
                return null;
            }

            return _ValidatorManager.GetValidator(name);
        }
        #endregion

        #region Widget Collection

        /// <summary>
        /// Adds widget into WidgetCollection.
        /// </summary>
        /// <param name="widget"></param>
        public void AddWidget(IWidgetController widget)
        {
            // Widgets are keyed by Name, so a second widget with the same name is silently ignored
            // and the first one stays registered.
            if (widget == null)
            {
                return;
            }

            if (_WidgetCollection.Contains(widget.Name))
            {
                return;
            }

            _WidgetCollection.Add(widget);
        }

        /// <summary>
        /// Removes widget from the _WidgetCollection.
        /// </summary>
        /// <param name="widget"></param>
        public void RemoveWidget(IWidgetController widget)
        {
            // The widget is removed by name, so whichever widget is stored under that name is
            // removed, even if it is a different instance from the one passed in.
            if (widget == null || widget.Name == null)
            {
                return;
            }

            if (_WidgetCollection != null && _WidgetCollection.Contains(widget.Name))
            {
                _WidgetCollection.Remove(widget.Name);
            }
        }

        /// <summary>
        /// Gets the widget based on thw name.
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public IWidgetController GetWidget(string name)
        {
            IWidgetController widget = null;
            // An unknown name gives null rather than an exception.
            if (_WidgetCollection.Contains(name))
            {
                widget = _WidgetCollection[name];
            }
            return widget;
        }

        /// <summary>
        /// The collection's Dispose runs before Clear empties it. Unlike Dispose(true), the field
        /// keeps the same collection instance afterwards.
        /// </summary>
        public void RemoveAllWidgets()
        {
            _WidgetCollection.Dispose();
            _WidgetCollection.Clear();
        }

        /// <summary>
        /// Refreshes controls on all the active widget.
        /// </summary>
        public void RefreshWidgets()
        {
            // This runs for every FeatureValueChanged event. It refreshes a ToList snapshot of the
            // collection and skips null and inactive widgets, as RefreshFormattedValue does.
            if (_WidgetCollection == null)
            {
                _Log.Debug("DeviceModel::RefreshWidgets:Failed to refresh widgets, _WidgetCollection is null", LogType.Application);
                return;
            }

            _WidgetCollection.ToList().ForEach(W =>
            {
                if (W != null && W.IsActive)
                {
                    W.RefreshControls();
                }
            });
        }
        #endregion

        #region FrameUI Operations
        /// <summary>
        /// Displays message box to user based on the messageBoxText
        /// </summary>
        /// <param name="messageBoxText">Message Context</param>
        /// <returns>MessageBoxResult </returns>
        public MessageBoxResult ShowMessageBox(string messageBoxText)
        {
            // When there is no frame UI, or the text is null or empty, buttonCancel is returned,
            // so a caller sees the failure as if the user had cancelled.
            if (_FrameUi == null)
            {
                _Log.Error("DeviceModel::ShowMessageBox:Failed to show message box to user, IFrameUi instance is null", LogType.Application);
                return MessageBoxResult.buttonCancel;
            }

            if ( String.IsNullOrEmpty(messageBoxText))
            {
                _Log.Error("DeviceModel::ShowMessageBox:Failed to show message box to user, Invalid input arguments.", LogType.Application);
                return MessageBoxResult.buttonCancel;
            }

            return _FrameUi.ShowMessageBox(messageBoxText);
        }

        /// <summary>
        /// Displays message box to the user with the caption and messageboxtext.
        /// </summary>
        /// <param name="messageBoxText">Message Context</param>
        /// <param name="caption">window caption</param>
        /// <returns></returns>
        public MessageBoxResult ShowMessageBox(string messageBoxText, string caption)
        {
            // This has the same guards and buttonCancel fallback as the single-argument overload.
            // The caption is not checked and goes to the frame UI as given.
            if (_FrameUi == null)
            {
                _Log.Error("DeviceModel::ShowMessageBox:Failed to show message box to user, IFrameUi instance is null", LogType.Application);
                return MessageBoxResult.buttonCancel;
            }

            if ( String.IsNullOrEmpty(messageBoxText))
            {
                _Log.Error("DeviceModel::ShowMessageBox:Failed to show message box to user, Invalid input arguments.", LogType.Application);
                return MessageBoxResult.buttonCancel;
            }

            return _FrameUi.ShowMessageBox(messageBoxText, caption);
        }

        /// <summary>
        /// Displays message box to the user with the caption , messageBoxText and messageButtons.
        /// </summary>
        /// <param name="messageBoxText">Message Context</param>
        /// <param name="caption">window caption</param>
        /// <param name="button">Message Buttons</param>
        /// <returns>MessageBoxResult</returns>
        public MessageBoxResult ShowMessageBox(string messageBoxText, string caption, MessageButtons button)
        {
            // This has the same guard pattern; the button set is passed through unchanged.
            if (_FrameUi == null)
            {
                _Log.Error("DeviceModel::ShowMessageBox:Failed to show message box to user, IFrameUi instance is null", LogType.Application);
                return MessageBoxResult.buttonCancel;
            }

            if ( String.IsNullOrEmpty(messageBoxText))
            {
                _Log.Error("DeviceModel::ShowMessageBox:Failed to show message box to user, Invalid input arguments.", LogType.Application);
                return MessageBoxResult.buttonCancel;
            }

            return _FrameUi.ShowMessageBox(messageBoxText, caption, button);
        }

        /// <summary>
        /// Displays message box to the user with the caption , messageBoxText and MessageButtons and MesssageType.
        /// </summary>
        /// <param name="messageBoxText">message context</param>
        /// <param name="caption">windowCaption</param>
        /// <param name="button">MessageButtons</param>
        /// <param name="messageType">messageBoxIcon</param>
        /// <returns>MessageBoxResult</returns>
        public MessageBoxResult ShowMessageBox(string messageBoxText, string caption, MessageButtons button, MessageType messageType)
        {
            // This has the same guard pattern; the buttons and message type are passed through
            // unchanged.
            if (_FrameUi == null)
            {
                _Log.Error("DeviceModel::ShowMessageBox:Failed to show message box to user, IFrameUi instance is null", LogType.Application);
                return MessageBoxResult.buttonCancel;
            }

            if (String.IsNullOrEmpty(messageBoxText))
            {
                _Log.Error("DeviceModel::ShowMessageBox:Failed to show message box to user, Invalid input arguments.", LogType.Application);
                return MessageBoxResult.buttonCancel;
            }

            return _FrameUi.ShowMessageBox(messageBoxText, caption, button, messageType);
        }

        /// <summary>
        ///  Displays message box to the user with the caption , messageBoxText and MessageButtons and MesssageType and defaultResult.
        /// </summary>
        /// <param name="msgContent">message context</param>
        /// <param name="title">windowCaption</param>
        /// <param name="msgBoxBtn">MessageButtons</param>
        /// <param name="msgType">messageBoxIcon</param>
        /// <param name="defaultResult">default result</param>
        /// <returns>MessageBoxResult</returns>
        public MessageBoxResult ShowMessageBox(string msgContent, string title, MessageButtons msgBoxBtn, MessageType msgType, MessageBoxResult defaultResult)
        {
            // The parameter names differ from the other overloads, but the guards are the same.
            // defaultResult goes to the frame UI and is not what this method returns on failure;
            // that remains buttonCancel.
            if (_FrameUi == null)
            {
                _Log.Error("DeviceModel::ShowMessageBox:Failed to show message box to user, IFrameUi instance is null", LogType.Application);
                return MessageBoxResult.buttonCancel;
            }

            if (String.IsNullOrEmpty(msgContent))
            {
                _Log.Error("DeviceModel::ShowMessageBox:Failed to show message box to user, Invalid input arguments.", LogType.Application);
                return MessageBoxResult.buttonCancel;
            }

            return _FrameUi.ShowMessageBox(msgContent, title, msgBoxBtn, msgType, defaultResult);
        }

        /// <summary>
        /// Notifies the user when auditTrail event encountered in the device.
        /// </summary>
        /// <param name="auditTrailNotification"></param>
        /// <param name="description"></param>
        /// <param name="isOnlineNotification"></param>
        public void NotifyAuditTrailEvents(DpiList<AuditTrailNotification> auditTrailNotification, string description, bool isOnlineNotification)
        {
            // Only the notification list is checked. description may be null and is passed on as
            // given.
            if (_FrameUi == null)
            {
                _Log.Error("DeviceModel::NotifyAuditTrailEvents:Failed to record the auditTrail Notifications, IFrameUi instance is null", LogType.Application);
                return;
            }

            if (auditTrailNotification == null)
            {
                _Log.Error("DeviceModel::NotifyAuditTrailEvents:Failed to record the auditTrail Notifications, Invalid input arguments", LogType.Application);
                return;
            }

            _FrameUi.NotifyAuditTrailEvents(auditTrailNotification, description, isOnlineNotification);
        }

        /// <summary>
        /// Launches the popup window by specifing the popupname.
        /// </summary>
        /// <param name="popupName"></param>
        public void LaunchPopup(string popupName)
        {
            // The popup name is not checked here and goes to the frame UI as given.
            if (_FrameUi == null)
            {
                _Log.Error("DeviceModel::LaunchPopup:Failed to launch a popup window, IFrameUi instance is null", LogType.Application);
                return;
            }

            _FrameUi.LaunchPopup(popupName);
        }

        /// <summary>
        /// Launches the method window by specifing the methodName.
        /// </summary>
        /// <param name="methodName"></param>
        public void LaunchMethod(string methodName)
        {
            if (_FrameUi == null)
            {
                _Log.Error("DeviceModel::LaunchMethod:Failed to launch a method window, IFrameUi instance is null", LogType.Application);
                return;
            }

            _FrameUi.LaunchMethod(methodName);
        }

        /// <summary>
        /// Displays progress information to the user.
        /// </summary>
        /// <param name="message">Message Context</param>
        /// <param name="cancelCallback">Cancel call back</param>
        /// <returns>Gets the ProgressId</returns>
        public Guid ShowProgress(string message, CancelEventHandler cancelCallback)
        {
            // Guid.Empty tells the caller that no progress display was opened, so there is no id
            // to update or end later.
            if (_FrameUi == null)
            {
                _Log.Error("DeviceModel::ShowProgress:Failed to Show Progress, IFrameUi instance is null", LogType.Application);
                return Guid.Empty;
            }

            return _FrameUi.ShowProgress(message, cancelCallback);
        }

        /// <summary>
        /// Updates the progress based on the ProgressInfo.
        /// </summary>
        /// <param name="progressInfo">Progress Information</param>
        public void UpdateProgress(ProgressInfo progressInfo)
        {
            // Without a frame UI the update is only logged and dropped.
            if (_FrameUi == null)
            {
                _Log.Error("DeviceModel::UpdateProgress:Failed to update the Progress data, IFrameUi instance is null", LogType.Application);
                return;;
            }

            _FrameUi.UpdateProgress(progressInfo);
        }

        /// <summary>
        /// Ends the Progress window based Progress info.
        /// </summary>
        /// <param name="progressInfo"></param>
        public void EndShowProgress(ProgressInfo progressInfo)
        {
            // Without a frame UI the end request is only logged and dropped.
            if (_FrameUi == null)
            {
                _Log.Error("DeviceModel::UpdateProgress:Failed to end the Progress data, IFrameUi instance is null", LogType.Application);
                return;
            }

            _FrameUi.EndShowProgress(progressInfo);
        }
        #endregion

        #region Device Model Operations
        /// <summary>
        /// Enables the online device communication.
        /// </summary>
        /// <param name="communicationChannel">communication channel</param>
        /// <returns>true on success</returns>
        public bool EnableCommunication(IOnlineCommunicationChannel communicationChannel)
        {
            // The online entry is found by comparing each data source name in lower case with
            // "online", so "Online" and "ONLINE" both match, and the first match is used. Its type
            // is loaded through the type loader and constructed with the channel, the container
            // and the logger.
            if (communicationChannel == null)
            {
                _Log.Error("DeviceModel::EnableCommunication:Failed to initialize the online dataSource, input arguments are invalid or null", LogType.Application);
                return false;
            }

            DataSources dataSources = _DeviceDefinition.DataSources;
            if (dataSources == null || dataSources.DataSource == null)
            {
                _Log.Error("DeviceModel::EnableCommunication:Failed to initialize the online dataSource, unable to retrive dataSources from device Registry", LogType.Application);
                return false;
            }

            DataSourceType dataSource = dataSources.DataSource.Find(D => D.Name.ToLower().Equals("online"));
            if (dataSource == null)
            {
                _Log.Error("DeviceModel::EnableCommunication:Failed to initialize the online dataSource, could not find the online dataSource definitions", LogType.Application);
                return false;
            }

            Type dataSourceType = _TypeLoader.LoadType(dataSource.Type);
            if (dataSourceType == null)
            {
                _Log.Error(String.Format("DeviceModel::EnableCommunication:Failed to initialize online datasource - {0}, failed to load DatasSource Type {1}", dataSource.Name,dataSource.Type), LogType.Application);
                return false;
            }

            try
            {
                // The as cast leaves _OnlineDataSource null if the type does not implement
                // IDataSource. The constructor of that type must accept the channel, the container
                // and the logger in that order.
                _OnlineDataSource = Activator.CreateInstance(dataSourceType, new Object[] { communicationChannel, _DPIContainer, _Log }) as IDataSource;
            }
            catch (Exception e)
            {
                _Log.Exception(String.Format("DeviceModel::EnableCommunication:Failed to create DataSource Type instance for the type {0}", dataSourceType), e, LogType.Application);
                return false;
            }

            if (_DeviceDefinition == null || _DeviceDefinition.PacakgeInfo == null || _DeviceDefinition.PacakgeInfo.ProtocolConfiguration == null)
            {
                _Log.Error("DeviceModel::EnableCommunication:Failed to initialize DataSource, could not find the protocol configuration in deviceType", LogType.Application);
                return false;
            }

            // The source is initialized with the protocol configuration from the package
            // information, and its result is not examined. Reaching this line makes
            // EnableCommunication return true.
            _OnlineDataSource.Initialize(_DeviceDefinition.PacakgeInfo.ProtocolConfiguration);
            return true;
        }

        /// <summary>
        /// Disables the device communication.
        /// </summary>
        /// <returns>Returns true on success.</returns>
        public bool DisableCommunication()
        {
            // This always returns true. Afterwards, online direct reads and writes fail with a log
            // entry, and upload and download abort because they need the online source.
            if (_OnlineDataSource != null)
            {
                _OnlineDataSource.Dispose();
                _OnlineDataSource = null;
            }

            return true;
        }
        #endregion

        #region Read/Write Data

        #region Read Data
        /// <summary>
        /// Reads a collection of items to the device. The callback is invoked when the operation is complete.
        /// </summary>
        /// <param name="context">Operation context</param>
        /// <param name="itemsToRead">The collection of items to read.</param>
        /// <param name="readCallback">The callback to invoke when the operation completes.</param>
        /// <param name="callback">Call back for telling the status.</param>
        /// <param name="asyncState">Asynchronous state to be returned to the callback</param>
        /// <returns></returns>
        public IAsyncResult Read(OperationContext context, DpiList<ReadSpecifier> itemsToRead, DeviceReadCallback readCallback, AsyncCallback callback, Object asyncState)
        {
            // Direct-access items are read first. DD items are read only inside that read's
            // callback, so their results follow the direct ones in readResult. Both callbacks
            // append to the same readResult list, which is what readCallback finally receives.
            DpiList<ReadSpecifier> ddItems;
            IAsyncResult asyncResult = null;
            DpiList<ReadResult> readResult = new DpiList<ReadResult>();
            DpiList<ReadSpecifier> deviceItems;
            // FilterReadItems leaves a list null when no item of that kind is found. If both lists
            // are null, nothing is started, no callback ever runs and Read returns null.
            FilterReadItems(itemsToRead, out ddItems, out deviceItems);

            // When ReadDirectAccessItems finds no data source it returns null without calling its
            // callback. In that case the DD items are not read either and neither callback is
            // invoked.
            if (deviceItems != null)
            {
                asyncResult = ReadDirectAccessItems(context, deviceItems,
                    delegate(DpiList<ReadResult> response)
                    {
                        if(response != null)
                        {
                            readResult.AddRange(response);
                        }

                        if (ddItems != null)
                        {
                            // The AsyncCallback later receives the captured asyncResult variable.
                            // This branch overwrites it with the DD operation, while Read itself
                            // has already returned the direct-access operation.
                            asyncResult = ReadDDItems(context, ddItems,
                                delegate(DpiList<ReadResult> ddresponse)
                                {
                                 if(ddresponse != null)
                                    {
                                        readResult.AddRange(ddresponse);
                                   }

                                 readCallback(readResult);

                                 if(callback != null)
                                 {
                                 callback(asyncResult);
                                 }

                                });
                        }
                        else
                        {
                            readCallback(readResult);
                            if(callback != null)
                            {
                            callback(asyncResult);
                            }
                        }


                     });
            }
            else if(ddItems!= null)
            {
                // Only DD items are present, so the single DD read reports through readCallback
                // and then callback, which receives the same result Read returns.
                asyncResult = ReadDDItems(context, ddItems,
                    delegate(DpiList<ReadResult> ddresponse)
                    {
                        if(ddresponse != null)
                        {
                            readResult.AddRange(ddresponse);
                        }

                    readCallback(readResult);

                    if(callback != null)
                        {
                        callback(asyncResult);
                        }
                      });
            }

            return asyncResult;
        }

        /// <summary>
        /// Filters the current readspecifiers to ddItems and nromalReadSpecifiers
        /// </summary>
        /// <param name="itemsToRead">Specifiers to read</param>
        /// <param name="ddItems">Contains ddItems</param>
        /// <param name="deviceItems">Conatins deviceItems</param>
        private void FilterReadItems(DpiList<ReadSpecifier> itemsToRead, out DpiList<ReadSpecifier> ddItems, out DpiList<ReadSpecifier> deviceItems)
        {
            // Items are sorted by their variable definition. Null specifiers and unknown names are
            // skipped. A list is created when the first item of its kind appears, even if access
            // then excludes that item, so a list can be non-null but empty. itemsToRead itself
            // must not be null.
            ddItems = null;
            deviceItems = null;
            foreach (ReadSpecifier readSpecifier in itemsToRead)
            {
                if (readSpecifier == null)
                {
                    continue;
                }

                // The definition comes straight from _FDADeviceConfiguration, so InitializeModel
                // must have loaded it before Read is called.
                VariableDefinition variableDefinition = _FDADeviceConfiguration.GetVariableDefinition(readSpecifier.Name);
                if (variableDefinition == null)
                {
                    _Log.Error("DeviceModel::FilterReadItems:VariableDefinition is not found for the item " + readSpecifier.Name, LogType.Application);
                    continue;
                }
                else if (variableDefinition is DDVariableDefinition)
                {
                    if (ddItems == null)
                    {
                        ddItems = new DpiList<ReadSpecifier>();
                    }

                    DDVariableDefinition ddVariableDefinition = variableDefinition as DDVariableDefinition;
                    // Access is compared case-insensitively with the enum names, so "Read", "read"
                    // and "ReadWrite" qualify. For example, a DD variable with Access "Write"
                    // creates an empty ddItems list, and Read then starts a DD read with zero
                    // items.
                    if (ddVariableDefinition.Access.ToLower() == AccessType.Read.ToString().ToLower() ||
                        ddVariableDefinition.Access.ToLower() == AccessType.ReadWrite.ToString().ToLower())
                    {
                        ddItems.Add(readSpecifier);
                    }
                }
                else if (variableDefinition != null)
                {
                    if (deviceItems == null)
                    {
                        deviceItems = new DpiList<ReadSpecifier>();
                    }

                    if (variableDefinition.Access.ToLower() == AccessType.Read.ToString().ToLower() ||
                        variableDefinition.Access.ToLower() == AccessType.ReadWrite.ToString().ToLower())
                    {
                        deviceItems.Add(readSpecifier);
                    }
                }
            }
        }

        /// <summary>
        /// Read Ddictionary items
        /// </summary>
        /// <param name="context">Operation context</param>
        /// <param name="ddItems">Collection of dd items to read</param>
        /// <param name="readCallback">Callback function on read complete</param>
        /// <returns>Async result</returns>
        private IAsyncResult ReadDDItems(OperationContext context, DpiList<ReadSpecifier> ddItems, DeviceReadCallback readCallback)
        {
            // Default results, one Bad result per item, are built before the read starts, so that
            // if EndRead throws each one can carry the exception text. A null response is logged
            // and still passed to readCallback; Read's callback skips null.
            IAsyncResult result = null;
            DpiList<ReadResult> readResult = GetDefaultReadResult(ddItems);
            result = _FdiDeviceModel.BeginRead(context, ddItems, true, 1000,
                delegate(IAsyncResult iResult)
                    {
                        try
                        {
                            DpiList<ReadResult> response = _FdiDeviceModel.EndRead(iResult);
                            if (response == null)
                            {
                                _Log.Error("DeviceModel::Read:Read Failed. Return response is null or invalid", LogType.Application);
                            }

                            readCallback(response);
                        }
                        catch (Exception e)
                        {
                            _Log.Fatal("DeviceModel::Read:EndRead Failed. Exception occured " + e.ToString(), LogType.Application);
                            // Each default result was built with a new DiagnosticInformation, so
                            // setting ErrorText here does not hit a null.
                            readResult.ForEach(r => r.DiagnosticInfo.ErrorText = new LocalizedText(e.Message, string.Empty));
                            readCallback(readResult);
                        }
                    }, null);
            return result;
        }

        /// <summary>
        /// Returns the default read result on failure or exception
        /// </summary>
        /// <param name="ddItems">Collection of dd items</param>
        /// <returns>Set of readResult</returns>
        private DpiList<ReadResult> GetDefaultReadResult(DpiList<ReadSpecifier> ddItems)
        {
            // This yields one Bad result per specifier, each holding a NullValue, the specifier's
            // name and the current time as both timestamps. Null specifiers would fail on
            // item.Name, but FilterReadItems never adds them.
            if (ddItems == null)
            {
                return null;
            }

            DpiList<ReadResult> readResults = new DpiList<ReadResult>();
            foreach (ReadSpecifier item in ddItems)
            {
                readResults.Add(new ReadResult(new DataTypes.DataValues.NullValue(), StatusCode.Bad, DateTime.Now, DateTime.Now, new DiagnosticInformation()) { Name = item.Name });
            }

            return readResults;
        }

        /// <summary>
        /// Read DirectAccess Items
        /// </summary>
        /// <param name="context">Operation Context</param>
        /// <param name="deviceItems">Collection of Normal Items</param>
        /// <param name="readCallback">Callback function on read complete</param>
        /// <returns>Async result</returns>
        private IAsyncResult ReadDirectAccessItems(OperationContext context, DpiList<ReadSpecifier> deviceItems, DeviceReadCallback readCallback)
        {
            IAsyncResult result = null;
            // Any mode other than Online selects the offline source.
            IDataSource dataSource = (context.OperationMode == OperationMode.Online)? _OnlineDataSource : _OfflineDataSource;
            if (dataSource == null)
            {
                _Log.Error("DeviceModel::Read:Failed to read the request parameter items, dataSource is null", LogType.Application);
                return result;
            }

            result = dataSource.BeginRead(context, deviceItems,
                delegate(IAsyncResult iResult)
                {
                        // Unlike ReadDDItems, EndRead is not wrapped in try/catch here. An
                        // exception from it leaves the callback before readCallback runs.
                        DpiList<ReadResult> response = dataSource.EndRead(iResult);
                        if (response == null)
                        {
                            _Log.Error("DeviceModel::Read:Read Failed. Return response is null or invalid", LogType.Application);
                        }

                        readCallback(response);
                }, null);
            return result;
        }
        #endregion

        #region Write Data
        /// <summary>
        /// Writes a collection of items to the device. The callback is invoked when the operation is complete.
        /// </summary>
        /// <param name="context">Operation Context</param>
        /// <param name="itemsToWrite">The collection of items to write.</param>
        /// <param name="writeCallback">The callback to invoke when the operation completes.</param>
        /// <param name="callback">Call back for telling the status.</param>
        /// <param name="asyncState">Asynchronous state to be returned to the callback</param>
        /// <returns></returns>
        public IAsyncResult Write(OperationContext context, DpiList<WriteSpecifier> itemsToWrite, DeviceWriteCallback writeCallback,
                                  AsyncCallback callback,  Object asyncState)
        {
            // This mirrors Read: direct-access writes first, then DD writes inside that callback,
            // with every response appended to the shared writeResult list before writeCallback is
            // called once.
            DpiList<WriteSpecifier> ddItems;
            IAsyncResult asyncResult = null;
            DpiList<WriteResult> writeResult = new DpiList<WriteResult>();
            DpiList<WriteSpecifier> deviceItems;
            // If neither list is created, no write starts, no callback runs and Write returns
            // null. The same happens when there is no data source for the direct-access part.
            FilterWriteItems(itemsToWrite, out ddItems, out deviceItems);

            if (deviceItems != null)
            {
                asyncResult = WriteDirectAccessItems(context, deviceItems,
                    delegate(DpiList<WriteResult> response)
                    {
                        if (response != null)
                        {
                            writeResult.AddRange(response);
                        }

                        if (ddItems != null)
                        {
                            // As in Read, this branch reassigns the captured asyncResult to the DD
                            // operation that the AsyncCallback will receive.
                            asyncResult = WriteDDItems(context, ddItems,
                                delegate(DpiList<WriteResult> ddresponse)
                                {
                                    if (ddresponse != null)
                                    {
                                        writeResult.AddRange(ddresponse);
                                    }

                                    writeCallback(writeResult);

                                    if(callback != null)
                                    {
                                        callback(asyncResult);
                                    }
                                });
                        }
                        else
                        {

                            writeCallback(writeResult);

                            if(callback != null)
                            {
                            callback(asyncResult);
                            }
                        }
                    });
            }
            else if( ddItems!= null)
            {
                // Only DD items are present, so a single DD write reports through writeCallback
                // and then callback.
                asyncResult = WriteDDItems(context, ddItems,
                delegate(DpiList<WriteResult> ddresponse)
                {
                    if (ddresponse != null)
                    {
                        writeResult.AddRange(ddresponse);
                    }
                    writeCallback(writeResult);
                    if(callback != null)
                    {
                    callback(asyncResult);
                    }
                });
            }

            return asyncResult;
        }

        /// <summary>
        /// Filters out the dd items and normal items
        /// </summary>
        /// <param name="itemsToWrite">Input list of write specifiers</param>
        /// <param name="ddItems">contains ddictionary items</param>
        /// <param name="deviceItems">contains normal items</param>
        private void FilterWriteItems(DpiList<WriteSpecifier> itemsToWrite, out DpiList<WriteSpecifier> ddItems, out DpiList<WriteSpecifier> deviceItems)
        {
            // This sorts items the same way as FilterReadItems, but qualifies on Write or
            // ReadWrite access. Null specifiers and names without a definition are skipped, and a
            // list may be created yet stay empty.
            ddItems = null;
            deviceItems = null;
            foreach (WriteSpecifier writeSpecifier in itemsToWrite)
            {
                if (writeSpecifier == null)
                {
                    continue;
                }

                VariableDefinition variableDefinition = _FDADeviceConfiguration.GetVariableDefinition(writeSpecifier.Name);
                if (variableDefinition == null)
                {
                    _Log.Error("DeviceModel::FilterReadItems:VariableDefinition is not found for the item " + writeSpecifier.Name, LogType.Application);
                    continue;
                }
                else if (variableDefinition is DDVariableDefinition)
                {
                    if (ddItems == null)
                    {
                        ddItems = new DpiList<WriteSpecifier>();
                    }

                    // The DD test comes before the generic != null test so that DD definitions go
                    // to the FDI model.
                    DDVariableDefinition ddVariableDefinition = variableDefinition as DDVariableDefinition;
                    if (ddVariableDefinition.Access.ToLower() == AccessType.Write.ToString().ToLower() ||
                        ddVariableDefinition.Access.ToLower() == AccessType.ReadWrite.ToString().ToLower())
                    {
                        ddItems.Add(writeSpecifier);
                    }
                }
                else if (variableDefinition != null)
                {
                    if (deviceItems == null)
                    {
                        deviceItems = new DpiList<WriteSpecifier>();
                    }

                    if (variableDefinition.Access.ToLower() == AccessType.Write.ToString().ToLower() ||
                        variableDefinition.Access.ToLower() == AccessType.ReadWrite.ToString().ToLower())
                    {
                        deviceItems.Add(writeSpecifier);
                    }
                }
            }
        }

        /// <summary>
        /// Write dd items based on write specifier
        /// </summary>
        /// <param name="context">operationContext</param>
        /// <param name="ddItems">write specifier</param>
        /// <param name="writeCallback">call back method</param>
        /// <returns>AsyncResult</returns>
        private IAsyncResult WriteDDItems(OperationContext context, DpiList<WriteSpecifier> ddItems, DeviceWriteCallback writeCallback)
        {
            // Default Bad results are built in advance so an exception from EndWrite can still be
            // reported item by item with its message. A null response is logged and passed on as
            // null.
            IAsyncResult result = null;
            DpiList<WriteResult> writeResult = GetDefaultWriteResult(ddItems);
            result = _FdiDeviceModel.BeginWrite(context, ddItems, true, 
                delegate(IAsyncResult iResult)
                {
                    try
                    {
                        DpiList<WriteResult> response = _FdiDeviceModel.EndWrite(iResult);
                        if (response == null)
                        {
                            _Log.Error("DeviceModel::WriteDDItems:Write Failed. Return response is null or invalid", LogType.Application);
                        }

                        writeCallback(response);
                    }
                    catch (Exception e)
                    {
                        _Log.Fatal("DeviceModel::WriteDDItems:EndWrite Failed. Exception occured " + e.ToString(), LogType.Application);
                        // The ErrorText target exists because GetDefaultWriteResult gives each
                        // result a new DiagnosticInformation.
                        writeResult.ForEach(r => r.DiagnosticInfo.ErrorText = new LocalizedText(e.Message, string.Empty));
                        writeCallback(writeResult);
                    }
                }, null);
            return result;
        }

        /// <summary>
        /// Gets the default result in case of error or exception
        /// </summary>
        /// <param name="ddItems">write specifier</param>
        /// <returns>default result</returns>
        private DpiList<WriteResult> GetDefaultWriteResult(DpiList<WriteSpecifier> ddItems)
        {
            // Each result carries only the specifier's name, a Bad status and an empty
            // DiagnosticInformation.
            if (ddItems == null)
            {
                return null;
            }

            DpiList<WriteResult> writeResults = new DpiList<WriteResult>();
            foreach (WriteSpecifier item in ddItems)
            {
                writeResults.Add(new WriteResult(item.Name, StatusCode.Bad, new DiagnosticInformation()));
            }

            return writeResults;
        }

        /// <summary>
        /// Write direct access items
        /// </summary>
        /// <param name="context">Operation context</param>
        /// <param name="deviceItems">direct access items to write</param>
        /// <param name="writeCallback">call back function</param>
        /// <returns>AsyncResult</returns>
        private IAsyncResult WriteDirectAccessItems(OperationContext context, DpiList<WriteSpecifier> deviceItems, DeviceWriteCallback writeCallback)
        {
            IAsyncResult result = null;
            // As for reads, any mode other than Online selects the offline source, and a missing
            // source gives a null result with no callback.
            IDataSource dataSource = (context.OperationMode == OperationMode.Online) ? _OnlineDataSource : _OfflineDataSource;
            if (dataSource == null)
            {
                _Log.Error("DeviceModel::WriteDirectAccessItems:Failed to write the request parameter items, dataSource is null", LogType.Application);
                return result;
            }

            result = dataSource.BeginWrite(context, deviceItems,
                delegate(IAsyncResult iResult)
                {
                    // EndWrite is not wrapped in try/catch here, so an exception from it leaves
                    // the callback before writeCallback runs.
                    DpiList<WriteResult> response = dataSource.EndWrite(iResult);
                    if (response == null)
                    {
                        _Log.Error("DeviceModel::WriteDirectAccessItems:Write Failed. Return response is null or invalid", LogType.Application);
                    }

                    writeCallback(response);
                }, null);
            return result;
        }
        #endregion
        #endregion

        #region Cancel Request
        /// <summary>
        /// Cancels the uploadwrite and download/read
        /// </summary>
        /// <param name="asyncResult">Async result</param>
        public void CancelRequest(IAsyncResult asyncResult, OperationMode operationMode)
        {
            // Only the data source for the given mode is asked to cancel. Operations started on
            // the FDI device model for DD items are not reached through this method.
            if (asyncResult == null)
            {
                return;
            }

            IDataSource dataSource = (operationMode == OperationMode.Online) ? _OnlineDataSource : _OfflineDataSource;
            if (dataSource == null)
            {
                return;
            }

            dataSource.Cancel(asyncResult);
        }

        /// <summary>
        /// Cancels all request present in the queue
        /// </summary>
        private void CancelAllRequest()
        {
            // The queue is copied under the lock before iterating, so removing entries inside the
            // loop does not disturb the enumeration. Entries whose AsyncResult is null are skipped
            // and stay in the queue.
            lock (_RequestQueueLock)
            {
                List<DPIRequest> queueElements = _RequestQueue.QueueItems.ToList();
                foreach (DPIRequest queueElement in queueElements)
                {
                    if (queueElement == null || queueElement.AsyncResult == null)
                    {
                        continue;
                    }

                    _RequestQueue?.QueueItems.Remove(queueElement);
                    queueElement.AsyncResult.Cancel();
                }
            }
        }
        #endregion

        #region Upload/Download

        #region Upload
        /// <summary>
        /// Begins the upload operation based on the upload items present in the device model.
        /// </summary>
        /// <param name="invokeId">InvokeId</param>
        /// <param name="progressCallback">Progress Update call back method</param>
        /// <param name="abortCallback">Abort call back method</param>
        /// <param name="errorCallback">Error call back method</param>
        /// <param name="callback">Call back method</param>
        /// <param name="asyncState">Async operation</param>
        /// <returns>IASyncResult</returns>
        public IAsyncResult BeginUpload(System.Guid invokeId, ProgressCallback progressCallback,
            AbortCallback abortCallback, ErrorCallback errorCallback, AsyncCallback callback,
             Object asyncState)
        {
            // The operation object is returned at once, and the work runs on a thread-pool thread.
            // abortCallback is called without a null check, so callers must supply it. The
            // progress, error and abort callbacks all run on that worker thread.
            DpiAsyncOperation<bool> asyncOperation = new DpiAsyncOperation<bool>(invokeId, callback, asyncState);
            ThreadPool.QueueUserWorkItem(state =>
            {
                // Without an online source the null-conditional call yields null, which takes the
                // abort path. The dictionary keys are discarded below, and only the item lists are
                // used, in the dictionary's enumeration order.
                Dictionary<string, List<string>> itemsToUpload = _OnlineDataSource?.GetUploadItemsInChronologicalOrder();
                if (itemsToUpload == null || itemsToUpload.Count == 0)
                {
                    abortCallback(new AbortMessage("No items to upload, data exchange impossible!!!"));
                    _Log.Error("DeviceModel::BeginUpload:Unable to start the upload operation, failed to get the upload items", LogType.Application);
                    asyncOperation?.Complete(false);
                    return;
                }

                List<List<string>> uploadItems = itemsToUpload != null ? itemsToUpload.Values.ToList() : null;
                ProcessUpload(uploadItems,progressCallback,abortCallback,errorCallback,asyncOperation);
             });
            return asyncOperation;
        }

        /// <summary>
        /// Begins the upload operation based on the upload items passed as parameter.
        /// </summary>
        /// <param name="invokeId">InvokeId</param>
        /// <param name="uploadItems">List of upload items</param>
        /// <param name="progressCallback">Progress Update call back method</param>
        /// <param name="abortCallback">Abort call back method</param>
        /// <param name="errorCallback">Error call back method</param>
        /// <param name="callback">Call back method</param>
        /// <param name="asyncState">Async operation</param>
        /// <returns>IASyncResult</returns>
        public IAsyncResult BeginUpload(System.Guid invokeId, DpiList<ReadSpecifier> uploadItems, ProgressCallback progressCallback,
            AbortCallback abortCallback, ErrorCallback errorCallback, AsyncCallback callback,
              Object asyncState)
        {
            // This overload aborts on an empty request before touching any data source, then asks
            // the online source to group the given items with Operations.Write. Each group becomes
            // one round of ProcessUpload.
            DpiAsyncOperation<bool> asyncOperation = new DpiAsyncOperation<bool>(invokeId, callback, asyncState);
            ThreadPool.QueueUserWorkItem(state =>
            {
                if (uploadItems == null || uploadItems.Count == 0)
                {
                    abortCallback(new AbortMessage("No items to upload, data exchange impossible!!!"));
                    _Log.Error("DeviceModel::BeginCustomUpload:Unable to start the upload operation, failed to get the upload items", LogType.Application);
                    asyncOperation?.Complete(false);
                    return;
                }

                Dictionary<string, List<string>> itemsToUpload = _OnlineDataSource?.GroupVariablesByCommand(uploadItems, Operations.Write);
                if (itemsToUpload == null || itemsToUpload.Count == 0)
                {
                    abortCallback(new AbortMessage("No items to upload, data exchange impossible!!!"));
                    _Log.Error("DeviceModel::BeginCustomUpload:Unable to start the upload operation, failed to get the upload items", LogType.Application);
                    asyncOperation?.Complete(false);
                    return;
                }

                List<List<string>> uploadItemList = itemsToUpload != null ? itemsToUpload.Values.ToList() : null;

                ProcessUpload(uploadItemList, progressCallback, abortCallback, errorCallback, asyncOperation);
            });

            return asyncOperation;
        }

        /// <summary>
        /// Ends the upload operation
        /// </summary>
        /// <param name="asyncResult">AsyncResult</param>
        /// <returns>true on success, false on failure</returns>
        public bool EndUpload(IAsyncResult asyncResult)
        {
            // Anything that is not a DpiAsyncOperation<bool> gives false. Otherwise the result set
            // by Complete is returned.
            DpiAsyncOperation<bool> uploadAsyncOperation = asyncResult as DpiAsyncOperation<bool>;
            if(uploadAsyncOperation== null)
            {
                return false;
            }

            return uploadAsyncOperation.Result;
        }

        /// <summary>
        /// Processes the upload operation by sending the request to device
        /// </summary>
        /// <param name="uploadItems">Collection upload items</param>
        /// <param name="progressCallback">call back method</param>
        /// <param name="abortCallback">Abort call back method</param>
        /// <param name="errorCallback">Error call back method</param>
        /// <param name="asyncOperation">AsyncOperation</param>
        private bool ProcessUpload(List<List<string>> uploadItems,ProgressCallback progressCallback,
            AbortCallback abortCallback, ErrorCallback errorCallback, DpiAsyncOperation<bool> asyncOperation)
        {
            // The groups are processed strictly in order, each read from the online source and
            // written to the offline source. Every group gets a number from 1 to the count, and
            // only the group equal to the count completes the operation, passing uploadResult,
            // which earlier groups may already have set to false.
            bool uploadResult = true;
            int uploadItemCount = uploadItems.Count;
            if (uploadItems == null || !(uploadItems.Count > 0))
            {
                abortCallback(new AbortMessage("No items to upload, data exchange impossible!!!"));
                _Log.Error("DeviceModel::ProcessUpload:Unable to start the upload operation, failed to get the upload items", LogType.Application);
                asyncOperation?.Complete(false);
                return true;
            }

            // Upload reads online and writes offline, so it needs both sources.
            if (_OnlineDataSource == null || _OfflineDataSource == null)
            {
                abortCallback(new AbortMessage("No data source, data exchange impossible!!!"));
                _Log.Error("DeviceModel::ProcessUpload:Unable to start the upload operation, online or offline data source is null", LogType.Application);
                asyncOperation?.Complete(false);
                return false;
            }

            // The last group completes the operation, whatever its outcome.
            Action<int> completeIfLast = group =>
            {
                // For example, with 3 groups a failure in group 1 sets uploadResult to false, and
                // group 3's callback later completes the operation with false. The IsCompleted
                // check keeps a second call from completing it again.
                if (group >= uploadItemCount && !asyncOperation.IsCompleted)
                {
                    asyncOperation.Complete(uploadResult);
                }
            };

            // Any cache the online source keeps is cleared before the first group is read.
            if (_OnlineDataSource != null && _OnlineDataSource is ICacheManager)
            {
                (_OnlineDataSource as ICacheManager).ClearCache();
            }

            // Both calls block this worker thread until features and formatters report that their
            // online read is complete, so that they are current before any data group is uploaded.
            ReadFeatureManager();
            ReadFormatterManager();
            // The counter starts at 1 so that the percentage describes the group about to be
            // processed. With 4 groups the progress shows 25, 50, 75 and 100. The cast truncates,
            // so with 3 groups it shows 33, 66 and 100.
            int itemsUploaded = 1;
            Int16 percentComplete = 1;
           

            try
            {
                foreach (List<string> uploadItemList in uploadItems)
                {
                    // Cancellation is seen only here, between groups. The thrown
                    // DpiAsyncOperationCancelledException ends the loop and is handed to
                    // HandleException below, while a group already in progress runs to its end.
                    asyncOperation?.ThrowIfCancellationRequested();
                    StringBuilder uploadItemsMessage = new StringBuilder();
                    uploadItemsMessage.Append("Uploading..");
                    DpiList<ReadSpecifier> itemsToRead = new DpiList<ReadSpecifier>();
                    foreach (string uploadItemName in uploadItemList)
                    {
                        if (string.IsNullOrEmpty(uploadItemName))
                        {
                            _Log.Error("DeviceModel::ProcessUpload:UploadItemName doesn't contain item to Upload, uploadItemName Pointer is NULL", LogType.Application);
                            continue;
                        }

                        VariableDefinition uploadItemDef = _FDADeviceConfiguration.GetVariableDefinition(uploadItemName);
                        if (uploadItemDef == null)
                        {
                            _Log.Error("DeviceModel::ProcessUpload:Failed to get VariableDefinition, uploadItemDef Pointer is NULL", LogType.Application);
                            continue;
                        }

                        // The first label lands on the same line as "Uploading..", and each
                        // further label goes on its own line. Names that are empty or have no
                        // definition are logged and left out of both the message and the read.
                        uploadItemsMessage.AppendLine(_ResourceProvider.GetString(uploadItemDef.Label));
                        itemsToRead.Add(new ReadSpecifier(uploadItemDef.Name));
                    }

                    float percentage = (float)itemsUploaded / (float)uploadItemCount;
                    percentComplete = (Int16)(percentage * 100);
                    ProgressInfo progInfo = new ProgressInfo((Int32)percentComplete);
                    progInfo.Message = uploadItemsMessage.ToString();
                    // The invoke id names the progress display the caller opened for this upload.
                    progInfo.TransactionId = asyncOperation.Id;
                    progressCallback(progInfo);
                    // The group number is copied into a local, so the callbacks use this group's
                    // number even after the loop has incremented itemsUploaded.
                    int uploadGroup = itemsUploaded;

                    IAsyncResult asyncReadResult = _OnlineDataSource?.BeginRead(new OperationContext() { OperationMode = OperationMode.Online }, itemsToRead,
                        delegate(IAsyncResult asyncResult)
                        {
                    DpiList<ReadResult> response = _OnlineDataSource?.EndRead(asyncResult);
                    if (response == null)
                    {
                        _Log.Error("DeviceModel::ProcessUpload:Read Failed. Return response is null or invalid", LogType.Application);
                        uploadResult = false;
                        completeIfLast(uploadGroup);
                        return;
                    }

                    // A single Bad result fails the whole group. The error message then lists the
                    // labels of every result whose definition is found, and the group is not
                    // written offline.
                    ReadResult readFailedResult = response.Find(R => R.IsStatusBad());
                    if (readFailedResult != null)
                    {
                        StringBuilder errorMessage = new StringBuilder("Read failed for the below Item(s)." + Environment.NewLine);
                        foreach (ReadResult result in response)
                        {
                            VariableDefinition varDef = _FDADeviceConfiguration.GetVariableDefinition(result.Name);
                            if (varDef == null)
                            {
                                continue;
                            }

                            errorMessage.AppendLine(_ResourceProvider.GetString(varDef.Label));
                        }
                        errorCallback(errorMessage.ToString());
                        uploadResult = false;
                        completeIfLast(uploadGroup);
                        return;
                    }

                    DpiList<WriteSpecifier> itemsToWrite = new DpiList<WriteSpecifier>();
                    foreach (ReadResult readResult in response)
                    {
                        if (readResult == null)
                        {
                            continue;
                        }

                        // Each value read online becomes a write of the same name and value to the
                        // offline source.
                        WriteSpecifier writeSpecifier = new WriteSpecifier(readResult.Name, readResult.Value);
                        itemsToWrite.Add(writeSpecifier);
                    }

                    IAsyncResult asyncWriteResult = _OfflineDataSource.BeginWrite(new OperationContext() { OperationMode = OperationMode.Offline }, itemsToWrite,
                        delegate(IAsyncResult result)
                        {
                            // A null write response returns without completing. Write failures are
                            // only logged and do not change uploadResult.
                            DpiList<WriteResult> writeResult = _OfflineDataSource.EndWrite(result);
                            if (writeResult == null)
                            {
                                return;
                            }

                            StringBuilder errorMessage = new StringBuilder("Write Offline failed for the below Item(s)." + Environment.NewLine);
                            foreach (WriteResult res in writeResult)
                            {
                                // If any result in the list is Bad, every result whose definition
                                // is found adds its label to the message, not only the Bad ones.
                                WriteResult failedWriteResult = writeResult.Find(W => W.IsStatusBad());
                                if (failedWriteResult != null)
                                {
                                    VariableDefinition varDef = _FDADeviceConfiguration.GetVariableDefinition(res.Name);
                                    if (varDef == null) continue;
                                    errorMessage.AppendLine(_ResourceProvider.GetString(varDef.Label));
                                }
                            }

                            if (writeResult.Find(W => W.IsStatusBad()) != null)
                            {
                                _Log.Error(String.Format("DeviceModel::ProcessUpload: {0}", errorMessage.ToString()), LogType.Application);
                            }
                        }, null);

                    // The read callback blocks until the offline write's wait handle signals, so
                    // completeIfLast runs only after this group's write has been issued and
                    // finished.
                    asyncWriteResult.AsyncWaitHandle.WaitOne();
                    // Only the read callback of the last group completes the operation, with the
                    // combined uploadResult. The IsCompleted check keeps it from being completed
                    // twice.
                    completeIfLast(uploadGroup);
                        }, null);

                    // The loop waits on the read's handle before moving to the next group, which
                    // keeps groups sequential and the progress numbers in order.
                    asyncReadResult.AsyncWaitHandle.WaitOne();
                    itemsUploaded++;
                }
            }
            catch (DpiAsyncOperationCancelledException e)
            {
                // Only the cancellation exception is caught. HandleException passes it to the
                // operation that the caller's EndUpload inspects.
                _Log.Exception(String.Format("DeviceModel::ProcessUpload:Exception occured during upload operation. Exception Message => {0}", e.Message), e, LogType.Application);
                asyncOperation.HandleException(e);
            }

            // BeginUpload does not use this return value; callers see the outcome through
            // EndUpload.
            return uploadResult;
        }
        #endregion

        #region Download
        /// <summary>
        /// Begins the download operation based on the download items present in the device model
        /// </summary>
        /// <param name="invokeId">InvokeId</param>
        /// <param name="progressCallback">Progress Update call back method</param>
        /// <param name="abortCallback">Abort call back method</param>
        /// <param name="errorCallback">Error call back method</param>
        /// <param name="callback">Call back method</param>
        /// <param name="asyncState">Async operation</param>
        /// <returns>IAsyncResult</returns>
        public IAsyncResult BeginDownload(System.Guid invokeId, ProgressCallback progressCallback,
            AbortCallback abortCallback, ErrorCallback errorCallback, AsyncCallback callback, Object asyncState)
        {
            // This is the download counterpart of BeginUpload. The groups still come from the
            // online source, in its download order, and the work runs on a thread-pool thread so
            // the operation is returned at once.
            DpiAsyncOperation<bool> asyncOperation = new DpiAsyncOperation<bool>(invokeId, callback, asyncState);
            ThreadPool.QueueUserWorkItem(state =>
            {
                Dictionary<string, List<string>> itemsToDownload =  _OnlineDataSource?.GetDownloadItemsInChronologicalOrder();
                if (itemsToDownload == null || itemsToDownload.Count == 0)
                {
                    abortCallback(new AbortMessage("No items to download, data exchange impossible!!!"));
                    _Log.Error("DeviceModel::BeginDownload:Unable to start the download operation, failed to get the download items", LogType.Application);
                    asyncOperation?.Complete(false);
                    return;
                }

                List<List<string>> downloadItems = itemsToDownload != null ? itemsToDownload.Values.ToList() : null;
                ProcessDownload(downloadItems,progressCallback,abortCallback,errorCallback,asyncOperation);
            });
            return asyncOperation;
        }


        /// <summary>
        /// Begins the download operation based on the download items passed as parameter.
        /// </summary>
        /// <param name="invokeId">InvokeId</param>
        /// <param name="downloadItems">List of download items</param>
        /// <param name="progressCallback">Progress Update call back method</param>
        /// <param name="abortCallback">Abort call back method</param>
        /// <param name="errorCallback">Error call back method</param>
        /// <param name="callback">Call back method</param>
        /// <param name="asyncState">Async operation</param>
        /// <returns>IAsyncResult</returns>
        public IAsyncResult BeginDownload(System.Guid invokeId, DpiList<ReadSpecifier> downloadItems, ProgressCallback progressCallback,
            AbortCallback abortCallback, ErrorCallback errorCallback, AsyncCallback callback, Object asyncState)
        {
            DpiAsyncOperation<bool> asyncOperation = new DpiAsyncOperation<bool>(invokeId, callback, asyncState);
            ThreadPool.QueueUserWorkItem(state =>
            {
                if (downloadItems == null || downloadItems.Count == 0)
                {
                    abortCallback(new AbortMessage("No items to download, data exchange impossible!!!"));
                    _Log.Error("DeviceModel::BeginCustomDownload:Unable to start the download operation, failed to get the download items", LogType.Application);
                    asyncOperation?.Complete(false);
                    return;
                }
                // The given items are grouped with Operations.Write, as the matching upload
                // overload does, and an empty grouping aborts before ProcessDownload runs.
                Dictionary<string, List<string>> itemsToDownload = _OnlineDataSource?.GroupVariablesByCommand(downloadItems, Operations.Write);
                if(itemsToDownload == null || itemsToDownload.Count == 0)
                {
                    abortCallback(new AbortMessage("No items to download, data exchange impossible!!!"));
                    _Log.Error("DeviceModel::BeginCustomDownload:Unable to start the download operation, failed to get the download items", LogType.Application);
                    asyncOperation?.Complete(false);
                    return;
                }

                List<List<string>> downloadItemList = itemsToDownload != null ? itemsToDownload.Values.ToList() : null;
                ProcessDownload(downloadItemList, progressCallback, abortCallback, errorCallback, asyncOperation);
            });
            return asyncOperation;
        }

        /// <summary>
        /// Ends the download operation.
        /// </summary>
        /// <param name="asyncResult">AsyncResult</param>
        /// <returns>true on success, false on failure</returns>
        public bool EndDownload(IAsyncResult asyncResult)
        {
            // This behaves like EndUpload: a wrong type gives false, otherwise the result stored
            // by Complete is returned.
            DpiAsyncOperation<bool> downloadAsyncOperation = asyncResult as DpiAsyncOperation<bool>;
            if (downloadAsyncOperation == null)
            {
                return false;
            }

            return downloadAsyncOperation.Result;
        }

        /// <summary>
        /// Cancels the running upload or download operation.
        /// </summary>
        /// <param name="asyncResult">AsyncResult</param>
        public void CancelUploadDownload(IAsyncResult asyncResult)
        {
            // The cast is to the non-generic DpiAsyncOperation, so both upload and download
            // operations are accepted. The cancellation takes effect at the next
            // ThrowIfCancellationRequested, that is, before the next group starts.
            DpiAsyncOperation asyncOperation = asyncResult as DpiAsyncOperation;
            if (asyncOperation == null)
            {
                return;
            }

            asyncOperation.Cancel();
        }

        /// <summary>
        /// Processes the download operation by sending the request to device
        /// </summary>
        /// <param name="downloadItems">Collection download items</param>
        /// <param name="progressCallback">call back method</param>
        /// <param name="abortCallback">Abort call back method</param>
        /// <param name="errorCallback">Error call back method</param>
        /// <param name="asyncOperation">AsyncOperation</param>
        private bool ProcessDownload(List<List<string>> downloadItems, ProgressCallback progressCallback,
            AbortCallback abortCallback, ErrorCallback errorCallback, DpiAsyncOperation<bool> asyncOperation)
        {
            // Download reverses upload: each group is read from the offline source and written to
            // the online source at high priority. Groups run in order, and as in upload only the
            // last group number completes the operation with the combined downloadResult.
            bool downloadResult = true;
            int downloadItemCount = downloadItems.Count;
            if (downloadItems == null || !(downloadItems.Count > 0))
            {
                abortCallback(new AbortMessage("No items to Download, data exchange impossible!!!"));
                _Log.Error("DeviceModel::ProcessDownload:Unable to start the download operation, failed to get the download items", LogType.Application);
                asyncOperation?.Complete(false);
                return true;
            }

            // Download reads offline and writes online, so it needs both sources.
            if (_OnlineDataSource == null || _OfflineDataSource == null)
            {
                abortCallback(new AbortMessage("No data source, data exchange impossible!!!"));
                _Log.Error("DeviceModel::ProcessDownload:Unable to start the download operation, online or offline data source is null", LogType.Application);
                asyncOperation?.Complete(false);
                return false;
            }

            // The last group completes the operation, whatever its outcome.
            Action<int> completeIfLast = group =>
            {
                if (group >= downloadItemCount && !asyncOperation.IsCompleted)
                {
                    asyncOperation.Complete(downloadResult);
                }
            };

            // Features must be current here, because the IncludeIf expressions below are evaluated
            // against them through IsFeatureSetMatch.
            ReadFeatureManager();
            ReadFormatterManager();
                
                int itemsDownloaded = 1;
                Int16 percentComplete = 1;

                try
                {
                    foreach (List<string> downloadItemList in downloadItems)
                    {
                        asyncOperation?.ThrowIfCancellationRequested();
                        StringBuilder downloadItemsMessage = new StringBuilder();
                        downloadItemsMessage.Append("Downloading ");
                        DpiList<ReadSpecifier> itemsToRead = new DpiList<ReadSpecifier>();
                        // The flag is reset for every group. The first item whose IncludeIf does
                        // not match stops the scan, and the whole group is skipped, including
                        // items already added. For example, in group [A, B], if B's expression
                        // fails, neither A nor B is downloaded.
                        bool isIncludeCriteriaSuccess = true;
                        foreach (string downloadItemName in downloadItemList)
                        {

                            if (string.IsNullOrEmpty(downloadItemName))
                            {
                                _Log.Error("DeviceModel::ProcessDownload: uploadItemName doesn't contain item to Upload, uploadItemName Pointer is NULL", LogType.Application);
                                continue;
                            }

                            VariableDefinition downloadItemDef = _FDADeviceConfiguration?.GetVariableDefinition(downloadItemName);
                            if (downloadItemDef == null)
                            {
                                _Log.Error("DeviceModel::ProcessDownload: Failed to get VariableDefinition, downloadItemDef Pointer is NULL", LogType.Application);
                                continue;
                            }

                            if (!string.IsNullOrEmpty(downloadItemDef.IncludeIf))
                            {
                                 isIncludeCriteriaSuccess = IsFeatureSetMatch(downloadItemDef.IncludeIf);
                                 if(isIncludeCriteriaSuccess == false)
                                 {
                                     break;
                                 }
                            }

                            // Labels are appended with no separator after "Downloading ". The
                            // null-conditional skips the label if the ResourceProvider property is
                            // null.
                            downloadItemsMessage.Append(ResourceProvider?.GetString(downloadItemDef.Label));
                            itemsToRead.Add(new ReadSpecifier(downloadItemDef.Name));
                        }

                        // The percentage is computed as in upload, from the group number and the
                        // group count, and it is reported even for a group that is then skipped.
                        float percentage = (float)itemsDownloaded / (float)downloadItemCount;
                        percentComplete = (Int16)(percentage * 100);
                        ProgressInfo progInfo = new ProgressInfo((Int32)percentComplete);
                        progInfo.Message = downloadItemsMessage.ToString();
                        // The invoke id names the progress display the caller opened for this download.
                        progInfo.TransactionId = asyncOperation.Id;
                        progressCallback(progInfo);
                        // This local copy keeps the group number fixed for the callbacks below
                        // while itemsDownloaded moves on.
                        int downloadGroup = itemsDownloaded;

                        // A skipped group still counts as processed. It advances the counter and
                        // completes the operation when it is the last group, because no write
                        // callback will run for it.
                        if(isIncludeCriteriaSuccess == false)
                        {
                            itemsDownloaded++;
                            completeIfLast(downloadGroup);
                            continue;
                        }

                        // Download reads from the offline source, and its callback performs the
                        // online write for the same group.
                        IAsyncResult asyncReadResult = _OfflineDataSource.BeginRead(new OperationContext() { OperationMode = OperationMode.Offline }, itemsToRead,
                        delegate(IAsyncResult result)
                        {
                            DpiList<ReadResult> response = _OfflineDataSource.EndRead(result);
                            // A null offline response returns without a write; the group counts as
                            // failed.
                            if (response == null)
                            {
                                _Log.Error("DeviceModel::ProcessDownload:Read Failed. Return response is null or invalid", LogType.Application);
                                downloadResult = false;
                                completeIfLast(downloadGroup);
                                return;
                            }

                            // Any Bad result fails the group. The message then lists the labels of
                            // all requested items, not only the failed ones, and it is both logged
                            // and passed to errorCallback, which may be null here.
                            ReadResult errorResult = response?.Find(R => R.IsStatusBad());
                            if (errorResult != null)
                            {
                                StringBuilder errorMessage = new StringBuilder("Read Offline failed for the below Items.");
                                foreach (ReadSpecifier res in itemsToRead)
                                {
                                    VariableDefinition varDef = _FDADeviceConfiguration?.GetVariableDefinition(res.Name);
                                    errorMessage.AppendLine(_ResourceProvider?.GetString(varDef?.Label));
                                }
                                
                                _Log.Error(String.Format("DeviceModel::ProcessDownload: {0}", errorMessage.ToString()), LogType.Application);
                                downloadResult = false;
                                errorCallback?.Invoke(errorMessage.ToString());
                                completeIfLast(downloadGroup);
                                return;
                            }

                            DpiList<WriteSpecifier> itemsToWrite = new DpiList<WriteSpecifier>();
                            foreach (ReadResult readResult in response)
                            {
                                if (readResult == null)
                                {
                                    continue;
                                }
                                
                                // Each value read offline becomes a write of the same name and
                                // value to the device.
                                WriteSpecifier writeSpecifier = new WriteSpecifier(readResult.Name, readResult.Value);
                                itemsToWrite.Add(writeSpecifier);
                            }
                            // The online write is sent with Priorities.High.
                            OperationContext context = new OperationContext() { Priority = Priorities.High, OperationMode = OperationMode.Online };
                            IAsyncResult asyncWriteResult = _OnlineDataSource?.BeginWrite(context, itemsToWrite,
                                delegate(IAsyncResult result1)
                                {
                                    DpiList<WriteResult> writeResult = _OnlineDataSource?.EndWrite(result1);
                                    if (writeResult == null)
                                    {
                                        downloadResult = false;
                                        completeIfLast(downloadGroup);
                                        return;
                                    }
                                    
                                    // One Bad write result marks the download as failed and
                                    // reports the labels of every requested item whose definition
                                    // is found. The group still counts as processed.
                                    WriteResult failedWriteResult = writeResult.Find(W => W.IsStatusBad());
                                    if (failedWriteResult != null)
                                    {
                                        StringBuilder errorMessage = new StringBuilder();
                                        errorMessage.AppendLine("Write Item Failed for the below Items.");
                                        foreach (WriteSpecifier res in itemsToWrite)
                                        {
                                            VariableDefinition varDef = _FDADeviceConfiguration.GetVariableDefinition(res.Name);
                                            if (varDef == null) continue;
                                            errorMessage.AppendLine(_ResourceProvider.GetString(varDef?.Label));
                                        }

                                        downloadResult = false;
                                        errorCallback?.Invoke(errorMessage.ToString());
                                    }

                                    // Completion uses this group's own number, not the counter
                                    // the loop advances meanwhile.
                                    completeIfLast(downloadGroup);
                                }, null);
                            

                            // The offline read callback blocks until the online write signals, so
                            // a group's write finishes before the loop waits on the next read.
                            asyncWriteResult.AsyncWaitHandle.WaitOne();

                        }, null);


                        // The loop waits for this group's read, and through it for the write,
                        // before it advances the counter and starts the next group.
                        asyncReadResult.AsyncWaitHandle.WaitOne();
                        itemsDownloaded++;
                    }
                }
                catch (DpiAsyncOperationCancelledException e)
                {
                    // Only cancellation is caught here. HandleException hands it to the operation
                    // that EndDownload reads.
                    _Log.Exception(String.Format("DeviceModel::ProcessDownload:Exception occured during download operation. Exception Message => {0}", e.Message), e, LogType.Application);
                    asyncOperation.HandleException(e);
                }

                return downloadResult;
        }
        #endregion

        /// <summary>
        /// Checks and Initializes DataSource infomation.
        /// </summary>
        /// <param name="communicationChannel">Communication channel.</param>
        private void InitializeDataSource(ICommunicationChannel communicationChannel)
        {
            // This is called only from the channel constructor. Every failure is only logged,
            // which leaves _OfflineDataSource null, and then offline direct reads and writes,
            // upload and download fail or abort later.
            if (_DeviceDefinition == null || communicationChannel ==  null)
            {
                _Log.Error("DeviceModel::InitializeDataSource:Failed to initialize the offline dataSource, input arguments are invalid or null", LogType.Application);
                return;
            }

            DataSources dataSources = _DeviceDefinition.DataSources;
            if (dataSources == null || dataSources.DataSource == null)
            {
                _Log.Error("DeviceModel::InitializeDataSource:Failed to initialize the offline dataSource, unable to retrive dataSources from device Registry", LogType.Application);
                return;
            }

            // The entry is matched case-insensitively against "offline", and the first match is
            // used. Its type must have a constructor taking the channel, the container and the
            // logger.
            DataSourceType dataSource = dataSources.DataSource.Find(D => D.Name.ToLower().Equals("offline"));
            if (dataSource == null)
            {
                _Log.Error("DeviceModel::InitializeDataSource:Failed to initialize the offline dataSource, could not find the online dataSource definitions", LogType.Application);
                return;
            }

            Type dataSourceType = _TypeLoader.LoadType(dataSource.Type);
            if (dataSourceType == null)
            {
                _Log.Error(String.Format("DeviceModel::InitializeDataSource:Failed to initialize online datasource - {0}, failed to load DatasSource Type {1}", dataSource.Name, dataSource.Type), LogType.Application);
                return;
            }

            try
            {
                _OfflineDataSource = Activator.CreateInstance(dataSourceType, new Object[] { communicationChannel, _DPIContainer, _Log }) as IDataSource;
            }
            catch (Exception e)
            {
                _Log.Exception(String.Format("DeviceModel::InitializeDataSource:Failed to create DataSource Type instance for the type {0}", dataSourceType), e, LogType.Application);
                return;
            }

            // The offline source is initialized with an empty string, whereas the online source
            // receives the protocol configuration path.
            _OfflineDataSource.Initialize(string.Empty);
        }
        #endregion

        #region OnlineStateChange
        /// <summary>
        /// Called when online comDesigner state changed
        /// </summary>
        /// <param name="state">State</param>
        public void OnOnlineStateChange(bool state)
        {
            // Going offline cancels every queued request before subscribers are told. Going online
            // only raises the event.
            if (!state)
            {
                CancelAllRequest();
            }

            if (_OnlineStateChangedEvent != null)
            {
                 _OnlineStateChangedEvent(state);
            }
        }
        #endregion

        #region Dispose
        /// <summary>
        /// Dispose the instance
        /// </summary>
        public void Dispose()
        {
            // Only the managed path is run, through Dispose(true).
            Dispose(true);
        }

        /// <summary>
        /// Dispose the instance
        /// </summary>
        /// <param name="disposing">disposing flag</param>
        protected void Dispose(bool disposing)
        {
            // Each member is disposed and then set to null, so a second call skips everything
            // already released. The managers lose their read-complete handlers and are disposed
            // before their reset events are closed.
            if (disposing)
            {
                if (_FeatureManager != null)
                {
                    _FeatureManager.FeaturesReadComplete -= OnFeaturesReadComplete;
                    _FeatureManager.Dispose();
                    _FeatureManager = null;
                }

                if (_FormatterManager != null)
                {
                    _FormatterManager.FormattersReadComplete -= new FormattersReadCompleteDelegate(OnFormattersReadComplete);
                    _FormatterManager.Dispose();
                    _FormatterManager = null;
                }

                if (_FormatterResetEvent != null)
                {
                    _FormatterResetEvent.Close();
                    _FormatterResetEvent = null;
                }

                if (_FeatureResetEvent != null)
                {
                    _FeatureResetEvent.Close();
                    _FeatureResetEvent = null;
                }

                if (_OnlineDataSource != null)
                {
                    _OnlineDataSource.Dispose();
                    _OnlineDataSource = null;
                }

                if (_OfflineDataSource != null)
                {
                    _OfflineDataSource.Dispose();
                    _OfflineDataSource = null;
                }

                if (_WidgetCollection != null)
                {
                    _WidgetCollection.Dispose();
                    _WidgetCollection = null;
                }

                if (_UIConfiguration != null)
                {
                    _UIConfiguration.Dispose();
                    _UIConfiguration = null;
                }

                if (_ValidatorManager != null)
                {
                    _ValidatorManager.Dispose();
                    _ValidatorManager = null;
                }

                if (_FDADeviceConfiguration != null)
                {
                    _FDADeviceConfiguration.Dispose();
                    _FDADeviceConfiguration = null;
                }

                // The data items are removed from the collection but not disposed here.
                if(_VariableCollection != null)
                {
                    _VariableCollection.Clear();
                    _VariableCollection = null;
                }

                if (_FrameUi != null)
                {
                    _FrameUi.Dispose();
                    _FrameUi = null;
                }

                if (_ResourceProvider != null)
                {
                    _ResourceProvider.Dispose();
                    _ResourceProvider = null;
                }

                // The container is disposed after the resource provider it holds has been disposed
                // directly. The type loader and control factory are only released, not disposed.
                if (_DPIContainer != null)
                {
                    _DPIContainer.Dispose();
                    _DPIContainer = null;
                }

                _TypeLoader = null;
                _ControlFactory = null;
            }
        }
        #endregion

        #region Variable Definition gets from config file
        /// <summary>
        /// Gets variable definition from config element
        /// </summary>
        /// <param name="name">Variable name</param>
        /// <returns>Variable definition</returns>
        public VariableDefinition GetVariableDefinition(string name)
        {
            // This looks the name up in the "variableSection" section and accepts only elements
            // that are VariableDefinition; anything else gives null. CreateBindableDataItem uses
            // this method, while the read/write filters and upload/download call
            // _FDADeviceConfiguration.GetVariableDefinition directly.
            Guard.StringNotNullOrEmpty(name, "name");
            if (_FDADeviceConfiguration == null)
            {
                _Log.Error("DeviceBase :: GetVariableDefinition : Failed to get variable definition, FDADeviceConfiguration is null", LogType.Application);
                return null;
            }

            Configuration.Section deviceSection = FDADeviceConfiguration.GetSection("variableSection");
            if (deviceSection == null)
            {
                _Log.Error(String.Format("DeviceBase :: GetVariableDefinition : Failed to get variable definition for variable {0}, dataItemSection is null or not in xml", name), LogType.Application);
                return null;
            }

            IConfigurationElement configElement = deviceSection.GetElement(name);
            // An element that exists but is not a VariableDefinition is logged and treated the
            // same way as a missing one.
            if (configElement == null || !(configElement is VariableDefinition))
            {
                _Log.Error(String.Format("DeviceBase :: GetVariableDefinition : Failed to get variable definition for variable {0}, failed to create Configuration element", name), LogType.Application);
                return null;
            }

            return configElement as VariableDefinition;
        }
        #endregion
    }
}
#endregion
