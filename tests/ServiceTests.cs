/*
 * Checks conversions between the FDI types and the program's own values, specifiers and results.
 * Each FDI value kind must survive a round trip with the same text. Read and write specifiers must
 * carry the node path and the online flag, and FDI results must take their names from the requests
 * by position. Show renders the text, enum and unit types of both sides the same way, so one
 * expected string can check either side.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Fdi;
using ralnoDex.Core.Common;
using ralnoDex.DataTypes;
using ralnoDex.DataTypes.DataValues;
using ralnoDex.Service;
using Xunit;
using F = Fdi.DataTypes;
using FA = Fdi.DeviceAccess;

namespace ralnoDex.Tests
{
    public class ServiceTests
    {
        /// <summary>
        /// Nested labels go through Show again, so "2:mA|en" is the index, then the label text and
        /// its locale. Other values use the invariant culture, so 1.5 prints as "1.5" whatever the
        /// machine's culture.
        /// </summary>
        private static string Show(object value)
        {
            switch (value)
            {
                case LocalizedText t: return t.Text + "|" + t.Locale;
                case F.LocalizedText t: return t.Text + "|" + t.Locale;
                case EnumEntry e: return e.Index + ":" + Show(e.Label);
                case F.EnumEntry e: return e.Index + ":" + Show(e.Label);
                case EUInfo u: return u.UnitId + ":" + Show(u.DisplayName);
                case F.EUInfo u: return u.UnitId + ":" + Show(u.DisplayName);
                default: return Convert.ToString(value, CultureInfo.InvariantCulture);
            }
        }

        /// <summary>
        /// Each row pairs an FDI value with its expected Show text, covering four scalar kinds and
        /// three composite kinds.
        /// </summary>
        public static IEnumerable<object[]> FdiValues => new[]
        {
            new object[] { new F.FloatValue(1.5f), "1.5" },
            new object[] { new F.IntValue(-3), "-3" },
            new object[] { new F.StringValue("PT-101"), "PT-101" },
            new object[] { new F.BooleanValue(true), "True" },
            new object[] { new F.LocalizedTextValue(new F.LocalizedText("Hello", "en-US")), "Hello|en-US" },
            new object[] { new F.EnumValue(new F.EnumEntry(2, new F.LocalizedText("mA", "en"))), "2:mA|en" },
            new object[] { new F.EUInfoValue(new F.EUInfo(39, new F.LocalizedText("mA", "en"))), "39:mA|en" },
        };

        [Theory]
        [MemberData(nameof(FdiValues))]
        public void Value_TurnsIntoRalnoDexValueAndBack(F.DataValue fdi, string shown)
        {
            DataValue value = fdi.ToDpiDataValue();
            Assert.Equal(shown, Show(value.Value));

            F.DataValue back = value.ToFdiDataValue();
            // After the round trip both the DataType and the shown text must match the original.
            Assert.Equal((fdi.DataType, shown), (back.DataType, Show(back.Value)));
        }

        [Fact]
        public void Read_SendsNodesAndNamesResultsByPosition()
        {
            var items = new DpiList<ReadSpecifier> { new ReadSpecifier("/ParameterSet/PV"), new ReadSpecifier("Range") };
            // Online mode makes UseOnline true, and the value attribute is requested.
            FdiList<FA.ReadSpecifier> sent = items.ToFdiReadSpecifier(new OperationContext { OperationMode = OperationMode.Online });
            Assert.Equal(("/ParameterSet/PV", true, FA.AttributeType.Value), (sent[0].Node.NodePath, sent[0].Node.UseOnline, sent[0].AttributeType));

            DateTime now = DateTime.Now;
            var range = new F.RangeValue<int>(new F.Range<int>(new F.IntValue(0), new F.IntValue(100)));
            // FDI results carry no names. The first is Bad with inner error info and the second
            // holds a range.
            var results = new FdiList<FA.ReadResult>
            {
                new FA.ReadResult(null, FA.StatusCode.BadNodeIdInvalid, now, now, new FA.InnerErrorInfo("E42", new F.LocalizedText("no such node", "en"))),
                new FA.ReadResult(range, FA.StatusCode.Good, now, now, null),
            };
            // Names come from the items at the same index, so result 0 becomes "/ParameterSet/PV"
            // and result 1 becomes "Range". The inner error's id and text become DiagnosticInfo.
            DpiList<ReadResult> read = results.ToDpiReadResult(items);

            Assert.Equal(("/ParameterSet/PV", StatusCode.BadNodeIdInvalid, "E42", "no such node"),
                (read[0].Name, read[0].StatusCode, read[0].DiagnosticInfo.SymbolicId, read[0].DiagnosticInfo.ErrorText.Text));
            // The range arrives as a Range<int> whose bounds are themselves values.
            var readRange = (Range<int>)read[1].Value.Value;
            Assert.Equal(("Range", StatusCode.Good, "0", "100"), (read[1].Name, read[1].StatusCode, Show(readRange.MinValue.Value), Show(readRange.MaxValue.Value)));
        }

        [Fact]
        public void Write_SendsValuesAndNamesResults()
        {
            var items = new DpiList<WriteSpecifier> { new WriteSpecifier("Unit", new EnumValue(new EnumEntry(39, new LocalizedText("mA", "en")))) };
            // Offline mode makes UseOnline false.
            FdiList<FA.WriteSpecifier> sent = items.ToFdiWriteSpecifier(new OperationContext { OperationMode = OperationMode.Offline });
            Assert.Equal(("Unit", false, "39:mA|en"), (sent[0].Node.NodePath, sent[0].Node.UseOnline, Show(sent[0].Value.Value)));

            // The single result takes the name "Unit" from the only specifier.
            WriteResult result = new FdiList<FA.WriteResult> { new FA.WriteResult(FA.StatusCode.BadNotWritable, null) }.ToDpiWriteResult(items)[0];
            Assert.Equal(("Unit", StatusCode.BadNotWritable), (result.Name, result.StatusCode));
        }
    }
}
