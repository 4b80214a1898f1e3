/*
 * Holds the shared state of a HART import/export screen: device services, parameter groups,
 * enumeration, bit and unit lookups, and an operation log, all exposed as properties that raise
 * change notifications. The constructor wires the services and reads the transmitter-type
 * parameter from the device model, waiting until the read finishes. From that value it picks one
 * of two XML configuration files, which it deserializes into the ImportExport settings that also
 * decide whether the compare tab is shown. GeneralCommand forwards to the virtual
 * GeneralCommandFunction, which is empty here. DownloadParametersFromDevice hands read specifiers
 * to HartDataSource, while GetDisplayFormat and GetUnitValue turn raw values into display text.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Reflection;
using System.Security.AccessControl;
using Fdi.DeviceAccess;
using ralnoDex.Core;
using Microsoft.Practices.Prism.Commands;
using ralnoDex.Core.Common;
using ralnoDex.Core.Communication;
using Fdi.Dtm.Ui;
using ralnoDex.Core.Device;
using ralnoDex.Core.Log;
using ralnoDex.Core.Util;
using ralnoDex.DataTypes;
using ralnoDex.HART;
using ralnoDex.Service;
using ZenveTor_HART_PrintUIP;
using System.Linq;
using System.Windows;
using System.Windows.Forms;
using System.Xml.Serialization;
using MessageBox = System.Windows.MessageBox;
using System.Windows.Threading;
using ReadSpecifier = ralnoDex.DataTypes.ReadSpecifier;
using ReadResult = ralnoDex.DataTypes.ReadResult;
using System.Globalization;

namespace ZenveTor_HART_ImportExportUIP
{
    /// <summary>
    /// Base view Model class
    /// </summary>
    public class BaseViewModel : Base
    {
        public FdiDeviceModelService FdiDeviceModel;

        public Dictionary<string, int> DictionaryParameterLength;
        /// <summary>
        /// Not assigned by the constructor; it must be set before DownloadParametersFromDevice
        /// runs, because that method writes to it and reads through it.
        /// </summary>
        public HartDataSource HartDataSource;
        public Communication Communication = new Communication();
        public IOnlineCommunicationChannel OnlineCommunication;
        public Context Context;
        public ILogger Log;
        public IDeviceAccess DeviceAccess;
        public TypeLoader TypeLoader;
        /// <summary>
        /// read list holds the values of param
        /// </summary>
        public List<ReadResult> ReaderList;
        public AssemblyPackageInformation AssemblyInfo;
        private string _Status = string.Empty;

        /// <summary>
        /// Importexport object
        /// </summary>
        private ImportExport _HartImportExport;

        /// <summary>
        /// Derived from Context in the constructor, where any context other than Online counts as
        /// offline.
        /// </summary>
        private bool _IsOffLine = false;
        private string _FilePath = string.Empty;
        private string _FilePathSaved = string.Empty;

        private Dictionary<string, List<BitEnumerationItem>> _BitItemCollection;
        Visibility _ProgressBar = Visibility.Collapsed;
        private Visibility _ExportTabVisibility = Visibility.Collapsed;
        private Visibility _CompareTabVisibility = Visibility.Collapsed;

        private ObservableCollection<Parameter> _ParameterCollection;
        private ObservableCollection<ParameterGroup> _ParameterGroupssave;
        private Dictionary<string, List<EnumerationItem>> _EnumItemCollection;
        private ObservableCollection<ParameterGroup> _ParameterGroups;

        /// <summary>
        /// Collection having the operation log
        /// </summary>
        private ObservableCollection<string> _ErrorCollection;

        private double _ReadProgressPercentage;
        private Dictionary<string, string> _UnitCollection;

        /// <summary>
        /// BaseViewModel method
        /// </summary>
        /// <param name="context"></param>
        /// <param name="typeLoader"></param>
        /// <param name="assemblyInfo"></param>
        /// <param name="log"></param>
        /// <param name="deviceAccess"></param>
        /// <param name="fdiDeviceModel"></param>
        /// <param name="deviceModel"></param>
        public BaseViewModel(Context context, TypeLoader typeLoader, AssemblyPackageInformation assemblyInfo, ILogger log, IDeviceAccess deviceAccess, FdiDeviceModelService fdiDeviceModel, IDeviceModel deviceModel)
        {
            Log = log;
            Context = context;
            TypeLoader = typeLoader;
            FdiDeviceModel = fdiDeviceModel;
            AssemblyInfo = assemblyInfo;
            VariableDefinationList = new List<VariableDefinition>();
            ReaderList = new List<ReadResult>();
            _HartImportExport = new ImportExport();
            DeviceAccess = deviceAccess;
            UnitCollection = new Dictionary<string, string>();
            // Binds the command to the virtual GeneralCommandFunction, so a class that overrides
            // it receives every command parameter raised by the view.
            GeneralCommand = new DelegateCommand<object>(GeneralCommandFunction);
            DictionaryParameterLength = new Dictionary<string, int>();
            _ErrorCollection = new ObservableCollection<string>();
            // Must be set before ExportUiElementVisibilty on the next lines, which reads IsOffLine
            // to decide whether the export tab is shown.
            IsOffLine = Context == Context.Online ? false : true;
            BitItemCollection = new Dictionary<string, List<BitEnumerationItem>>();
            ParameterGroupssave = new ObservableCollection<ParameterGroup>();
            ExportUiElementVisibilty();
            // A single read specifier for the transmitter-type parameter, whose value selects the
            // configuration file below.
            DpiList<ReadSpecifier> m_readSpecifierList = new DpiList<ReadSpecifier>();
            m_readSpecifierList.Add(new ReadSpecifier($"/ParameterSet/PhysicalBlockFEB_transmType"));
            // Starts an interactive read of that one parameter; the wait handle is then used to
            // turn the asynchronous call into a blocking one.
            IAsyncResult tmpresult = FdiDeviceModel.BeginRead(new OperationContext()
            { OperationMode = OperationMode.Interactive }, m_readSpecifierList, true, 1000, null, null);
            // Blocks the constructing thread with no timeout until the device-model read
            // completes, so construction lasts as long as this read.
            tmpresult.AsyncWaitHandle.WaitOne();
            DpiList<ReadResult> readValues = FdiDeviceModel.EndRead(tmpresult);
            // readValues[0] is the result for the only specifier in the list; a null value falls
            // back to the high configuration.
            if (null == readValues[0].GetValue())
            {
                // The configuration file is looked up in the folder of the executing assembly; if
                // it is absent, File.ReadAllText throws and construction fails.
                HartImportExport = Serializer<ImportExport>.Deserialize(File.ReadAllText(Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "Configuration_High.xml")));
            }
            else if (readValues[0].GetValue().ToString().Equals("5") || readValues[0].GetValue().ToString().Equals("6"))
            {
                HartImportExport = Serializer<ImportExport>.Deserialize(File.ReadAllText(Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "Configuration_Low.xml")));
            }
            else
            {
                HartImportExport = Serializer<ImportExport>.Deserialize(File.ReadAllText(Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "Configuration_High.xml")));
            }

            // Must run after HartImportExport has been deserialized, since the compare tab's
            // visibility comes from the loaded DebugMode settings.
            CompareUITabVisibility(HartImportExport.DebugMode.EnableCompareItem);
            DeviceModel = deviceModel;

        }

        public DelegateCommand<object> GeneralCommand { get; set; }

        public string Status
        {
            get { return _Status; }
            set
            {
                _Status = value;
                OnPropertyChanged("Status");
            }
        }

        public bool IsOffLine
        {
            get { return _IsOffLine; }
            set
            {
                _IsOffLine = value;
                OnPropertyChanged("IsOffLine");
            }
        }

        public string FilePath
        {
            get { return _FilePath; }
            set
            {
                _FilePath = value;
                OnPropertyChanged("FilePath");
            }
        }
        public string FilePathSaved
        {
            get
            {
                return _FilePathSaved;
            }
            set
            {
                _FilePathSaved = value;
                OnPropertyChanged("FilePathSaved");
            }
        }
        public Visibility ProgressBar
        {
            get { return _ProgressBar; }
            set
            {
                _ProgressBar = value;
                OnPropertyChanged("ProgressBar");
            }
        }

        /// <summary>
        /// Import export object
        /// </summary>
        public ImportExport HartImportExport
        {
            get { return _HartImportExport; }
            set
            {
                _HartImportExport = value;
                OnPropertyChanged("HartImportExport");
            }
        }

        public Dictionary<string, List<BitEnumerationItem>> BitItemCollection
        {
            get { return _BitItemCollection; }
            set
            {
                _BitItemCollection = value;
                OnPropertyChanged("BitItemCollection");
            }
        }

        public Visibility ExportTabVisibility
        {
            get { return _ExportTabVisibility; }
            set
            {
                _ExportTabVisibility = value;
                OnPropertyChanged("ExportTabVisibility");
            }

        }

        public Visibility CompareTabVisibility
        {
            get { return _CompareTabVisibility; }
            set
            {
                _CompareTabVisibility = value;
                OnPropertyChanged("CompareTabVisibility");
            }

        }

        /// <summary>
        /// Collection having all parameters that is to be shown to user
        /// </summary>
        public ObservableCollection<Parameter> ParameterCollection
        {
            get { return _ParameterCollection; }
            set
            {
                _ParameterCollection = value;
                OnPropertyChanged("ParameterCollection");
            }
        }

        /// <summary>
        /// temp collection used in compatibilty check
        /// </summary>
        public ObservableCollection<ParameterGroup> ParameterGroupssave
        {
            get { return _ParameterGroupssave; }
            set
            {
                _ParameterGroupssave = value;
                OnPropertyChanged("ParameterGroupssave");
            }
        }

        public List<VariableDefinition> VariableDefinationList { get; set; }

        public List<Param> ParameterList { get; set; }

        public List<Group> GroupList { get; set; }

        /// <summary>
        /// Hold the values for enumberation items
        /// </summary>
        public Dictionary<string, List<EnumerationItem>> EnumItemCollection
        {
            get { return _EnumItemCollection; }
            set
            {
                _EnumItemCollection = value;
                OnPropertyChanged("DeviceParameter");
            }
        }

        /// <summary>
        /// Collection containg all the parameter group like Main Menu / Review menu / custom menu etc
        /// </summary>
        public ObservableCollection<ParameterGroup> ParameterGroups
        {
            get { return _ParameterGroups; }
            set
            {
                _ParameterGroups = value;
                OnPropertyChanged("ParameterGroups");
            }
        }

        /// <summary>
        /// Device model gives list of parameter and device information e.g. Universal Revision, Device Revision etc
        /// </summary>
        public IDeviceModel DeviceModel { get; set; }

        public AssemblyPackageInformation Package { get; set; }

        /// <summary>
        /// Opeartion log for import and export process will store here
        /// </summary>
        public ObservableCollection<string> ErrorCollection
        {
            get { return _ErrorCollection; }
            set
            {
                _ErrorCollection = value;
                OnPropertyChanged("ErrorCollection");
            }
        }

        /// <summary>
        /// reading progress
        /// </summary>
        public double ReadProgressPercentage
        {
            get { return _ReadProgressPercentage; }
            set
            {
                _ReadProgressPercentage = value;
                OnPropertyChanged("ReadProgressPercentage");
            }
        }

        /// <summary>
        /// Stores unit information
        /// </summary>
        public Dictionary<string, string> UnitCollection
        {
            get { return _UnitCollection; }
            set
            {
                _UnitCollection = value;
                OnPropertyChanged("UnitCollection");
            }
        }

        /// <summary>
        /// General command to invoke the command 
        /// </summary>
        /// <param name="parameter"></param>
        public virtual void GeneralCommandFunction(object parameter)
        {
        }

        /// <summary>
        /// read the variable defination from device
        /// Method for reading variable specifier from defination list
        /// </summary>
        /// <param name="variableDefinations"></param>
        public List<ReadResult> DownloadParametersFromDevice(List<VariableDefinition> variableDefinations, IProgress<ProgressReportModel> progress)
        {
            try
            {
                DpiList<ReadSpecifier> m_readSpecifierList = new DpiList<ReadSpecifier>();
                // Entries that are null are skipped, and each remaining variable's Name is used as
                // the read path, so the result list can be shorter than the input list.
                foreach (VariableDefinition variable in variableDefinations)
                {
                    if (variable != null)
                        m_readSpecifierList.Add(new ReadSpecifier(variable.Name.ToString()));
                }
             
                // The progress reporter is handed to the data source before the read, so that the
                // read can report progress through it.
                HartDataSource.progressModel = progress;
                return this.HartDataSource.Read(m_readSpecifierList);
            }
            catch (Exception)
            {
                Log.Error("failed to add parameters at DownloadParametersFromDevice", LogType.Error);
                return null;
            }            
        }

        /// <summary>
        /// Method for formatting parameter value based on format string
        /// </summary>
        /// <param name="value"></param>
        /// <param name="formatType"></param>
        /// <param name="isSave"></param>
        /// <returns></returns>
        public string GetDisplayFormat(string value, string formatType, bool isSave = false)
        {
            string formattedValue = string.Empty;
            // Apart from ".3f", values already in exponent notation and the ".6e" and "7d" formats
            // are returned unchanged; with ".3f" even an exponent value is rounded below.
            if (formatType != ".3f")
            {
                if (value.Contains("E") || value.Contains("e") || formatType == ".6e" || formatType == "7d")
                {
                    return value;
                }
            }
            // formatType is expected to contain a dot: for ".2f" the split gives an empty prefix
            // and "2f", and trimming the trailing f leaves the precision "2".
            string[] formatSplitter = formatType.Split('.');
            string f = formatSplitter[0];
            string precision = formatSplitter[1];
            precision = precision.TrimEnd('f', 'F');
            int precisionValue = -1;
            double actualValue = 0;
            // When saving, text is parsed with the invariant culture, where the dot is the decimal
            // mark; for display, the current culture is used. A failed parse sets the out value to
            // 0, so unreadable text formats as zero.
            if (isSave)
            {
                if (!int.TryParse(precision.ToString(), NumberStyles.Float, CultureInfo.InvariantCulture, out precisionValue)) { }
                if (!double.TryParse(value.ToString(), NumberStyles.Float, CultureInfo.InvariantCulture, out actualValue)) { }
            }
            else
            {
                if (!int.TryParse(precision.ToString(), out precisionValue)) { };
                if (!double.TryParse(value.ToString(), out actualValue)) { };
            }

            // Rounds to precisionValue digits with banker's rounding, then prints using the
            // default UI culture, which may give a comma decimal mark; for example "1.5" with
            // ".3f" becomes "1.5" here.
            formattedValue = Math.Round(actualValue, precisionValue, MidpointRounding.ToEven).ToString(CultureInfo.DefaultThreadCurrentUICulture);
            // The fraction is padded with zeros up to the precision and joined back with a dot, so
            // "1.5" with precision 3 becomes "1.500".
            if (formattedValue.Contains("."))
            {
                string[] formmtedSplitter = formattedValue.Split('.');
                int decimalDigit = formmtedSplitter[1].Length;
                string formChkFinalValue = formmtedSplitter[1].ToString(CultureInfo.DefaultThreadCurrentUICulture);
                if (decimalDigit != precisionValue)
                {
                    int remainingPrecission = precisionValue - decimalDigit;
                    for (int i = 0; i < remainingPrecission; i++)
                    {
                        formChkFinalValue += "0";
                    }
                }
                formattedValue = formmtedSplitter[0].ToString(CultureInfo.DefaultThreadCurrentUICulture) + "." + formChkFinalValue;
            }
            else if (formattedValue.Contains(","))
            {
                string[] formmtedSplitter = formattedValue.Split(',');
                int decimalDigit = formmtedSplitter[1].Length;
                string formChkFinalValue = formmtedSplitter[1].ToString(CultureInfo.DefaultThreadCurrentUICulture);
                if (decimalDigit != precisionValue)
                {
                    int remainingPrecission = precisionValue - decimalDigit;
                    for (int i = 0; i < remainingPrecission; i++)
                    {
                        formChkFinalValue += "0";
                    }
                }
                formattedValue = formmtedSplitter[0].ToString(CultureInfo.DefaultThreadCurrentUICulture) + "." + formChkFinalValue;
            }
            else
            {
                if (formatType.Contains(".") && precisionValue > 0)
                {
                    formattedValue += ".";
                }
                for (int i = 0; i < precisionValue; i++)
                {
                    formattedValue += "0";
                }
            }
            return formattedValue;
        }

        /// <summary>
        /// Gets the corresponding unit value for the specified unit
        /// </summary>
        /// <param name="parameterUnit"></param>
        public string GetUnitValue(string parameterUnit)
        {
            // Null, empty and the literal "constant" map to an empty unit string.
            if (string.IsNullOrEmpty(parameterUnit) || parameterUnit.Equals("constant"))
                return string.Empty;

            // Matches the key exactly and case-sensitively; when no key matches, FirstOrDefault
            // yields a default pair whose Key is null, which the next check uses to detect the
            // miss.
            var unitData = UnitCollection.Where(x => x.Key.ToString().Equals(parameterUnit)).FirstOrDefault();
            if (unitData.Key == null)
                return string.Empty;
            // A matching key whose value is null also yields an empty string, so this method never
            // returns null.
            return unitData.Value != null ? unitData.Value.ToString() : string.Empty;
        }

        //to show/hide "Export" UI element in the main menu
        private void ExportUiElementVisibilty()
        {
            // The export tab is shown only when the context is online.
            ExportTabVisibility = IsOffLine ? Visibility.Collapsed : Visibility.Visible;
        }

        private void CompareUITabVisibility(EnableCompareItem enableCompares)
        {
            // The compare tab follows the Visibility flag from the loaded configuration's debug
            // settings.
            CompareTabVisibility = (enableCompares.Visibility) ? Visibility.Visible : Visibility.Collapsed;
        }

    }
}
