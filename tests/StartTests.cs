using System;
using System.Collections.Generic;
using System.Threading;
using Fdi.Dtm.Ui;
using FdiHost;
using ralnoDex.Core;
using ralnoDex.Core.Common;
using ralnoDex.Core.Delegates;
using ralnoDex.Core.Device;
using ralnoDex.Core.Subscription;
using ralnoDex.DataTypes;
using ralnoDex.DataTypes.DataValues;
using ralnoDex.HART;
using Xunit;
using ZenveTor_HART_ImportExportUIP;

namespace ralnoDex.Tests
{
    /// <summary>
    /// Opening, going online, reading, writing, device status and subscriptions, from the import/export plug-in's start,
    /// over the stand-in FDI host and HART device.
    /// </summary>
    public class StartTests : IDisposable
    {
        /// <summary>
        /// These DD parameters need full node paths, while HART values such as PV and URV are read
        /// by short name.
        /// </summary>
        private const string TransmType = "/ParameterSet/PhysicalBlockFEB_transmType";
        private const string LongTag = "/ParameterSet/PhysicalBlockFEB_longTag";

        private readonly HartDevice _Device = new HartDevice();
        private readonly ImportExportUip _Uip = new ImportExportUip();

        /// <summary>
        /// Defaults to online English; tests pass Offline or another culture.
        /// </summary>
        private DeviceModel Open(Context context = Context.Online, uint culture = Constants.ENGLISH)
        {
            DeviceModel model = _Uip.Open(context, new DeviceAccess(_Device), new Frame(), culture);
            Assert.NotNull(model);
            return model;
        }

        private static Dictionary<string, ReadResult> Read(DeviceModel model, params string[] names)
        {
            return Read(model, OperationMode.Online, names);
        }

        internal static Dictionary<string, ReadResult> Read(DeviceModel model, OperationMode mode, params string[] names)
        {
            var items = new DpiList<ReadSpecifier>();
            Array.ForEach(names, n => items.Add(new ReadSpecifier(n)));
            var results = new Dictionary<string, ReadResult>();
            var done = new ManualResetEvent(false);
            // Results are keyed by name, so a duplicated name keeps only its last result. done is
            // set only after every result is stored.
            model.Read(new OperationContext { OperationMode = mode }, items, r => { r.ForEach(i => results[i.Name] = i); done.Set(); }, null, null);
            Assert.True(done.WaitOne(10000));
            return results;
        }

        private static Dictionary<string, WriteResult> Write(DeviceModel model, string name, DataValue value)
        {
            var results = new Dictionary<string, WriteResult>();
            var done = new ManualResetEvent(false);
            // Writes always run in Online mode.
            model.Write(new OperationContext { OperationMode = OperationMode.Online }, new DpiList<WriteSpecifier> { new WriteSpecifier(name, value) },
                r => { r.ForEach(i => results[i.Name] = i); done.Set(); }, null, null);
            Assert.True(done.WaitOne(10000));
            return results;
        }

        public void Dispose() => _Uip.Dispose();

        /// <summary>
        /// Culture 1031 gives "de-DE" and the German label, while 1036 gives "en-US" and the
        /// English one.
        /// </summary>
        [Theory]
        [InlineData(1031u, "de-DE", "Messbereichsendwert")]
        [InlineData(1036u, "en-US", "Upper range value")]
        public void Open_CreatesTheModelOfThePackageInTheLanguageOfTheCulture(uint culture, string language, string urvText)
        {
            DeviceModel model = Open(Context.Offline, culture);
            Assert.Equal((ImportExportUip.DeviceTypeName, language, urvText),
                (model.DeviceDefinition.Name, model.CurrentCulture, model.ResourceProvider.GetString("res_URV")));
        }

        /// <summary>
        /// The first case keeps the device type but uses a wrong token, and the second uses the
        /// right token with an unknown type; both must give null.
        /// </summary>
        [Theory]
        [InlineData("0123456789abcdef", ImportExportUip.DeviceTypeName)]
        [InlineData(ImportExportUip.PackagePublicKeyToken, "UnknownDevice")]
        public void CreateDeviceModel_GivesNullForAWrongTokenOrAnUnknownDeviceType(string token, string deviceType)
        {
            AssemblyPackageInformation package = ImportExportUip.PackageInformation;
            Assert.Null(DeviceFactory.CreateDeviceModel(Constants.ENGLISH, deviceType,
                new AssemblyPackageInformation(package.Name, package.Version, token, package.Path), null, null, null));
        }

        [Fact]
        public void Online_ThenOffline_RaisesTheStateChange()
        {
            // An offline model has no online data source, while an online one gets a
            // HartDataSource.
            Assert.Null(Open(Context.Offline).OnlineDataSource);
            DeviceModel model = Open();
            Assert.IsType<HartDataSource>(model.OnlineDataSource);

            var states = new List<bool>();
            model.OnlineStateChangedEvent += states.Add;
            // After going offline and disabling communication, exactly one state event has been
            // raised, carrying false, and the online source is gone.
            model.OnOnlineStateChange(false);
            Assert.True(model.DisableCommunication());
            Assert.Equal(new[] { false }, states);
            Assert.Null(model.OnlineDataSource);
        }

        [Fact]
        public void Read_GivesTheDevicesHartAndDdValues()
        {
            Dictionary<string, ReadResult> results = Read(Open(), "PV", "PV_Unit", "URV", TransmType);
            Assert.All(results.Values, r => Assert.Equal(StatusCode.Good, r.StatusCode));
            // Expected values are taken from the fake device itself rather than hard-coded.
            Assert.Equal(new object[] { _Device["PV"], _Device["PV_Unit"], _Device["URV"], _Device[TransmType] },
                new[] { results["PV"].GetValue(), results["PV_Unit"].GetValue(), results["URV"].GetValue(), results[TransmType].GetValue() });
        }

        [Fact]
        public void Read_OfANodeTheDeviceDoesNotHave_IsBad()
        {
            IFdiDeviceModel fdi = Open().FdiDeviceModel;
            // Bypasses DeviceModel.Read and waits on the async handle of the FDI model's own read.
            IAsyncResult read = fdi.BeginRead(new OperationContext { OperationMode = OperationMode.Online },
                new DpiList<ReadSpecifier> { new ReadSpecifier("/ParameterSet/Unknown") }, true, 1000, null, null);
            read.AsyncWaitHandle.WaitOne();
            Assert.True(fdi.EndRead(read)[0].IsStatusBad());
        }

        [Fact]
        public void Write_ChangesTheDevice_AndReadBackAgrees()
        {
            DeviceModel model = Open();
            Assert.Equal(StatusCode.Good, Write(model, "URV", new FloatValue(250.5f))["URV"].StatusCode);
            Assert.Equal(StatusCode.Good, Write(model, LongTag, new StringValue("FT-202"))[LongTag].StatusCode);

            // LRV is checked for 0 to show that writing URV left it unchanged.
            Assert.Equal(new object[] { 250.5f, 0f, "FT-202" }, new[] { _Device["URV"], _Device["LRV"], _Device[LongTag] });
            Dictionary<string, ReadResult> back = Read(model, "URV", LongTag);
            Assert.Equal(new object[] { 250.5f, "FT-202" }, new[] { back["URV"].GetValue(), back[LongTag].GetValue() });
        }

        [Fact]
        public void Write_TheDeviceRejects_IsBadAndLeavesTheDevice()
        {
            // The rejected write is Bad, and the device keeps its LRV of 0.
            Assert.True(Write(Open(), "LRV", new FloatValue(200f))["LRV"].IsStatusBad());
            Assert.Equal(0f, _Device["LRV"]);
        }

        /// <summary>
        /// Trace: 0x00 has no bit set and gives 0, 0x01 gives 2, and 0x02 gives 1. 0x03 has both
        /// bits set and gives 2, so the state for bit 0 is checked before the state for bit 1.
        /// </summary>
        [Theory]
        [InlineData(0x00, 0)]
        [InlineData(0x01, 2)]
        [InlineData(0x02, 1)]
        [InlineData(0x03, 2)]
        public void DeviceStatus_IsTheValueOfTheFirstStateWhoseBitIsSet(byte statusByte, byte status)
        {
            // The status byte is set before Open, so the first read already sees it.
            _Device["DeviceSpecificStatus0"] = statusByte;
            Assert.Equal(status, Read(Open(), "DeviceStatus")["DeviceStatus"].GetValue());
        }

        [Fact]
        public void LiveValues_AreReadFresh_WhileACachedValueWaitsForTheChangedCounter()
        {
            DeviceModel model = Open();
            Dictionary<string, ReadResult> results = Read(model, "URV", "PV", "DeviceStatus");
            Assert.Equal(new object[] { 100f, 12.5f, (byte)0 }, new[] { results["URV"].GetValue(), results["PV"].GetValue(), results["DeviceStatus"].GetValue() });
            _Device["URV"] = 42f;
            _Device["PV"] = 6.5f;
            _Device["DeviceSpecificStatus0"] = (byte)0x01;
            // After the device changes, PV and DeviceStatus are read fresh (6.5 and 2), while URV
            // still returns the cached 100.
            results = Read(model, "URV", "PV", "DeviceStatus");
            Assert.Equal(new object[] { 100f, 6.5f, (byte)2 }, new[] { results["URV"].GetValue(), results["PV"].GetValue(), results["DeviceStatus"].GetValue() });

            // The first command-0 poll only notes the counter.
            Assert.True(SpinWait.SpinUntil(() => { lock (_Device.Commands) return _Device.Commands.Contains(0); }, 5000));
            // Bumping the counter by one should let URV read the new 42 within five seconds. The
            // double cast is needed because the indexer returns object.
            _Device["ConfigChangeCounter"] = (ushort)((ushort)_Device["ConfigChangeCounter"] + 1);
            Assert.True(SpinWait.SpinUntil(() => 42f.Equals(Read(model, "URV")["URV"].GetValue()), 5000));
        }

        [Fact]
        public void DdSubscription_GivesEachHandlerTheValueTheDeviceChanged()
        {
            // The same handler is added twice, so one device change must reach it twice, and the
            // CountdownEvent of 2 waits for both deliveries.
            var subscription = new DDDataIntervalSubscription("transmType", Open()) { OperationMode = OperationMode.Online };
            subscription.AddItem(new ReadSpecifier(TransmType));
            var values = new List<object>();
            var twoDelivered = new CountdownEvent(2);
            DeviceSubscriptionEventDelegate handler = (sender, e) => { lock (values) values.Add(e.Response[0].GetValue()); twoDelivered.Signal(); };
            subscription.DeviceSubscriptionEvent += handler;
            subscription.DeviceSubscriptionEvent += handler;
            subscription.Subscribe();

            // A single change to 6 is delivered to both handlers, giving values of 6 and 6.
            _Device[TransmType] = (byte)6;
            Assert.True(twoDelivered.Wait(5000));
            subscription.Unsubscribe();
            Assert.Equal(new object[] { (byte)6, (byte)6 }, values);
        }

        [Fact]
        public void IntervalSubscription_KeepsPolling()
        {
            // Polls PV every 0.1 seconds and expects at least three events within five seconds.
            // The IsSet check stops Signal from being called once the count has reached zero,
            // where it would throw.
            var subscription = new DeviceDataIntervalSubscription("pv", Open(), 0.1f) { OperationMode = OperationMode.Online };
            subscription.AddItem(new ReadSpecifier("PV"));
            var threeReads = new CountdownEvent(3);
            subscription.DeviceSubscriptionEvent += (sender, e) => { if (!threeReads.IsSet) threeReads.Signal(); };
            subscription.Subscribe();
            Assert.True(threeReads.Wait(5000));
            subscription.Unsubscribe();
        }
    }
}
