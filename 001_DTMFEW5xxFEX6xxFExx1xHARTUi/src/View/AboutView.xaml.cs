/*
 * Shows an About panel for the DTM that lists DTM details, device details and an identification
 * header. The constructor picks a language resource set from the DTM's language ID and
 * deserializes package instance info read from the UI connector. It then loads a theme dictionary,
 * finds a device icon, builds the XAML tree, and fills labels and values through
 * OnLoadDeviceDetail. The control is its own DataContext, so bindings read its properties
 * directly. Buttons open a help context menu or bundled PDFs, OnCancel raises the Close event, and
 * Dispose drops the image, handler and references.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Resources;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

using uFdiDtm.DeviceUI;
using uFdiDtm.DeviceUI.Context;
using uFdiDtm.DeviceUI.ViewModel;
using uFdi;
using DTMFEW5xxFEX6xxFExx1xHART.Ui.ViewModel;
using uFdiDtm.Common.DataDictionaries;

using uDTM.Common;
using uDTMBase.Common;
using System.Windows.Markup;
using uFdiDtm.Common;
using uDTM.Core2;

namespace DTMFEW5xxFEX6xxFExx1xHART.Ui.View
{
    /// <summary>
    /// Interaction logic for AboutView
    /// </summary>
    public partial class AboutView : UserControl, IDeviceUIView, IDisposable, INotifyPropertyChanged
    {
        #region Fields

        /// <summary>
        /// Built in OnLoadDeviceDetail from the DTM name and descriptor, then given icon paths and
        /// the license type found in the package folder and instance info.
        /// </summary>
        DeviceIdentificationHeaderViewModel _IdentificationHeader;
        protected IUDtmUIConnector2 _UDTMUIConnector;

        string _ManufacturerLogo;
        string _DeviceLogo;
        /// <summary>
        /// Backing field for DeviceInfoIcon: the full path of the package's Device.png or
        /// Device.jpg, left null when neither file exists.
        /// </summary>
        string _DeviceInfoIcon;

        /// <summary>
        /// Handles the user interface device management services.
        /// </summary>
        UiDmsHandler _UiDmsHandler;

        /// <summary>
        /// Gets the text reference for close contextual menu.
        /// </summary>
        readonly string _CloseText;

        /// <summary>
        /// Handles the language resources.
        /// </summary>
        ResourceManager _Resources;

        /// <summary>
        /// The language resources chosen for the DTM's language, which the status bar shares.
        /// </summary>
        internal ResourceManager StringResources
        {
            get { return _Resources; }
        }

        /// <summary>
        /// Holds the name of the device used in device identification.
        /// </summary>
        string _IdentificationDeviceName;

        /// <summary>
        /// Holds the description of the device used in device identification.
        /// </summary>
        string _IdentificationDescription;

        /// <summary>
        /// Logger object for writing log data into log file.
        /// </summary>
        ILogger _Log;

        /// <summary>
        /// Current Dtm settings.
        /// </summary>
        DtmInfo _DtmInfo;

        string _InvokeId = String.Empty;

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the device identification header view model.
        /// </summary>
        /// <value>
        /// The device identification header view model.
        /// </value>
        public DeviceIdentificationHeaderViewModel IdentificationHeader
        {
            get { return _IdentificationHeader; }
            set { _IdentificationHeader = value; }
        }

        /// <summary>
        /// This setter raises no PropertyChanged, so bindings see the value only if it is set
        /// before they first read it; the constructor sets it before InitializeComponent for that
        /// reason.
        /// </summary>
        public string DeviceInfoIcon
        {
            get { return _DeviceInfoIcon; }
            set { _DeviceInfoIcon = value; }
        }

        /// <summary>
        /// Gets the text for close contextual menu.
        /// </summary>
        public string CloseText
        {
            // Read once from the language resources in the constructor, so it keeps the language
            // chosen at construction.
            get { return _CloseText; }
        }

        /// <summary>
        /// Gets or sets the name of the device used in device identification.
        /// </summary>
        /// <value>
        /// The name of the device.
        /// </value>
        public string IdentificationDeviceName
        {
            get { return _IdentificationDeviceName; }
            set
            {
                // OnLoadDeviceDetail assigns this after InitializeComponent has created the
                // bindings, so the change notification is what makes the bound label show the
                // localized text.
                _IdentificationDeviceName = value;
                OnPropertyChanged("IdentificationDeviceName");
            }
        }

        /// <summary>
        /// Gets or sets the description of the device used in device identification.
        /// </summary>
        /// <value>
        /// The description of the device.
        /// </value>
        public string IdentificationDescription
        {
            get { return _IdentificationDescription; }
            set
            {
                _IdentificationDescription = value;
                OnPropertyChanged("IdentificationDescription");
            }
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Builds the whole view in a fixed order: language resources, package info, theme, icon
        /// path, XAML tree, then data. When a logger is present and the package info is empty or
        /// cannot be deserialized, the error is logged and the constructor returns before any theme
        /// or XAML is loaded.
        /// </summary>
        public AboutView(ILogger log, DtmInfo dtmInfo, IUDtmUIConnector2 dtmUIConnector)
        {
            // The language ID is passed as an LCID, so a value of 1033 resolves to the "en-US"
            // culture and picks the English resources in GetResourceManger.
            _Resources = GetResourceManger(CultureInfo.GetCultureInfo((int)dtmInfo.LanguageID));
            _CloseText = _Resources.GetString("Res_Close");
            _DtmInfo = dtmInfo;
            _Log = log;
            //Get Device DataSet Information
            string packageInstanceInfoList = dtmUIConnector.GetPackageInstanceInfo();

            // The package info string is the only source of the package ID that the icon paths
            // below are built from.
            if (String.IsNullOrEmpty(packageInstanceInfoList) && _Log != null)
            {
                _Log.Error("DeviceUiHost::BeginLoadDeviceUI:Failed to initialize the view, PackageInstanceInfo is null or invalid");
                return;
            }

            // A null result means the string could not be read as a PackageInfo; the same logging
            // rule as above then applies.
            PackageInfo currentPackageInfo = Utility.DataContractSerializer<PackageInfo>.Deserialize(packageInstanceInfoList, null);

            if (currentPackageInfo == null && _Log != null)
            {
                _Log.Error("DeviceUiHost::BeginLoadDeviceUI:Failed to initialize the view, unbale to deserialize PackageInstanceInfo");
                return;
            }

            // Any exception from theme loading, icon lookup, InitializeComponent or
            // OnLoadDeviceDetail is logged here and not rethrown, so the control can be left
            // partly built.
            try
            {
                //Theme xaml analysis
                string themeXamlFile = String.Empty;
                ResourceDictionary theme = new ResourceDictionary();

                // Theme files are looked up next to this assembly, not in the process's working
                // directory.
                string pathName = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);

                if (Directory.Exists(Path.Combine(pathName, @"Theme")))
                {
                    string[] themeFilesArray = Directory.GetFiles(Path.Combine(pathName, @"Theme\"));
                    // The standard theme is used only when the Theme folder is missing or holds no
                    // files; if it holds files but none end in ".xaml", no theme dictionary is
                    // added.
                    if (themeFilesArray.Count() > 0)
                    {
                        // Takes the first file whose extension is exactly ".xaml"; the comparison
                        // is case-sensitive, so a file ending in ".XAML" is not picked. That
                        // dictionary is merged on top of the existing resources without clearing
                        // them.
                        themeXamlFile = themeFilesArray.Where(package => Path.GetExtension(package).Equals(".xaml")).FirstOrDefault();
                        if (!String.IsNullOrEmpty(themeXamlFile))
                            this.Resources.MergedDictionaries.Add(new ResourceDictionary { Source = new Uri(themeXamlFile, UriKind.Absolute) });
                    }
                    else
                    {
                        // Existing resources are cleared first, so only the embedded standard
                        // theme remains.
                        this.Resources.Clear();
                        // The pack URI loads StandardTheme.xaml compiled into the UI assembly, so
                        // this fallback needs no file on disk.
                        this.Resources.MergedDictionaries.Add(new ResourceDictionary() { Source = new Uri(@"pack://application:,,,/" + "DTMFEW5xxFEX6xxFExx1xHART.Ui" + ";Component/Theme/StandardTheme.xaml") });
                    }
                }
                else
                {
                    this.Resources.Clear();
                    this.Resources.MergedDictionaries.Add(new ResourceDictionary() { Source = new Uri(@"pack://application:,,,/" + "DTMFEW5xxFEX6xxFExx1xHART.Ui" + ";Component/Theme/StandardTheme.xaml") });
                }

                // Set before InitializeComponent so bindings on CloseText, DeviceInfoIcon and
                // IdentificationHeader resolve against this control as soon as the tree is built.
                this.DataContext = this;

                #region Device Info Icon

                // Icon lookup is under AppDataPath\Package\<PackageId>\Resources; Device.png is
                // preferred over Device.jpg.
                string packageFilePath = System.IO.Path.Combine(_DtmInfo.AppDataPath, "Package");
                if (System.IO.File.Exists(System.IO.Path.Combine(packageFilePath, currentPackageInfo.CatalogItem.PackageId + @"\\Resources\\Device.png")))
                {
                    this.DeviceInfoIcon = Path.Combine(packageFilePath, currentPackageInfo.CatalogItem.PackageId + @"\\Resources\\Device.png");
                }
                else if (System.IO.File.Exists(System.IO.Path.Combine(packageFilePath, currentPackageInfo.CatalogItem.PackageId + @"\\Resources\\Device.jpg")))
                {
                    this.DeviceInfoIcon = Path.Combine(packageFilePath, currentPackageInfo.CatalogItem.PackageId + @"\\Resources\\Device.jpg");
                }

                #endregion

                // Must run before OnLoadDeviceDetail, which writes to named elements such as
                // txt_Vendor and grp_DTMInformation that exist only after this call.
                InitializeComponent();
                OnLoadDeviceDetail(dtmInfo, currentPackageInfo);
            }
            catch (Exception ex)
            {

                // The exception object is passed along with the message text, so the log keeps its
                // details.
                _Log.Exception("AboutView::Error in loading Theme File: {ex.Message} ", ex);
            }

        }

        /// <summary>
        /// Matches the culture name exactly against eight names; any other culture, including a
        /// regional variant such as "de-AT", falls back to the English resources.
        /// </summary>
        private ResourceManager GetResourceManger(CultureInfo culture)
        {
            if (culture.Name == "en-US")
            {
                return new ResourceManager("DTMFEW5xxFEX6xxFExx1xHART.Ui.Resources.Strings.Resources-EN", typeof(AboutView).Assembly);
            }
            else if (culture.Name == "ru-RU")
            {
                return new ResourceManager("DTMFEW5xxFEX6xxFExx1xHART.Ui.Resources.Strings.Resources-RU", typeof(AboutView).Assembly);
            }
            else if (culture.Name == "zh-CN")
            {
                return new ResourceManager("DTMFEW5xxFEX6xxFExx1xHART.Ui.Resources.Strings.Resources-ZH", typeof(AboutView).Assembly);
            }
            else if (culture.Name == "fr-FR")
            {
                return new ResourceManager("DTMFEW5xxFEX6xxFExx1xHART.Ui.Resources.Strings.Resources-FR", typeof(AboutView).Assembly);
            }
            else if (culture.Name == "de-DE")
            {
                return new ResourceManager("DTMFEW5xxFEX6xxFExx1xHART.Ui.Resources.Strings.Resources-DE", typeof(AboutView).Assembly);
            }
            else if (culture.Name == "es-ES")
            {
                return new ResourceManager("DTMFEW5xxFEX6xxFExx1xHART.Ui.Resources.Strings.Resources-ES", typeof(AboutView).Assembly);
            }
            else if (culture.Name == "it-IT")
            {
                return new ResourceManager("DTMFEW5xxFEX6xxFExx1xHART.Ui.Resources.Strings.Resources-IT", typeof(AboutView).Assembly);
            }
            else if (culture.Name == "ja-JP")
            {
                return new ResourceManager("DTMFEW5xxFEX6xxFExx1xHART.Ui.Resources.Strings.Resources-JA", typeof(AboutView).Assembly);
            }
            else
            {
                //Default base culture
                return new ResourceManager("DTMFEW5xxFEX6xxFExx1xHART.Ui.Resources.Strings.Resources-EN", typeof(AboutView).Assembly);
            }
        }

        /// <summary>
        /// Fills the labels from the language resources first, then the values. Most values come
        /// from dtmInfo, a few are fixed texts, and the identification header also uses file
        /// lookups under the package folder.
        /// </summary>
        private void OnLoadDeviceDetail(DtmInfo dtmInfo, PackageInfo packageInfo)
        {
            grp_DTMInformation.Header = _Resources.GetString("Res_DTM_Information");
            grp_DeviceInformation.Header = _Resources.GetString("Res_Device_Information");

            // Get Labels for text in DTM Information and Device Information.
            txt_Vendor.Text = _Resources.GetString("Res_Vendor");
            txt_DtmVersion.Text = _Resources.GetString("Res_DTM_Version");
            txt_Date.Text = _Resources.GetString("Res_Date");
            txt_FDTVersion.Text = _Resources.GetString("Res_FDT_Version");
            txt_DeviceName.Text = _Resources.GetString("Res_Device_Name");
            tb_Version.Text = _Resources.GetString("Res_Version");
            txt_DtmVendor.Text = _Resources.GetString("Res_Vendor");

            // Get Labels for text in Device Identification
            IdentificationDeviceName = _Resources.GetString("Res_Device_Name");
            IdentificationDescription = _Resources.GetString("Res_Description");

            // Retrieve values dynamically

            tb_DeviceName.Text = dtmInfo.Name;
            tb_Vendor.Text = dtmInfo.VendorName;
            // These three values are fixed texts and do not depend on dtmInfo.
            tb_DeviceVersion.Text = "1";
            tb_DtmVendorName.Text = dtmInfo.VendorName;
            // Formats the DTM date as four-digit year, two-digit month and two-digit day, joined
            // by hyphens, whatever the selected language.
            tb_DtmDate.Text = dtmInfo.Date.ToString("yyyy-MM-dd");
            tb_DtmVersion.Text = "07.01.00";
            tb_FdtVersion.Text = "1.2";

            //Load the header of device Identification Tab
            if (dtmInfo != null)
            {
                // Replaces any earlier header object. The setter raises no change notification, so
                // bindings see the new header only if they read it after this point.
                IdentificationHeader = new DeviceIdentificationHeaderViewModel()
                {
                    DeviceName = dtmInfo.Name,
                    Description = dtmInfo.Descriptor
                };

                // The trailing separator matters because the string.Format calls below join this
                // path and the package ID with no separator of their own.
                string packageFilePath = Path.Combine(_DtmInfo.AppDataPath, @"Package\");

                #region Identification Header Logo

                // Only a .ico file is looked for here; if it is missing, DeviceIcon keeps its
                // default.
                if (System.IO.File.Exists(string.Format("{0}{1}\\Resources\\Device.ico", packageFilePath, packageInfo.CatalogItem.PackageId)))
                {
                    IdentificationHeader.DeviceIcon = string.Format("{0}{1}\\Resources\\Device.ico", packageFilePath, packageInfo.CatalogItem.PackageId);
                }

                // Manufacturer.png is preferred; Manufacturer.jpg is used only when no png exists.
                if (System.IO.File.Exists(string.Format("{0}{1}\\Resources\\Manufacturer.png", packageFilePath, packageInfo.CatalogItem.PackageId)))
                {
                    IdentificationHeader.ManufactureIcon = string.Format("{0}{1}\\Resources\\Manufacturer.png", packageFilePath, packageInfo.CatalogItem.PackageId);
                }
                else if (System.IO.File.Exists(string.Format("{0}{1}\\Resources\\Manufacturer.jpg", packageFilePath, packageInfo.CatalogItem.PackageId)))
                {
                    IdentificationHeader.ManufactureIcon = string.Format("{0}{1}\\Resources\\Manufacturer.jpg", packageFilePath, packageInfo.CatalogItem.PackageId);
                }

                #endregion

                // The license type is copied only when instance info is present; otherwise the
                // header keeps its default value.
                if (packageInfo != null && packageInfo.InstanceInfo != null)
                {
                    IdentificationHeader.LicenseType = packageInfo.InstanceInfo.LicenseType;
                }
                // The trial panel is made visible only for a TRIAL license; for any other license
                // it keeps the visibility set in XAML.
                if ((packageInfo != null && packageInfo.InstanceInfo != null && packageInfo.InstanceInfo.LicenseType == uFdiDtm.Common.LicenseType.TRIAL))
                {
                    TrailLicenseStack.Visibility = Visibility.Visible;
                }

            }
            this._Log.Info("AboutView (-) OnLoadDeviceDetail");
        }


        #endregion Constructors
        #region Methods

        /// <summary>
        /// Interface Method implementation for IDeviceUIView
        /// </summary>
        /// <returns>Always true.</returns>
        public bool Initialize()
        {
            // No work is needed here because the constructor has already built and filled the
            // view.
            return true;
        }

        /// <summary>
        /// Interface Method implementation for IDeviceUIView
        /// </summary>
        public void OnOnlineStateChanged(bool state)
        {

        }

        /// <summary>
        /// Interface Method implementation for IDeviceUIView
        /// </summary>
        public void Refresh()
        {
        }

        /// <summary>
        /// Interface Method implementation
        /// </summary>
        /// <returns>Always true.</returns>
        public bool PrepareToRelease()
        {
            // Returns true because this view holds nothing that must finish before it is released.
            return true;
        }

        /// <summary>
        /// Interface Method implementation
        /// </summary>
        public void Dispose()
        {
            // Runs the managed cleanup once, then tells the garbage collector that no finalizer
            // call is needed.
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        /// <summary>
        /// Dispose the object
        /// </summary>
        /// <param name="isDisposable">bool</param>
        protected void Dispose(bool isDisposable)
        {
            // Cleanup runs only when called with true. It clears the image source before dropping
            // the image field, and disposes the DMS handler before dropping it.
            if (isDisposable)
            {
                if (this.Img_Device != null)
                {
                    if (this.Img_Device.Source != null)
                    {
                        this.Img_Device.Source = null;
                    }
                    this.Img_Device = null;
                }

                if (this._UiDmsHandler != null)
                {
                    this._UiDmsHandler.Dispose();
                    this._UiDmsHandler = null;
                }
                
                this._IdentificationHeader = null;
                this._UDTMUIConnector = null;
                this._DtmInfo = null;
                // Dropping the close delegate removes every Close subscriber at once, so OnCancel
                // does nothing after Dispose.
                this._OnClose = null;
                this._Log = null;
            }
        }

        #endregion Methods

        #region Events

        /// <summary>
        /// Event to close the containing window.
        /// </summary>
        public event CloseEventDelegate Close
        {
            // Subscribers are stored in _OnClose, which OnCancel invokes and Dispose clears.
            add
            {
                _OnClose += value;
            }
            remove
            {
                _OnClose -= value;
            }
        }

        CloseEventDelegate _OnClose;

        /// <summary>
        /// Property change event.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Method to invoke property change event.
        /// </summary>
        /// <param name="propertyName">Name of the property.</param>
        protected virtual void OnPropertyChanged(string propertyName)
        {
            // Raised only when at least one handler is attached, so an unbound control skips
            // creating the event args.
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        #endregion Events

        #region EventHandler

        private void OnCancel(object sender, RoutedEventArgs e)
        {
            // A no-op when no one has subscribed to Close or after Dispose has cleared the
            // delegate.
            if (_OnClose != null)
                _OnClose();
        }

        #endregion EventHandler

        private void FEP610Click(object sender, RoutedEventArgs e)
        {
            // Builds the path from the machine-wide common application data folder plus a fixed
            // package, fdipackage and attachments subpath, ending in the FEP610/FEH610 document
            // name.
            string pdfFilePath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), @"DRAVEVIO Industrial IT\Engineer IT\DTM\DRAVEVIO DTM700\DTM FEW5xx_FEX6xx_FExx1x HART\Package\");
            pdfFilePath = Path.Combine(pdfFilePath, @"5b78f255-69d7-4c21-8c7e-38bdc62056e8");
            pdfFilePath = Path.Combine(pdfFilePath, @"fdipackage");
            pdfFilePath = Path.Combine(pdfFilePath, @"attachments");                      
            pdfFilePath = Path.Combine(pdfFilePath, @"OI_FEP610_FEH610_EN_B.pdf");

            // When the file is missing, the click does nothing and the user gets no message.
            if (File.Exists(pdfFilePath))
            {
                // Hands the PDF path to Process.Start and does not wait for or track the started
                // process.
                Process.Start(pdfFilePath);
            }
         
        }

        /// <summary>
        /// Same as FEP610Click except for the final document name, which points to the
        /// FEP630/FEH630 manual.
        /// </summary>
        private void FEP630Click(object sender, RoutedEventArgs e)
        {
            string pdfFilePath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), @"DRAVEVIO Industrial IT\Engineer IT\DTM\DRAVEVIO DTM700\DTM FEW5xx_FEX6xx_FExx1x HART\Package\");
            pdfFilePath = Path.Combine(pdfFilePath, @"5b78f255-69d7-4c21-8c7e-38bdc62056e8");
            pdfFilePath = Path.Combine(pdfFilePath, @"fdipackage");
            pdfFilePath = Path.Combine(pdfFilePath, @"attachments");
            pdfFilePath = Path.Combine(pdfFilePath, @"OI_FEP630_FEH630_EN_D02.pdf");

            if (File.Exists(pdfFilePath))
            {
                Process.Start(pdfFilePath);
            }
        }

        private void Button_PreviewMouseMove(object sender, MouseEventArgs e)
        {
            // The help button's context menu opens on mouse movement over the button, without
            // needing a click. This handler is raised on every move while the pointer is over the
            // button.
            _HelpBtn.ContextMenu.IsOpen = true;
        }
    }
}
