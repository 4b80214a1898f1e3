using System;
using System.Collections.Generic;
using System.Linq;
using Fdi.Dtm.Ui;
using FdiHost;
using ralnoDex.Core.Common;
using ralnoDex.Core.Device;
using ralnoDex.DataTypes;
using Xunit;
using ZenveTor_HART_ImportExportUIP;

namespace ralnoDex.Tests
{
    /// <summary>
    /// The Ethernet settings control's parameters (006) over the stand-in FDI host and HART device. Its model polls the
    /// device on pool threads, so it runs in the non-parallel collection.
    /// </summary>
    [Collection("Upload")]
    public class EthernetParameterTests : IDisposable
    {
        private readonly HartDevice _Device = new HartDevice();
        private readonly ImportExportUip _Uip = new ImportExportUip();

        public void Dispose() => _Uip.Dispose();

        [Fact]
        public void Read_GivesTheDevicesEthernetValues_OnlineAndFromTheOfflineDataSet()
        {
            DeviceModel model = _Uip.Open(Context.Online, new DeviceAccess(_Device), new Frame(), Constants.ENGLISH);
            string[] names = { "useDhcp", "hostAddress1", "hostAddress4", "hostName", "vendorId" };
            foreach (OperationMode mode in new[] { OperationMode.Online, OperationMode.Offline })
            {
                Dictionary<string, ReadResult> results = StartTests.Read(model, mode, names);
                Assert.All(results.Values, r => Assert.Equal(StatusCode.Good, r.StatusCode));
                Assert.Equal(names.Select(n => _Device[n]), names.Select(n => results[n].GetValue()));
            }
        }
    }
}
