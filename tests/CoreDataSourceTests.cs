/*
 * Tests the shared data source base class through a table-backed subclass. It checks default
 * results for requested items, a cache that is consulted before the device and filled after reads
 * and writes, and cancelling a queued request. Each test builds a fresh source whose configuration
 * declares PV cacheable and whose table answers PV with 5. Requests go through BeginRead/EndRead
 * or BeginWrite/EndWrite, and the subclass overrides complete the async result that the End call
 * waits on.
 */
using System.Collections.Generic;
using System.IO;
using System.Threading;
using ralnoDex.Core;
using ralnoDex.Core.Common;
using ralnoDex.Core.DataAccess;
using ralnoDex.Core.Log;
using ralnoDex.Core.Util;
using ralnoDex.DataTypes;
using ralnoDex.DataTypes.DataValues;
using Xunit;

namespace ralnoDex.Tests
{
    public class CoreDataSourceTests
    {
        /// <summary>
        /// Test helper: a data source over a table, written the way the HART source uses its base
        /// (default results, cache check, cache update, completing the operation).
        /// </summary>
        private class TableDataSource : DataSource
        {
            /// <summary>
            /// Values the fake device answers with; a name missing here keeps its default Bad
            /// result.
            /// </summary>
            public readonly Dictionary<string, DataValue> Table = new Dictionary<string, DataValue>();
            /// <summary>
            /// Gate starts open. The cancel test resets it so that Read blocks inside the source,
            /// and Entered is set on entry so the test knows the first request is running before it
            /// queues another.
            /// </summary>
            public readonly ManualResetEvent Gate = new ManualResetEvent(true);
            public readonly ManualResetEvent Entered = new ManualResetEvent(false);
            /// <summary>
            /// Counts every item the cache did not answer, whether or not Table knows it.
            /// </summary>
            public int DeviceReads;

            /// <summary>
            /// Replaces the base configuration with one that declares only PV, marked cacheable.
            /// </summary>
            public TableDataSource(ILogger log) : base(new DPIContainer(log), log)
            {
                _FDAConfiguration = CoreConfigurationTests.Load("<variableSection><Variable name='PV' isCacheable='true'/></variableSection>");
            }

            /// <summary>
            /// The order of steps matters. Default results come first so every requested name has a
            /// result. ValidateCache then fills cached entries and returns only the items left for
            /// the device. The cache update follows, and Complete comes last because it releases
            /// EndRead.
            /// </summary>
            protected override void Read(DPIReadRequest request)
            {
                Entered.Set();
                Gate.WaitOne();
                var items = request.ReadSpecifiers;
                var results = GetDefaultReadResults(ref items);
                foreach (ReadSpecifier item in ValidateCache(request.ReadSpecifiers, ref results))
                {
                    DeviceReads++;
                    if (Table.ContainsKey(item.Name))
                    {
                        // Find returns the default result created for this name; the Good status
                        // seen by the tests shows that setting its fields changes the entry inside
                        // results.
                        ReadResult result = results.Find(r => r.Name == item.Name);
                        result.Value = Table[item.Name];
                        result.StatusCode = StatusCode.Good;
                    }
                }
                // Caches this read's outcome, so the next read of PV skips the device; the test
                // shows that Unknown, still Bad, is not served from the cache.
                UpdateCacheValues(results);
                (request.AsyncResult as DpiAsyncOperation<DpiList<ReadResult>>).Complete(results);
            }

            protected override void Write(DPIWriteRequest request)
            {
                var items = request.WriteSpecifiers;
                var results = GetDefaultWriteResults(ref items);
                foreach (WriteSpecifier item in items)
                {
                    Table[item.Name] = item.Value;
                    results.Find(r => r.Name == item.Name).StatusCode = StatusCode.Good;
                }
                // Caching the written specifiers lets a following read be answered without the
                // device.
                UpdateCacheValues(items);
                (request.AsyncResult as DpiAsyncOperation<DpiList<WriteResult>>).Complete(results);
            }
        }

        private static TableDataSource NewSource()
        {
            var source = new TableDataSource(new Logger("CoreDataSourceTests", Path.GetTempPath()));
            source.Table["PV"] = new IntValue(5);
            return source;
        }

        private static DpiList<ReadResult> Read(DataSource source, params string[] names)
        {
            var items = new DpiList<ReadSpecifier>();
            foreach (string name in names)
                items.Add(new ReadSpecifier(name));
            // No callback or state is passed; EndRead blocks until the subclass completes the
            // operation.
            return source.EndRead(source.BeginRead(new OperationContext(), items, null, null));
        }

        [Fact]
        public void Read_ComesFromSubclassThenFromCacheUntilCleared()
        {
            TableDataSource source = NewSource();

            // Trace: both items miss the cache, so DeviceReads becomes 2, and only PV, which Table
            // holds, turns Good.
            DpiList<ReadResult> first = Read(source, "PV", "Unknown");
            Assert.Equal(StatusCode.Good, first[0].StatusCode);
            Assert.Equal(5, first[0].Value.Value);
            // An item the device does not answer keeps its named Bad default and is not cached.
            Assert.Equal("Unknown", first[1].Name);
            Assert.True(first[1].IsStatusBad());
            Assert.Equal(2, source.DeviceReads);

            // Changing the table is not seen: the cached 5 comes back and DeviceReads stays at 2.
            source.Table["PV"] = new IntValue(6);
            DpiList<ReadResult> cached = Read(source, "PV");
            Assert.Equal(5, cached[0].Value.Value);
            Assert.Equal(2, source.DeviceReads);

            // After ClearCache the read reaches the table again, giving 6 and a count of 3.
            source.ClearCache();
            Assert.Equal(6, Read(source, "PV")[0].Value.Value);
            Assert.Equal(3, source.DeviceReads);
        }

        [Fact]
        public void Write_UpdatesCacheSoTheNextReadSkipsTheDevice()
        {
            TableDataSource source = NewSource();
            var items = new DpiList<WriteSpecifier> { new WriteSpecifier("PV", new IntValue(7)) };

            DpiList<WriteResult> written = source.EndWrite(source.BeginWrite(new OperationContext(), items, null, null));

            Assert.False(written[0].IsStatusBad());
            Assert.Equal(7, Read(source, "PV")[0].Value.Value);
            // Zero device reads, because the write already filled the cache.
            Assert.Equal(0, source.DeviceReads);
        }

        [Fact]
        public void Cancel_OfAQueuedRead_EndsItWithCancelledException()
        {
            TableDataSource source = NewSource();
            // With the gate closed, the first Read blocks until Gate.Set below.
            source.Gate.Reset();
            var items = new DpiList<ReadSpecifier> { new ReadSpecifier("PV") };

            // The first request holds the source, so the second waits in the queue.
            var running = source.BeginRead(new OperationContext(), items, null, null);
            source.Entered.WaitOne();
            var queued = source.BeginRead(new OperationContext(), items, null, null);
            // Cancelling before the gate opens means the queued request never runs, so EndRead on
            // it throws, while the running request still returns 5.
            source.Cancel(queued);
            source.Gate.Set();

            Assert.Equal(5, source.EndRead(running)[0].Value.Value);
            Assert.Throws<DpiAsyncOperationCancelledException>(() => source.EndRead(queued));
        }
    }
}
