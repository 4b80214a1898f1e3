using System;
using System.Collections.Generic;
using System.Threading;
using Fdi.Dtm.Ui;
using FdiHost;
using ralnoDex.Core;
using ralnoDex.Core.Common;
using ralnoDex.Core.Data;
using ralnoDex.Core.UI;
using ralnoDex.DataTypes;
using Xunit;
using ZenveTor_HART_ImportExportUIP;

namespace ralnoDex.Tests
{
    /// <summary>
    /// The device UI's logic that names no WPF type (device UI initialisation and the Ethernet screen, up to the
    /// widget): a widget's controller and its data items over the model the start opens on the stand-in host. Its HART
    /// reads wait on pool threads, so it runs in the non-parallel collection.
    /// </summary>
    [Collection("Upload")]
    public class DeviceUiTests : IDisposable
    {
        /// <summary>
        /// The long tag is addressed by its full node path, while URV, LRV and PV use short names.
        /// </summary>
        private const string LongTag = "/ParameterSet/PhysicalBlockFEB_longTag";

        private readonly HartDevice _Device = new HartDevice();
        private readonly ImportExportUip _Uip = new ImportExportUip();

        public void Dispose() => _Uip.Dispose();

        /// <summary>
        /// The ControlDefinition only names the widget, and the controller runs in Online mode so
        /// reads reach the device.
        /// </summary>
        private WidgetController Open()
        {
            var model = _Uip.Open(Context.Online, new DeviceAccess(_Device), new Frame(), Constants.ENGLISH);
            Assert.NotNull(model);
            return new WidgetController(new ControlDefinition { Name = "EthernetWidget" }, model, OperationMode.Online);
        }

        private static void Read(WidgetController controller, params string[] names)
        {
            var items = new DpiList<ReadSpecifier>();
            Array.ForEach(names, n => items.Add(new ReadSpecifier(n)));
            var done = new ManualResetEvent(false);
            // The callback only sets done; the ten-second wait makes a missing callback fail the
            // test instead of hanging it.
            controller.ReadAsync(new OperationContext { OperationMode = OperationMode.Online }, items, r => done.Set());
            Assert.True(done.WaitOne(10000));
        }

        private static List<WriteResult> WriteHotItems(WidgetController controller)
        {
            var results = new List<WriteResult>();
            var done = new ManualResetEvent(false);
            // Results are collected inside the callback before done is set, so the list is
            // complete when it is returned.
            controller.WriteHotItemsAsync(Priorities.High, r => { results.AddRange(r); done.Set(); });
            Assert.True(done.WaitOne(10000));
            return results;
        }

        [Fact]
        public void DataItem_AfterARead_HoldsTheDeviceValueAndItsText()
        {
            WidgetController controller = Open();
            IDataItem urv = controller.GetOrCreateBindableDataItem("URV");
            Read(controller, "URV");
            // After a read, Value is the device's float 100, Text is its formatted "100", and the
            // item is not hot because nothing edited it.
            Assert.Equal(((object)100f, "100", false), (urv.Value, urv.Text, urv.IsHot));
        }

        [Fact]
        public void WriteHotItems_WritesTheEdits_WhichAreThenNoLongerHot()
        {
            WidgetController controller = Open();
            // Two edits give two hot items; a successful write brings both to the device and
            // clears IsDirty.
            controller.SetUserValue("URV", 250.5f);
            controller.SetUserValue(LongTag, "FT-202");
            Assert.Equal(2, controller.GetHotItems().Count);

            Assert.All(WriteHotItems(controller), r => Assert.Equal(StatusCode.Good, r.StatusCode));
            Assert.Equal(new object[] { 250.5f, "FT-202", false }, new[] { _Device["URV"], _Device[LongTag], controller.IsDirty });
        }

        [Fact]
        public void AnEditTheDeviceRejects_StaysHot()
        {
            WidgetController controller = Open();
            // The device rejects 200 for LRV, so the result is Bad, the device keeps 0, and the
            // item stays hot.
            controller.SetUserValue("LRV", 200f);
            Assert.True(WriteHotItems(controller)[0].IsStatusBad());
            Assert.Equal(new object[] { 0f, true }, new[] { _Device["LRV"], controller.GetItem("LRV").IsHot });
        }

        [Fact]
        public void AReadWhileEdited_KeepsTheEdit_UntilTheChangesAreCancelled()
        {
            WidgetController controller = Open();
            controller.SetUserValue("URV", 250.5f);
            // A read during an edit updates DeviceValue to 100 but Value keeps the edit of 250.5;
            // CancelChanges returns Value to 100 and clears IsDirty.
            Read(controller, "URV");
            IDataItem urv = controller.GetItem("URV");
            Assert.Equal(new object[] { 250.5f, 100f, true }, new[] { urv.Value, urv.DeviceValue, controller.IsDirty });

            controller.CancelChanges();
            Assert.Equal(new object[] { 100f, false }, new[] { urv.Value, controller.IsDirty });
        }

        [Theory]
        [InlineData("12.5", 12.5f, false)]
        [InlineData("abc", null, true)]
        public void TypedText_BecomesAnEditOfTheVariablesType_OrIsInvalid(string text, object value, bool invalid)
        {
            IDataItem urv = Open().GetOrCreateBindableDataItem("URV");
            urv.SetFormatedValue(text);
            // Trace: "12.5" parses into a float edit and the item turns hot, while "abc" leaves
            // Value null, sets IsInvalidData and does not make the item hot.
            Assert.Equal(new[] { value, invalid, !invalid }, new[] { urv.Value, urv.IsInvalidData, urv.IsHot });
        }

        /// <summary>Test helper: a synchronization context that counts what is posted to it and runs it on the pool.</summary>
        private class CountingContext : SynchronizationContext
        {
            /// <summary>
            /// Incremented with Interlocked because Post may be called from pool threads.
            /// </summary>
            public int Posted;

            public override void Post(SendOrPostCallback d, object state)
            {
                Interlocked.Increment(ref Posted);
                // The base Post queues the callback to the thread pool, so it still runs.
                base.Post(d, state);
            }
        }

        [Fact]
        public void ReadAndWrite_CallBackThroughTheCallersSynchronizationContext()
        {
            WidgetController controller = Open();
            var context = new CountingContext();
            SynchronizationContext previous = SynchronizationContext.Current;
            // Installed on the test thread before the calls and restored in the finally block, so
            // a failure does not leave it in place on the runner's thread.
            SynchronizationContext.SetSynchronizationContext(context);
            try
            {
                Read(controller, "URV");
                controller.SetUserValue("URV", 250.5f);
                WriteHotItems(controller);
            }
            finally
            {
                SynchronizationContext.SetSynchronizationContext(previous);
            }
            // Two posts, matching the single callbacks of one read and one write.
            Assert.Equal(2, context.Posted);
        }

        [Fact]
        public void ASubscriptionTheControllerCreates_DeliversValuesToItsItems()
        {
            WidgetController controller = Open();
            IDataItem pv = controller.GetOrCreateBindableDataItem("PV");
            var delivered = new ManualResetEvent(false);
            // Subscribes to PV at a 0.1-second interval; the handler only signals that at least
            // one delivery arrived.
            controller.CreateSubscription("pv", 0.1f, new List<string> { "PV" }, Priorities.Medium).DeviceSubscriptionEvent += (s, e) => delivered.Set();

            controller.Activate();
            Assert.True(delivered.WaitOne(5000));
            // Deactivating before the assert stops further updates, and the item then holds the
            // device's PV.
            controller.Deactivate();
            Assert.Equal(_Device["PV"], pv.Value);
        }
    }
}
