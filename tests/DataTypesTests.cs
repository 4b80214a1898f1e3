using ralnoDex.DataTypes;
using ralnoDex.DataTypes.DataValues;
using Xunit;

namespace ralnoDex.Tests
{
    public class DataTypesTests
    {
        // Configuration text (offline defaults) and decoded device values (HART replies, scaled
        // to double) become the value class of the item's type.
        [Theory]
        [InlineData(DataType.Int, "42", 42)]
        [InlineData(DataType.UInt, "4000000000", 4000000000u)]
        [InlineData(DataType.Float, "12.5", 12.5f)]
        [InlineData(DataType.Boolean, "True", true)]
        [InlineData(DataType.String, "TT-101", "TT-101")]
        [InlineData(DataType.Float, 25.0, 25f)]
        [InlineData(DataType.UInt, (ushort)7, 7u)]
        public void GetDataValue_ConvertsToTheTypedValue(DataType type, object input, object expected)
        {
            DataValue value = DataValue.GetDataValue(type, input);

            Assert.Equal(type, value.DataType);
            Assert.Equal(expected, value.Value);
        }

        // A value that does not fit its type gives no DataValue, which the writers report as Bad.
        [Theory]
        [InlineData(DataType.Int, "12.5")]
        [InlineData(DataType.Byte, "300")]
        [InlineData(DataType.UInt, "-1")]
        [InlineData(DataType.Boolean, "yes")]
        [InlineData(DataType.DateTime, "not a date")]
        [InlineData(DataType.Int, null)]
        public void GetDataValue_GivesNullForValuesThatDoNotFit(DataType type, object input)
        {
            Assert.Null(DataValue.GetDataValue(type, input));
        }

        [Fact]
        public void DeviceTypes_ReadsTheRegistryAndFindsTheDeviceType()
        {
            string xml = "<DeviceTypes><DeviceType name='HART'>"
                + "<PackageInfo fdaConfiguration='FDA.xml' protocolConfiguration='Protocol.xml'/>"
                + "<DataSources><DataSource name='online' type='ralnoDex.HART.HartDataSource, ralnoDex.HART'/></DataSources>"
                + "<SupportedLanguages><Language code='1033' culture='en-US'/></SupportedLanguages>"
                + "</DeviceType></DeviceTypes>";

            DeviceType device = DeviceTypes.Serialize(xml).GetDeviceType("HART");

            Assert.Equal("Protocol.xml", device.PacakgeInfo.ProtocolConfiguration);
            Assert.Equal("ralnoDex.HART.HartDataSource, ralnoDex.HART", device.DataSources.DataSource[0].Type);
            Assert.Equal("en-US", device.SupportedLanguages.Lanuguages.Find(L => L.Code == "1033").Culture);
            Assert.Null(DeviceTypes.Serialize(xml).GetDeviceType("Other"));
            Assert.Null(DeviceTypes.Serialize("<Registry/>"));
        }

        // Only the Bad severity counts as a failed read: Uncertain values are kept.
        [Theory]
        [InlineData(StatusCode.Good, false)]
        [InlineData(StatusCode.UncertainLastUsableValue, false)]
        [InlineData(StatusCode.BadTimeout, true)]
        [InlineData(StatusCode.CommandFailure, true)]
        public void ReadResult_IsStatusBadFollowsTheSeverityBits(StatusCode status, bool bad)
        {
            Assert.Equal(bad, new ReadResult { StatusCode = status }.IsStatusBad());
        }
    }
}
