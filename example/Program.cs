// Does the FDI host's part: creates the stand-in host and HART device, opens the import/export plug-in online and
// prints what came up.
using System;
using Fdi.Dtm.Ui;
using FdiHost;
using ralnoDex.Core.Common;
using ralnoDex.Core.Device;
using ZenveTor_HART_ImportExportUIP;

class Program
{
    static int Main()
    {
        HartDevice device = new HartDevice();
        using (ImportExportUip uip = new ImportExportUip())
        {
            DeviceModel model = uip.Open(Context.Online, new DeviceAccess(device), new Frame(), Constants.ENGLISH);
            if (model == null)
            {
                Console.WriteLine("No device model; see the log beside the plug-in.");
                return 1;
            }

            Console.WriteLine("Device type: " + model.DeviceDefinition.Name);
            Console.WriteLine("Language:    " + model.CurrentCulture);
            Console.WriteLine("Online:      " + (model.OnlineDataSource != null));
            return 0;
        }
    }
}
