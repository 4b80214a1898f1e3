/*
 * Tests the HART data source over a fake channel: loading the command configuration, finding each
 * item's command, reading and writing through HART commands, and packing single parameters.
 * Package puts a small FDA variable file and a HART command file into a StringPackage and loads
 * the FDA part. Source puts that configuration and its type loader into a DPIContainer, builds a
 * HartDataSource on a FakeChannel and initialises it from the command file. FakeChannel answers
 * each transaction at once from its Device function and records what was sent, so each test can
 * set the device's replies and then check both the requests and the results.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using ralnoDex.Core;
using ralnoDex.Core.Common;
using ralnoDex.Core.Communication;
using ralnoDex.Core.Log;
using ralnoDex.Core.Util;
using ralnoDex.DataTypes;
using ralnoDex.DataTypes.Communication;
using ralnoDex.DataTypes.Communication.HART;
using ralnoDex.DataTypes.DataValues;
using ralnoDex.HART;
using Xunit;

namespace ralnoDex.Tests
{
    public class HartTests
    {
        /// <summary>Test helper: a device answering each HART request with the reply bytes (code, status, data) given.</summary>
        private class FakeChannel : IOnlineCommunicationChannel
        {
            /// <summary>
            /// Each request is recorded as command number, colon, then hyphenated hex of its data;
            /// a request with no data gives just "3:".
            /// </summary>
            public readonly List<string> Sent = new List<string>();
            /// <summary>
            /// Returns the reply as response code, device status, then data bytes; it must give at
            /// least two bytes, since both are indexed.
            /// </summary>
            public Func<HartTransactionRequest, byte[]> Device;
            /// <summary>
            /// Holds the last response only: BeginTransaction fills it and EndTransaction hands it
            /// back, so one transaction at a time.
            /// </summary>
            private TransactionResponse _Response;

            public IAsyncResult BeginTransaction(TransactionRequest transactionRequest, AsyncCallback asyncCallback, object asyncState = null)
            {
                var request = (HartTransactionRequest)transactionRequest;
                // Recorded before the device answers, so a refused command still shows up in Sent.
                Sent.Add(request.CommandNumber + ":" + BitConverter.ToString(request.CommunicationData));
                byte[] reply = Device(request);
                // A two-byte reply such as 07 00 leaves CommunicationData null rather than empty:
                // code 7, status 0, no data.
                _Response = new HartTransactionResponse
                {
                    Id = request.Id,
                    CommandNumber = request.CommandNumber,
                    Status = new HartStatus { CommandStatus = reply[0], DeviceStatus = reply[1] },
                    CommunicationData = reply.Length > 2 ? reply.Skip(2).ToArray() : null
                };
                // The answer is ready before returning, so no IAsyncResult is given and the
                // callback is never called.
                return null;
            }

            public TransactionResponse EndTransaction(IAsyncResult asyncResult) => _Response;
            public void CancelTransaction(IAsyncResult asyncResult) { }
            /// <summary>
            /// Connecting and disconnecting are not modelled; both pairs return null.
            /// </summary>
            public IAsyncResult BeginEnableCommunication(ConnectRequest connectRequest, AsyncCallback asyncCallback, object asyncState) => null;
            public ConnectResponse EndEnableCommunication(IAsyncResult asyncResult) => null;
            public IAsyncResult BeginDisableCommunication(DisconnectRequest disconnectRequest, AsyncCallback asyncCallback, object asyncState) => null;
            public DisconnectResponse EndDisableCommunication(IAsyncResult asyncResult) => null;
            public void Dispose() { }
        }

        /// <summary>
        /// Range is a UInt16 with scaling factor 10 and Division, so the device's 2500 (09C4) reads
        /// as 250 and writing 250 sends 09-C4.
        /// </summary>
        private const string Fda = @"<configuration>
  <configSections>
    <section name='typeSection' type='ralnoDex.Core.Configuration.ConfigurationElementTypeSection, ralnoDex.Core'/>
    <section name='variableSection' type='ralnoDex.Core.Configuration.ConfigurationElementSection, ralnoDex.Core'/>
  </configSections>
  <typeSection>
    <add name='Variable' typeof='type' type='ralnoDex.Core.Common.VariableDefinition, ralnoDex.Core'/>
  </typeSection>
  <variableSection>
    <Variable name='PV' dataType='Float' length='4'/>
    <Variable name='Unit' dataType='Byte' length='1'/>
    <Variable name='Range' dataType='UInt16' length='2' scalingFactor='10' operation='Division'/>
  </variableSection>
</configuration>";

        // ReadRange comes first, so its prioritised Unit is met before ReadPV's plain one.
        private const string Hart = @"<configuration>
  <configSections>
    <section name='typeSection' type='ralnoDex.Core.Configuration.ConfigurationElementTypeSection, ralnoDex.Core'/>
    <section name='commandSection' type='ralnoDex.Core.Configuration.ConfigurationElementSection, ralnoDex.Core'/>
  </configSections>
  <typeSection>
    <add name='Command' typeof='type' type='ralnoDex.HART.HartCommandDefinition, ralnoDex.HART'/>
    <add name='Param' typeof='type' type='ralnoDex.HART.HartParamDefinition, ralnoDex.HART'/>
    <add name='Error' typeof='type' type='ralnoDex.Core.Common.ErrorDefinition, ralnoDex.Core'/>
    <add name='HartCommand' typeof='type' type='ralnoDex.HART.HartCommand, ralnoDex.HART'/>
  </typeSection>
  <commandSection>
    <Command name='ReadRange' number='15' operation='Read' type='HartCommand'>
      <T><Reply><Param name='Range' position='0'/><Param name='Unit' position='2' priority='1'/></Reply></T>
    </Command>
    <Command name='ReadPV' number='3' operation='Read' type='HartCommand'>
      <T><Reply><Param name='PV' position='0'/><Param name='Unit' position='4'/></Reply></T>
      <Status><Error name='E7' code='7' messageID='InMultidropMode'/></Status>
    </Command>
    <Command name='WriteRange' number='79' operation='ReadWrite' type='HartCommand'>
      <T><Request><Param name='Range' position='0'/></Request><Reply><Param name='Range' position='0'/></Reply></T>
      <Status><Error name='E7' code='7' messageID='WriteProtected'/></Status>
    </Command>
  </commandSection>
</configuration>";

        /// <summary>
        /// Two hex digits per byte, most significant first; "0700" gives 07 and 00.
        /// </summary>
        private static byte[] Hex(string hex)
        {
            var bytes = new byte[hex.Length / 2];
            for (int i = 0; i < bytes.Length; i++)
                bytes[i] = Convert.ToByte(hex.Substring(2 * i, 2), 16);
            return bytes;
        }

        /// <summary>
        /// The hart argument lets a test swap in an edited command file; the FDA file is the same
        /// every time.
        /// </summary>
        private static (TypeLoader, FDADeviceConfiguration, ILogger) Package(string hart = Hart)
        {
            var package = new StringPackage();
            package.Files["fda.xml"] = Fda;
            package.Files["hart.xml"] = hart;
            ILogger log = new Logger("HartTests", Path.GetTempPath());
            var typeLoader = new TypeLoader(package, log);
            var fda = new FDADeviceConfiguration(typeLoader, log);
            // Asserted here, so a broken FDA file fails in setup rather than inside a test.
            Assert.True(fda.Load("fda.xml"));
            return (typeLoader, fda, log);
        }

        private static HartDataSource Source(FakeChannel channel, string hart = Hart)
        {
            var (typeLoader, fda, log) = Package(hart);
            var container = new DPIContainer(log);
            // The FDA configuration and type loader are registered before HartDataSource is built
            // on the container.
            container.RegisterInstance<FDADeviceConfiguration>(fda);
            container.RegisterInstance<ITypeLoader>(typeLoader);
            var source = new HartDataSource(channel, container, log);
            Assert.True(source.Initialize("hart.xml"));
            return source;
        }

        [Fact]
        public void Configuration_LoadsCommandsAndFindsEachItemsCommand()
        {
            var (typeLoader, fda, log) = Package();
            // Lookups run after Load and Initialize, the same order used both times in this test.
            var configuration = new HartCommandConfiguration(null, fda, typeLoader, log);
            Assert.True(configuration.Load("hart.xml"));
            configuration.Initialize();

            Assert.Equal("ReadRange", configuration.GetCommandNameByItem("Unit", Operations.Read));
            // The priority found for Unit does not decide the next lookup.
            Assert.Equal("ReadPV", configuration.GetCommandNameByItem("PV", Operations.Read));
            // WriteRange's operation is ReadWrite, and it is found for a Write lookup.
            Assert.Equal("WriteRange", configuration.GetCommandNameByItem("Range", Operations.Write));
            Assert.Equal((ushort)79, ((HartCommand)configuration.GetCommand("WriteRange")).CommandNumber);

            // Priorities compare as numbers, so 9 comes before 10.
            (typeLoader, fda, log) = Package(Hart.Replace("priority='1'", "priority='10'").Replace("position='4'/>", "position='4' priority='9'/>"));
            configuration = new HartCommandConfiguration(null, fda, typeLoader, log);
            Assert.True(configuration.Load("hart.xml"));
            configuration.Initialize();
            Assert.Equal("ReadPV", configuration.GetCommandNameByItem("Unit", Operations.Read));
        }

        [Fact]
        public void Read_PacksRequestsAndDecodesRepliesIntoScaledValues()
        {
            // Command 3 gets 00 40 42C80000 20: code 0, status 40, float 100.0, unit 20. Other
            // commands get 00 00 09C4 20: 2500 divided by 10 is 250.
            var channel = new FakeChannel { Device = r => r.CommandNumber == 3 ? Hex("004042C8000020") : Hex("000009C420") };
            HartDataSource source = Source(channel);

            DpiList<ReadResult> results = source.Read(new DpiList<ReadSpecifier> { new ReadSpecifier("PV"), new ReadSpecifier("Range") });

            // Neither read sends data; ReadPV goes out before ReadRange, one command per item, in
            // the order asked.
            Assert.Equal(new[] { "3:", "15:" }, channel.Sent.ToArray());
            // The device status byte 40 does not make the read Bad; only the response code is
            // checked here.
            Assert.Equal((StatusCode.Good, 100f), (results[0].StatusCode, Convert.ToSingle(results[0].Value.Value)));
            Assert.Equal((StatusCode.Good, 250f), (results[1].StatusCode, Convert.ToSingle(results[1].Value.Value)));

            // Without clearing, PV could come from the cache and the failing reply below would
            // never be asked for.
            source.ClearCache();
            // Code 7 matches ReadPV's Error E7, whose messageID becomes the diagnostic text.
            channel.Device = r => Hex("0700");
            ReadResult failed = source.Read(new DpiList<ReadSpecifier> { new ReadSpecifier("PV") })[0];
            Assert.Equal(StatusCode.Bad, failed.StatusCode);
            Assert.Equal("InMultidropMode", failed.DiagnosticInfo.ErrorText.Text);
        }

        [Fact]
        public void Write_PacksDeviceValueAndReportsResponseCode()
        {
            // Echoes the request data after two zero bytes, code 0 and status 0, like an accepted
            // write.
            var channel = new FakeChannel { Device = r => new byte[2].Concat(r.CommunicationData).ToArray() };
            HartDataSource source = Source(channel);

            WriteResult written = source.Write(new DpiList<WriteSpecifier> { new WriteSpecifier("Range", new DoubleValue(250)) })[0];
            // The write reverses the read scaling: 250 times 10 is 2500, packed as 09-C4.
            Assert.Equal("79:09-C4", channel.Sent[0]);
            Assert.Equal(StatusCode.Good, written.StatusCode);

            channel.Device = r => Hex("0700");
            WriteResult refused = source.Write(new DpiList<WriteSpecifier> { new WriteSpecifier("Range", new DoubleValue(250)) })[0];
            Assert.Equal(StatusCode.Bad, refused.StatusCode);
            Assert.Equal("WriteProtected", refused.DiagnosticInfo.ErrorText.Text);

            // Of a write that spans two commands, only the accepted command's value is cached.
            channel.Device = r => r.CommandNumber == 44 ? Hex("0700") : new byte[2].Concat(r.CommunicationData).ToArray();
            // Adds WriteUnit, command 44, which the device refuses with code 7 while it still
            // accepts command 79.
            source = Source(channel, Hart.Replace("</commandSection>", WriteUnit + "</commandSection>"));
            source.Write(new DpiList<WriteSpecifier> { new WriteSpecifier("Range", new DoubleValue(250)), new WriteSpecifier("Unit", new ByteValue(7)) });
            Assert.NotNull(source.GetCacheParameter("Range"));
            Assert.Null(source.GetCacheParameter("Unit"));
        }

        private const string WriteUnit = @"<Command name='WriteUnit' number='44' operation='ReadWrite' type='HartCommand'>
      <T><Request><Param name='Unit' position='0'/></Request><Reply><Param name='Unit' position='0'/></Reply></T>
      <Status><Error name='E7' code='7' messageID='WriteProtected'/></Status>
    </Command>";

        /// <summary>
        /// Multi-byte values are big-endian and signed ones use two's complement, so Int24 -2 is
        /// FFFFFE. Float 1.5 is IEEE 3FC00000, and a String is padded with zero bytes to its
        /// length. A Date is day, month, then years since 1900: 15, 3, 124. A Time counts 1/32 ms:
        /// one hour is 3600 times 32000, which is 115200000 or 06DDD000. 19:00 is 2188800000, above
        /// the Int32 range, so all 32 bits are read as unsigned.
        /// </summary>
        [Theory]
        [InlineData("Bool", 1, "True", "01")]
        [InlineData("Byte", 1, "200", "C8")]
        [InlineData("Int8", 1, "-2", "FE")]
        [InlineData("UInt16", 2, "4660", "1234")]
        [InlineData("Int16", 2, "-2", "FFFE")]
        [InlineData("UInt24", 3, "1193046", "123456")]
        [InlineData("Int24", 3, "-2", "FFFFFE")]
        [InlineData("UInt32", 4, "305419896", "12345678")]
        [InlineData("Int32", 4, "-2", "FFFFFFFE")]
        [InlineData("Float", 4, "1.5", "3FC00000")]
        [InlineData("Double", 8, "1.5", "3FF8000000000000")]
        [InlineData("String", 4, "AB", "41420000")]
        [InlineData("Packed", 6, "AB", "042820820820")]
        [InlineData("Date", 3, "2024-03-15", "0F037C")]
        [InlineData("Time", 4, "01:00:00", "06DDD000")]
        [InlineData("Time", 4, "19:00:00", "82767000")]
        [InlineData("HexDecimal", 2, "1234", "1234")]
        public void HartParameter_PacksKnownBytesAndUnpacksThemBack(string dataType, int length, string value, string hex)
        {
            var parameter = new HartParameter("P", dataType, length, new Logger("HartTests", Path.GetTempPath())) { Value = value };
            Assert.Equal(hex, BitConverter.ToString(parameter.Pack()).Replace("-", ""));

            // Cleared first, so the check below can only pass on what Unpack produced.
            parameter.Value = null;
            parameter.Unpack(Hex(hex));
            // DateTime values are formatted to match the inline text; every other value is
            // formatted with the current culture.
            string shown = parameter.Value is DateTime time
                ? time.ToString(dataType == "Time" ? "HH:mm:ss" : "yyyy-MM-dd", CultureInfo.InvariantCulture)
                : Convert.ToString(parameter.Value, CultureInfo.CurrentCulture);
            Assert.Equal(value, shown);
        }

        [Fact]
        public void Parameters_WithNoBitmaskPackTheWholeByteIntoTheProcessItem_AndABitReadsFromTheFirstByte()
        {
            var log = new Logger("HartTests", Path.GetTempPath());
            Parameter core = new Parameter("P", "Byte", 1, log) { Value = "200", ProcessItemName = "Status", ProcessItemValue = 5 };
            Parameter hart = new HartParameter("P", "Byte", 1, log) { Value = "200", ProcessItemName = "Status", ProcessItemValue = 5 };
            core.Pack();
            hart.Pack();
            // Both classes overwrite the earlier 5 with 200 rather than combining it with the
            // byte.
            Assert.Equal((200, 200), (Convert.ToInt32(core.ProcessItemValue), Convert.ToInt32(hart.ProcessItemValue)));

            // As a 24-bit big-endian number, 020000 is 2 to the 17th, so bit 17 is set, and that
            // bit sits in the first byte.
            var bit = new HartParameter("B", "Bit", 3, log) { BitPosition = 17 };
            bit.Unpack(Hex("020000"));
            Assert.Equal(true, bit.Value);
        }
    }
}
