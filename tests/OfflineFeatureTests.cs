/*
 * Exercises the import/export plug-in end to end. Each test opens a DeviceModel over its own
 * HartDevice, Frame and ImportExportUip, then drives one area and checks the results against the
 * device, the offline data set or the frame. The areas are uploads, downloads, offline writes,
 * feature and formatter subscriptions, validators, resource texts and frame services. Asynchronous
 * Begin calls are finished through End, which waits with a time limit before calling the matching
 * End method. Offline values are read back through ReadOffline. Dispose releases the plug-in after
 * each test.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading;
using Fdi.Dtm.Ui;
using FdiHost;
using ralnoDex.Core.Common;
using ralnoDex.Core.DataAccess;
using ralnoDex.Core.Device;
using ralnoDex.Core.Formatters;
using ralnoDex.Core.UI.Validators;
using ralnoDex.Core.Util;
using ralnoDex.DataTypes;
using ralnoDex.DataTypes.DataValues;
using ralnoDex.Service;
using Xunit;
using ZenveTor_HART_ImportExportUIP;

namespace ralnoDex.Tests
{
    /// <summary>
    /// Upload and download hold pool threads while they wait, and Mono's pool adds threads slowly: run alone.
    /// </summary>
    [CollectionDefinition("Upload", DisableParallelization = true)]
    public class UploadCollection { }

    /// <summary>
    /// Upload/download, features, formatters, validators, texts and frame services, from the plug-in's start over the
    /// stand-in host.
    /// </summary>
    [Collection("Upload")]
    public class OfflineFeatureTests : IDisposable
    {
        /// <summary>
        /// Parameter path that the feature tests set on the device before Open, so the feature
        /// subscription reads that value.
        /// </summary>
        private const string TransmType = "/ParameterSet/PhysicalBlockFEB_transmType";

        /// <summary>
        /// xUnit builds a new instance per test, so every test gets its own device, frame and
        /// plug-in, and device values set through the indexer before Open are what the model sees.
        /// </summary>
        private readonly HartDevice _Device = new HartDevice();
        private readonly Frame _Frame = new Frame();
        private readonly ImportExportUip _Uip = new ImportExportUip();
        /// <summary>
        /// Set by Open and reused by the offline-write test to build a second channel over the same
        /// device access the model uses.
        /// </summary>
        private DeviceAccess _Access;

        public void Dispose() => _Uip.Dispose();

        /// <summary>
        /// Defaults to an online context in English; the upload-abort, formatter, validator and
        /// text tests open with Context.Offline instead.
        /// </summary>
        private DeviceModel Open(Context context = Context.Online, uint culture = Constants.ENGLISH)
        {
            _Access = new DeviceAccess(_Device);
            DeviceModel model = _Uip.Open(context, _Access, _Frame, culture);
            Assert.NotNull(model);
            return model;
        }

        /// <summary>
        /// Asserts that the wait handle is signalled within 20 seconds before calling end, so a
        /// hung operation fails as an assertion instead of blocking the test run.
        /// </summary>
        private static T End<T>(IAsyncResult operation, Func<IAsyncResult, T> end)
        {
            Assert.True(operation.AsyncWaitHandle.WaitOne(20000));
            return end(operation);
        }

        private static Dictionary<string, object> ReadOffline(DeviceModel model, params string[] names)
        {
            // Reads the named items in offline mode and keys each value by its name; a bad status
            // becomes null, so a comparison against an expected value fails instead of passing on
            // an unreadable value.
            return StartTests.Read(model, OperationMode.Offline, names)
                .ToDictionary(r => r.Key, r => r.Value.IsStatusBad() ? null : r.Value.GetValue());
        }

        [Fact]
        public void Upload_CopiesTheDeviceIntoTheOfflineDataSet_AndDownloadWritesItBack()
        {
            DeviceModel model = Open();
            var progress = new List<int>();
            var errors = new List<string>();
            // Progress reports go to progress, and both aborts and errors go to errors; after a
            // true result the offline set holds the device's RangeUnit, URV and LRV values.
            Assert.True(End(model.BeginUpload(Guid.NewGuid(), p => progress.Add(p.PercentComplete), a => errors.Add(a.Message), errors.Add, null, null), model.EndUpload));
            Assert.Equal(new object[] { (byte)19, 100f, 0f }, ReadOffline(model, "RangeUnit", "URV", "LRV").Values);

            var written = new ManualResetEvent(false);
            // Changes URV only in the offline data set; the device keeps its own value until the
            // download below.
            model.Write(new OperationContext { OperationMode = OperationMode.Offline }, new DpiList<WriteSpecifier> { new WriteSpecifier("URV", new FloatValue(250f)) },
                r => written.Set(), null, null);
            // The write completes through its callback, so the test waits up to 10 seconds on the
            // event before starting the download.
            Assert.True(written.WaitOne(10000));
            Assert.True(End(model.BeginDownload(Guid.NewGuid(), p => progress.Add(p.PercentComplete), a => errors.Add(a.Message), errors.Add, null, null), model.EndDownload));

            // After the download the device holds 250, no abort or error was recorded and the last
            // progress report is 100.
            Assert.Equal(250f, _Device["URV"]);
            Assert.Empty(errors);
            Assert.Equal(100, progress.Last());
        }

        [Fact]
        public void Download_WhoseLastGroupFailsToRead_CompletesWithFalse()
        {
            DeviceModel model = Open();
            var errors = new List<string>();
            // Downloading right after Open, with no upload first, ends with false and exactly one
            // message collected from the abort and error callbacks.
            Assert.False(End(model.BeginDownload(Guid.NewGuid(), p => { }, a => errors.Add(a.Message), errors.Add, null, null), model.EndDownload));
            Assert.Single(errors);
        }

        [Fact]
        public void Upload_WithoutOnlineSource_Aborts()
        {
            DeviceModel model = Open(Context.Offline);
            var aborts = new List<string>();
            // With the offline context, uploading URV ends false and reports exactly one abort
            // through the abort callback.
            Assert.False(End(model.BeginUpload(Guid.NewGuid(), new DpiList<ReadSpecifier> { new ReadSpecifier("URV") }, p => { },
                a => aborts.Add(a.Message), e => { }, null, null), model.EndUpload));
            Assert.Single(aborts);
        }

        [Fact]
        public void CancelledUpload_EndsWithTheCancellation()
        {
            DeviceModel model = Open();
            // The first group's progress waits for the cancel, so the next group boundary sees it.
            var cancelled = new ManualResetEvent(false);
            // Without the blocking callback the upload could finish before CancelUploadDownload is
            // called, and End would return normally instead of throwing the cancellation.
            IAsyncResult upload = model.BeginUpload(Guid.NewGuid(), p => cancelled.WaitOne(), a => { }, e => { }, null, null);
            model.CancelUploadDownload(upload);
            cancelled.Set();
            Assert.Throws<DpiAsyncOperationCancelledException>(() => End(upload, model.EndUpload));
        }

        [Fact]
        public void OfflineWrite_SkipsUnnamedItems_AndWritesTheRest()
        {
            DeviceModel model = Open();
            // Built over the same DeviceAccess and the model's container and logger, so writes
            // through this source land in the data set that ReadOffline reads from the model.
            var source = new OfflineDataSource(new FdiOfflineCommunicationChannel(_Access, model.Logger), model.Container, model.Logger);
            Assert.True(source.Initialize(string.Empty));
            // Of the three specifiers, the null one and the one with an empty name give no result;
            // only LRV comes back, with Good status, and its value 5 is then readable offline.
            DpiList<WriteResult> results = End(source.BeginWrite(new OperationContext { OperationMode = OperationMode.Offline },
                new DpiList<WriteSpecifier> { null, new WriteSpecifier(string.Empty, new FloatValue(1f)), new WriteSpecifier("LRV", new FloatValue(5f)) }, null, null), source.EndWrite);
            Assert.Equal(new[] { ("LRV", StatusCode.Good) }, results.Select(r => (r.Name, r.StatusCode)));
            Assert.Equal(5f, ReadOffline(model, "LRV")["LRV"]);
        }

        [Theory]
        [InlineData(1, "LowTransmitter And Not HighTransmitter", true)]
        [InlineData(2, "LowTransmitter Or HighTransmitter", true)]
        [InlineData(2, "LowTransmitter", false)]
        [InlineData(1, "Unknown Or HighTransmitter", false)]
        [InlineData(2, "LowTransmitter And Unknown Or HighTransmitter", true)]
        [InlineData(2, "HighTransmitter Or LowTransmitter And Unknown And Unknown", true)]
        public void FeatureExpression_FollowsTheDeviceValues(byte transmType, string expression, bool match)
        {
            // With value 1 LowTransmitter holds and HighTransmitter does not, and with 2 the
            // reverse. The first-row-1 case shows Unknown never holds. The last row is true, which
            // left-to-right evaluation with Unknown false would not give: ((true Or false) And
            // false) And false.
            _Device[TransmType] = transmType;
            DeviceModel model = Open();
            var read = new ManualResetEvent(false);
            model.FeatureManager.FeaturesReadComplete += () => read.Set();
            // The handler is attached before subscribing, so the completion event cannot be raised
            // before the test listens for it.
            model.FeatureManager.SubscribeAll(OperationMode.Online);
            Assert.True(read.WaitOne(10000));
            Assert.Equal(match, model.IsFeatureSetMatch(expression));
        }

        [Fact]
        public void DynamicPrecision_FormatsWithTheDevicesPrecision()
        {
            DeviceModel model = Open();
            var read = new ManualResetEvent(false);
            model.FormatterManager.FormattersReadComplete += () => read.Set();
            model.FormatterManager.SubscribeAll(OperationMode.Online);
            Assert.True(read.WaitOne(10000));
            // With the PV definition's display format, 12.5 comes out as "12.50", two decimals,
            // taken from the device's precision.
            Assert.Equal("12.50", model.GetFormattedText("DynamicPrecision", 12.5f, model.GetVariableDefinition("PV").DisplayFormat));
        }

        [Theory]
        [InlineData("Float", 3.14159, "0.00", "3.14")]
        [InlineData("Unknown", 7, "0.00", "7")]
        public void Formatter_FormatsByName_OrGivesTheRawText(string formatter, object value, string format, string text)
        {
            // A known formatter applies the format, so 3.14159 with "0.00" gives "3.14"; an
            // unknown name returns the value's plain text, so 7 gives "7".
            Assert.Equal(text, Open(Context.Offline).GetFormattedText(formatter, value, format));
        }

        [Fact]
        public void FormatterManager_WithoutDevice_FailsToInitialize_AndReportsAnEmptyReadOnce()
        {
            // With a null device Initialize returns false, yet SubscribeAll still raises
            // FormattersReadComplete exactly once, and does so before returning, since the count
            // is checked right after the call.
            var manager = new FormatterManager(null, new ralnoDex.Core.Log.Logger("Test", AppDomain.CurrentDomain.BaseDirectory));
            Assert.False(manager.Initialize());
            int completes = 0;
            manager.FormattersReadComplete += () => completes++;
            manager.SubscribeAll(OperationMode.Online);
            Assert.Equal(1, completes);
        }

        [Theory]
        [InlineData("URVRange", "999.5", true)]
        [InlineData("URVRange", "1000.5", false)]
        [InlineData("URVFormat", "5", true)]
        [InlineData("URVFormat", "12.345", false)]
        [InlineData("URVFormat", "-1234.5", true)]
        [InlineData("UnitFormat", "1234", false)]
        [InlineData("LongTagFormat", "FT202", true)]
        [InlineData("LongTagFormat", "FT-202", false)]
        [InlineData("LongTagLength", "FT-202", true)]
        [InlineData("LongTagLength", "", false)]
        public void Validator_AcceptsInsideAndRejectsOutside(string validator, string value, bool valid)
        {
            // Each row opens an offline model and checks one input. URVRange accepts 999.5 and
            // rejects 1000.5. LongTagFormat rejects the hyphen that LongTagLength accepts.
            // LongTagLength rejects the empty string.
            Assert.Equal(valid, Open(Context.Offline).GetValidator(validator).IsValid(value));
        }

        [Fact]
        public void FloatFormat_DoesNotDependOnTheCulture()
        {
            IValidator validator = Open(Context.Offline).GetValidator("URVFormat");
            CultureInfo culture = Thread.CurrentThread.CurrentCulture;
            // Under de-DE the comma is the decimal separator, yet the validator gives the same
            // answers it would with a point separator; the finally block restores the thread's
            // culture for the tests that follow.
            Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
            try
            {
                Assert.Equal((true, false), (validator.IsValid("12.5"), validator.IsValid("1.234")));
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = culture;
            }
        }

        [Theory]
        [InlineData(19, true)]
        [InlineData(32, false)]
        public void DynamicRange_TakesTheRangeOfTheDevicesUnit(byte unit, bool valid)
        {
            // Set before Open; the validator's range follows the device unit, so 400 is valid with
            // unit 19 and invalid with unit 32.
            _Device["RangeUnit"] = unit;
            DeviceModel model = Open();
            Assert.NotEmpty(model.ValidatorManager.Subscribe(new List<string> { "URVByUnit" }, OperationMode.Online));
            IValidator validator = model.GetValidator("URVByUnit");
            bool? result = null;
            // The first reading reaches the validator through the manager's subscription.
            Assert.True(SpinWait.SpinUntil(() => { try { result = validator.IsValid("400"); return true; } catch (NullReferenceException) { return false; } }, 10000));
            Assert.Equal(valid, result);
        }

        [Fact]
        public void ConditionalEnumeration_FindsTheItemOfItsGroups_ThroughTheBaseType()
        {
            var group = new EnumGroupDefinition { Name = "Metric" };
            group.AddElement(new EnumItemDefinition { Name = "bar", Value = "7" });
            // Declared as the base EnumerationDefinition so the lookup goes through the base type;
            // the item sits inside a group, and its string value "7" matches the integer 7.
            EnumerationDefinition enumeration = new ConditionalEnumerationDefinition { Name = "Units" };
            enumeration.AddElement(group);
            Assert.Equal("bar", enumeration.GetItemMatchingValue(7).Name);
        }

        [Fact]
        public void Texts_FollowTheLoadedCulture_AndAMissingKeyGivesTheKey()
        {
            DeviceModel model = Open(Context.Offline);
            var changes = new List<string>();
            model.ResourceProvider.LanguageChanged += changes.Add;
            // Loading de-DE raises LanguageChanged once with the culture name. Afterwards a known
            // key gives the German text, while both the unknown key and the dnt_ key come back
            // unchanged.
            model.ResourceProvider.LoadLanguageCulture("de-DE");
            Assert.Equal(("Messbereichsendwert", "res_Unknown", "dnt_URV"),
                (model.ResourceProvider.GetString("res_URV"), model.ResourceProvider.GetString("res_Unknown"), model.ResourceProvider.GetString("dnt_URV")));
            Assert.Equal(new[] { "de-DE" }, changes);
        }

        [Fact]
        public void Progress_AuditTrail_AndLaunches_ReachTheHost()
        {
            DeviceModel model = Open();
            // The id from ShowProgress is the upload's transaction id and UpdateProgress its
            // progress callback. The frame therefore ends with a single entry holding the message,
            // 100 percent and the ended flag set by EndShowProgress.
            Guid progressId = model.ShowProgress("Uploading", () => true);
            Assert.True(End(model.BeginUpload(progressId, model.UpdateProgress, a => { }, e => { }, null, null), model.EndUpload));
            model.EndShowProgress(new ProgressInfo(100) { TransactionId = progressId });
            FrameUserInterface.Progress progress = ((FrameUserInterface)_Frame.FrameUi).Progresses.Single();
            Assert.Equal(("Uploading", 100, true), (progress.Message, progress.PercentComplete, progress.Ended));

            // The frame records the entry as descriptor, a colon, then the message, with the true
            // flag shown as "(online)".
            model.NotifyAuditTrailEvents(new DpiList<AuditTrailNotification> { new GeneralNotification { Descriptor = "Uploaded" } }, "to the data set", true);
            Assert.Equal(new[] { "Uploaded: to the data set (online)" }, _Frame.AuditTrailEntries);

            // A probe on the frame services' events: the program's own subscriber comes with the device UI
            // (ImportExportUip.CreateDeviceUi, WPF).
            var launched = new List<string>();
            // ShowMethod and ShowPopup receive the names passed to LaunchMethod and LaunchPopup,
            // in call order.
            model.FrameUi.ShowMethod += launched.Add;
            model.FrameUi.ShowPopup += launched.Add;
            model.LaunchMethod("Calibrate");
            model.LaunchPopup("Details");
            Assert.Equal(new[] { "Calibrate", "Details" }, launched);
        }
    }
}
