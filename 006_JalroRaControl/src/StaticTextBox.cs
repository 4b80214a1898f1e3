using System;
using System.ComponentModel;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using ralnoDex.Core.Common;
using ralnoDex.Core.Configuration;
using ralnoDex.Core.Device;
using ralnoDex.Core.Log;
using ralnoDex.Core.Localization;
using ralnoDex.Core.UI;

namespace JalroRa.Control
{
    /// <summary>
    /// Static TextBox
    /// This control is used for tabular type controls
    /// sub controls class. This control is used only
    /// for displaying the text. There will not be any read
    /// write operations on this control. It can be user
    /// to provide static text folder data where the text is
    /// labels or values
    /// </summary>
    public class StaticTextBox : TextBox, IControl, IDisposable
    {
        #region Control Implementation

        /// <summary>
        /// On PropertyChanged event
        /// </summary>
        protected PropertyChangedEventHandler _PropertyChanged;

        /// <summary>
        /// Property changed event
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged
        {
            // Explicit accessors keep the delegate in the protected field so derived classes can
            // reach it. Unlike a field-like event, these += and -= are not atomic, so subscribe
            // and unsubscribe from one thread at a time.
            add
            {
                _PropertyChanged += value;
            }

            remove
            {
                _PropertyChanged -= value;
            }
        }


        /// <summary>
        /// Raise property changed event
        /// </summary>
        /// <param name="info"></param>
        protected void OnPropertyChanged(string info)
        {
            if (_PropertyChanged == null)
                return;
            _PropertyChanged(this, new PropertyChangedEventArgs(info));
        }

        /// <summary>
        /// Contains visibility state of this control
        /// </summary>
        public bool _Visible = false;

        /// <summary>
        /// Logger
        /// </summary>
        public ILogger Logger { get; set; }

        /// <summary>
        /// Parameterless constructor
        /// </summary>
        public StaticTextBox()
            : base()
        {
            VerticalAlignment = VerticalAlignment.Center;
            // Display-only: the box cannot take focus and is skipped by Tab navigation.
            Focusable = false;
            KeyboardNavigation.SetTabNavigation(this, KeyboardNavigationMode.None);
        }

        #endregion

        #region Properties

        /// <summary>
        /// Control Definition
        /// </summary>
        public ControlDefinition Definition { get; set; }

        /// <summary>
        /// Controller reference
        /// </summary>
        public IWidgetController Controller { get; set; }

        /// <summary>
        /// Device to which this control belongs. This is device model
        /// </summary>
        public IDeviceModel Device { get; set; }

        /// <summary>
        /// Enabled state
        /// </summary>
        public bool Enabled
        {
            // The getter reads the dependency property directly, so it must run on the UI thread.
            // Only the setter marshals through the Dispatcher.
            get
            {
                return IsEnabled;
            }
            set
            {
                if (!Dispatcher.CheckAccess())
                {
                    Dispatcher.Invoke(new Action(() =>
                    {
                        IsEnabled = value;
                    }));
                }
                else
                {
                    IsEnabled = value;
                }
            }
        }

        /// <summary>
        /// Visisble
        /// </summary>
        public bool Visible
        {
            get
            {
                return _Visible;
            }
            set
            {
                // The field is set first and the getter returns it, so Visible can be read from
                // any thread. Collapsed is used rather than Hidden, so a hidden box takes no
                // layout space.
                _Visible = value;
                if (!Dispatcher.CheckAccess())
                {
                    Dispatcher.Invoke(new Action(() =>
                    {
                        Visibility = value ? Visibility.Visible : Visibility.Collapsed;
                    }));
                }
                else
                {
                    Visibility = value ? Visibility.Visible : Visibility.Collapsed;
                }
            }
        }

        #endregion

        #region Control Initilialization

        /// <summary>
        /// This method will apply actual labels
        /// to the control from the respective
        /// culture resource
        /// </summary>
        public void ApplyLabels()
        {
            // Needs Definition and Device.ResourceProvider; without them it logs and leaves Text
            // unchanged. Logger must also be set, since the error path calls it.
            if (Definition == null)
            {
                this.Logger.Error("StaticTextBox:: ApplyLabels : Failed to apply label. Definition is Null");
                return;
            }

            if (Device == null || Device.ResourceProvider == null)
            {
                this.Logger.Error("StaticTextBox:: ApplyLabels : Device Or Device.ResourceProvider is Null");
                return;
            }
            //Check for Tab Indent and Apply space for lable
            if (Definition.TabIndent > 0)
            {
                // Four spaces per indent level go before the label, so TabIndent 2 gives eight
                // spaces. Zero or a negative value gives no indent.
                int tabIndent = Definition.TabIndent;
                StringBuilder _space = new StringBuilder();
                while (tabIndent != 0)
                {
                    _space.Append("    ");
                    tabIndent--;
                }
                _space.Append(Device.ResourceProvider.GetString(Definition.Label));
                Text = _space.ToString();
            }
            else
                Text = Device.ResourceProvider.GetString(Definition.Label);

            // Bindings on this control resolve against the control itself.
            this.DataContext = this;
        }

        /// <summary>
        /// This method will initilialize this control
        /// </summary>
        public void Initialize()
        {
            // Labels are applied before the definition type is checked. A definition that is not a
            // StaticTextBlockDefinition still shows its label, but keeps only the margin set so
            // far.
            if (Definition == null)
            {
                this.Logger.Error("StaticTextBox:: Initialize : Failed to initialize. Definition is Null");
                return;
            }

            // Apply margin
            Margin = new Thickness(1, 5, 1, 5);

            // Apply labels first default label to show on the static control
            ApplyLabels();

            // Typecast Control definition to Static TextBlock definition
            StaticTextBlockDefinition staticTextDefinition = Definition as StaticTextBlockDefinition;

            if (staticTextDefinition == null)
            {
                this.Logger.Error(string.Format("StaticTextBox:: Initialize : Failed to typecast Control definition {0} to Static TextBlock definition. Static TextBlock Definition is Null", Definition));
                return;
            }

            //Set Control Properties.
            Width = staticTextDefinition.Width == -1 ? Width : staticTextDefinition.Width;
            // This value is temporary: Definition.Enabled is applied at the end of the method and
            // decides the final state.
            IsEnabled = false;
            MinWidth = 220;
            SetFontWeight(staticTextDefinition);
            // Centre is the default on both axes. An empty or unknown alignment string leaves it
            // in place.
            HorizontalAlignment = HorizontalAlignment.Center;
            SetHorizontalAlignment(staticTextDefinition.TextAlignment);
            VerticalAlignment = VerticalAlignment.Center;
            SetVerticalAlignment(staticTextDefinition.VerticalAlignment);
            // Runs after the fixed 1,5,1,5 margin, which stays unless the definition holds a valid
            // margin.
            SetMargin(staticTextDefinition);
            SetBackGround();
            // Enable this textbox
            Enabled = Definition.Enabled;

            // Attach Language change handler
            if (Device != null && Device.ResourceProvider != null)
            {
                // Each Initialize call adds one more subscription, while Dispose removes only one,
                // so call Initialize once per control.
                Device.ResourceProvider.LanguageChanged += OnLanguageChanged;
            }
        }

        /// <summary>
        /// Set Background color for textblock
        /// </summary>
        private void SetBackGround()
        {
            if (Definition != null)
            {
                if (!string.IsNullOrEmpty(Definition.Background))
                {
                    // The string uses BrushConverter syntax, such as a colour name or a #RRGGBB
                    // value. Text it cannot read throws from ConvertFrom and is not caught here.
                    BrushConverter converter = new BrushConverter();
                    Brush brush = (Brush)converter.ConvertFrom(Definition.Background);
                    this.Background = brush;
                }
            }
        }

        /// <summary>
        /// Set font weight (bold)
        /// </summary>
        /// <param name="staticTextDefinition"></param>
        private void SetFontWeight(StaticTextBlockDefinition staticTextDefinition)
        {
            // Matching is exact and case-sensitive, unlike the alignment setters. Any other value,
            // null included, leaves the font weight unchanged.
            switch (staticTextDefinition.FontWeight)
            {
                case "Normal":
                    FontWeight = FontWeights.Normal;
                    break;

                case "SemiBold":
                    FontWeight = FontWeights.SemiBold;
                    break;

                case "Bold":
                    FontWeight = FontWeights.Bold;
                    break;
            }
        }

        /// <summary>
        /// Set the horizontal alignment
        /// </summary>
        /// <param name="hAlignment"></param>
        private void SetHorizontalAlignment(string hAlignment)
        {
            if (!string.IsNullOrEmpty(hAlignment))
            {
                switch (hAlignment.ToLower())
                {
                    case "center":
                        HorizontalAlignment = HorizontalAlignment.Center;
                        break;

                    case "left":
                        HorizontalAlignment = HorizontalAlignment.Left;
                        break;

                    case "right":
                        HorizontalAlignment = HorizontalAlignment.Right;
                        break;

                    case "stretch":
                        HorizontalAlignment = HorizontalAlignment.Stretch;
                        break;
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// Set the vertical alignment
        /// </summary>
        /// <param name="vAlignment"></param>
        private void SetVerticalAlignment(string vAlignment)
        {
            if (!string.IsNullOrEmpty(vAlignment))
            {
                switch (vAlignment.ToLower())
                {
                    case "center":
                        VerticalAlignment = VerticalAlignment.Center;
                        break;

                    case "bottom":
                        VerticalAlignment = VerticalAlignment.Bottom;
                        break;

                    case "top":
                        VerticalAlignment = VerticalAlignment.Top;
                        break;

                    case "stretch":
                        VerticalAlignment = VerticalAlignment.Stretch;
                        break;
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// Set Margin
        /// </summary>
        /// <param name="ctrlDefinition"></param>
        private void SetMargin(ControlDefinition ctrlDefinition)
        {
            //Check Control definition is null or values are empty
            if (ctrlDefinition == null || string.IsNullOrEmpty(ctrlDefinition.Margin))
            {
                // Expects "left,top,right,bottom", for example "2,4,2,4". Empty parts are dropped
                // before counting, so "1,,2,3,4" counts as four parts, and parts beyond the fourth
                // are ignored. Fewer than four parts, or any part that does not parse, leaves the
                // margin as it was. double.TryParse uses the current culture, so whether "1.5"
                // parses depends on that culture's decimal separator.
                Logger.Debug("StaticTextBox::SetMargin: Failed to set Margin. No Margin definitions found");
                return;
            }

            double leftMargin = 00, topMargin = 0, rightMargin = 0, bottomMargin = 0;

            //Split margins based on delimiters
            string[] mergins = ctrlDefinition.Margin.Split(new string[] { "," }, StringSplitOptions.RemoveEmptyEntries);

            //Check data has 4 indexes
            if (mergins.Count() < 4)
            {
                Logger.Debug("StaticTextBox::SetMargin: Failed to set Margin. Margin definition is invalid");
                return;
            }

            //Parse Left margin
            if (!double.TryParse(mergins[0].ToString(), out leftMargin))
            {
                Logger.Debug(string.Format("StaticTextBox::SetMargin: Failed to set Margin. Left margin data {0} is invalid", mergins[0]));
                return;
            }

            //Parse Top margin
            if (!double.TryParse(mergins[1].ToString(), out topMargin))
            {
                Logger.Debug(string.Format("StaticTextBox::SetMargin: Failed to set Margin. Top margin data {0} is invalid", mergins[1]));
                return;
            }

            //Parse right margin
            if (!double.TryParse(mergins[2].ToString(), out rightMargin))
            {
                Logger.Debug(string.Format("StaticTextBox::SetMargin: Failed to set Margin. Right margin data {0} is invalid", mergins[2]));
                return;
            }

            //Parse bottom margin
            if (!double.TryParse(mergins[3].ToString(), out bottomMargin))
            {
                Logger.Debug(string.Format("StaticTextBox::SetMargin: Failed to set Margin. Bottom margin data {0} is invalid", mergins[3]));
                return;
            }

            //Apply margin
            this.Margin = new Thickness(leftMargin, topMargin, rightMargin, bottomMargin);
        }

        #endregion

        #region IDisposable Support

        /// <summary>
        /// This method will raise the dispose functionality
        /// it will call the implemeted dispose method
        /// based on given flag. This should be done
        /// for the entire view contorl, which is to use
        /// to dispose just the view model
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
        }

        /// <summary>
        /// This method will implement the actual diposal
        /// to dispose all the resources.
        /// </summary>
        /// <param name="disposable"></param>
        public virtual void Dispose(bool disposable)
        {
            // After disposal Device is null, so a later ApplyLabels logs an error and returns
            // without changing the text.
            if (disposable)
            {
                // Remove Language change handler
                if (Device != null && Device.ResourceProvider != null)
                {
                    Device.ResourceProvider.LanguageChanged -= OnLanguageChanged;
                }
                Device = null;
            }
        }

        #endregion

        #region Event Handler
        /// <summary>
        /// Language change event handler
        /// </summary>
        /// <param name="culture"></param>
        private void OnLanguageChanged(string culture)
        {
            // Refresh(re-apply labels)
            ApplyLabels();
        }

        /// <summary>
        /// Set Text to control
        /// </summary>
        /// <param name="text"></param>
        public void SetLabelText(string text)
        {
            // Invoke this in dispatcher call
            Dispatcher.Invoke(() =>
            {
                // Update text
                Text = text;
            });
        }
        #endregion
    }
}
