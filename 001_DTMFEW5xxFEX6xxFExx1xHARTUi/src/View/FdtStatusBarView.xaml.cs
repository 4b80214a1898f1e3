using System.Windows.Controls;

namespace DTMFEW5xxFEX6xxFExx1xHART.Ui.View
{
    /// <summary>
    /// Status bar of the device UI; its DataContext is the FdtStatusBarViewModel.
    /// </summary>
    public partial class FdtStatusBarView : UserControl
    {
        public FdtStatusBarView()
        {
            InitializeComponent();
        }
    }
}
