using ralnoDex.DataTypes;
using ralnoDex.DataTypes.DataValues;
using Xunit;

namespace ralnoDex.Tests
{
    public class DataTypesTests
    {
        // Configuration text (offline defaults) becomes the value class of the item's type.
        [Theory]
        [InlineData(DataType.Int, "42", 42)]
        [InlineData(DataType.UInt, "4000000000", 4000000000u)]
        [InlineData(DataType.Float, "12.5", 12.5f)]
        [InlineData(DataType.Boolean, "True", true)]
        [InlineData(DataType.String, "TT-101", "TT-101")]
        public void GetDataValue_ConvertsToTheTypedValue(DataType type, object input, object expected)
        {
            DataValue value = DataValue.GetDataValue(type, input);

            Assert.Equal(type, value.DataType);
            Assert.Equal(expected, value.Value);
        }

        // A value that does not fit its type gives no DataValue, which the writers report as Bad.
        [Theory]
        [InlineData(DataType.Int, "12.5")]
        [InlineData(DataType.Int, null)]
        public void GetDataValue_GivesNullForValuesThatDoNotFit(DataType type, object input)
        {
            Assert.Null(DataValue.GetDataValue(type, input));
        }

        // Only the Bad severity counts as a failed read: Uncertain values are kept.
        [Theory]
        [InlineData(StatusCode.Good, false)]
        [InlineData(StatusCode.UncertainLastUsableValue, false)]
        [InlineData(StatusCode.BadTimeout, true)]
        public void ReadResult_IsStatusBadFollowsTheSeverityBits(StatusCode status, bool bad)
        {
            Assert.Equal(bad, new ReadResult { StatusCode = status }.IsStatusBad());
        }
    }
}
