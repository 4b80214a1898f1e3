/*
 * Translates data between the plug-in's ralnoDex types and the Fdi device-access types in both
 * directions, and between the plug-in's message-box enums and the WPF System.Windows enums.
 * Requests go out through the ToFdi methods: nodes, subscriptions, read and write specifiers, data
 * values, progress and audit trail entries. Answers come back through the ToDpi methods: browse,
 * notification, read and write results, status codes and error info. Read and write results are
 * paired with the original specifiers by list position, so the caller must pass back the same
 * specifier list it converted. Value conversion is recursive: ToDpiDataValue converts arrays
 * element by element and hands ranges to ToDpiRangeValue, which calls back into ToDpiDataValue for
 * each bound. No state is kept between calls.
 */
#region DynamicResponse

using System;
using Fdi;
using Fdi.DeviceAccess;
using ralnoDex.Core.Common;
using ralnoDex.DataTypes;
using ralnoDex.DataTypes.DataValues;
using ralnoDex.Core;
using System.Linq;
using ArrayIndexRange = Fdi.DeviceAccess.ArrayIndexRange;
using AttributeType = Fdi.DeviceAccess.AttributeType;
using DataType = ralnoDex.DataTypes.DataType;
using DataValues = ralnoDex.DataTypes.DataValues;
using ProgressInfo = Fdi.ProgressInfo;
using ReadResult = Fdi.DeviceAccess.ReadResult;
using ReadSpecifier = Fdi.DeviceAccess.ReadSpecifier;
using StatusCode = Fdi.DeviceAccess.StatusCode;
using WriteResult = Fdi.DeviceAccess.WriteResult;
using WriteSpecifier = Fdi.DeviceAccess.WriteSpecifier;

// The conversions are tested directly.
[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("ralnoDex.Tests")]

namespace ralnoDex.Service
{
    /// <summary>
    /// Holds only static extension methods and no fields, so every conversion depends solely on its
    /// arguments. Most list conversions skip null elements and map a null source to null, while the
    /// read and write helpers return an empty list instead.
    /// </summary>
    internal static class Extension
    {
        #region DataTypes

        /// <summary>
        /// ToFdiNodeSpecifier.
        /// </summary>
        /// <param name="nodeToBrowse">nodeToBrowse.</param>
        /// <returns>NodeSpecifier.</returns>
        internal static NodeSpecifier ToFdiNodeSpecifier(this DpiNodeSpecifier nodeToBrowse)
        {
            // Null in gives null out, so an absent node reaches the FDI side as null. Otherwise
            // only the node path and the online flag are copied into a new FDI NodeSpecifier.
            NodeSpecifier fdiNodeToBrowse = null;

            if (nodeToBrowse is null)
            {
                return fdiNodeToBrowse;
            }

            fdiNodeToBrowse = new NodeSpecifier(nodeToBrowse.NodePath, nodeToBrowse.UseOnline);

            return fdiNodeToBrowse;
        }

        /// <summary>
        /// ToFdiAttributeType.
        /// </summary>
        /// <param name="attributeType">attributeType.</param>
        /// <returns>AttributeType.</returns>
        internal static AttributeType ToFdiAttributeType(this ralnoDex.DataTypes.AttributeType attributeType)
        {
            // Each plug-in attribute type maps to the FDI member of the same name, one to one for
            // the seventeen members listed.
            switch (attributeType)
            {
                case ralnoDex.DataTypes.AttributeType.NodeId:

                    return AttributeType.NodeId;
                case ralnoDex.DataTypes.AttributeType.DataType:

                    return AttributeType.DataType;
                case ralnoDex.DataTypes.AttributeType.ValueRank:

                    return AttributeType.ValueRank;
                case ralnoDex.DataTypes.AttributeType.ArrayDimensions:

                    return AttributeType.ArrayDimensions;
                case ralnoDex.DataTypes.AttributeType.Value:

                    return AttributeType.Value;
                case ralnoDex.DataTypes.AttributeType.Min:

                    return AttributeType.Min;
                case ralnoDex.DataTypes.AttributeType.Max:

                    return AttributeType.Max;
                case ralnoDex.DataTypes.AttributeType.AccessLevel:

                    return AttributeType.AccessLevel;
                case ralnoDex.DataTypes.AttributeType.UserAccessLevel:

                    return AttributeType.UserAccessLevel;
                case ralnoDex.DataTypes.AttributeType.MinimumSamplingInterval:

                    return AttributeType.MinimumSamplingInterval;
                case ralnoDex.DataTypes.AttributeType.ItemName:

                    return AttributeType.ItemName;
                case ralnoDex.DataTypes.AttributeType.BrowsePath:

                    return AttributeType.BrowsePath;
                case ralnoDex.DataTypes.AttributeType.RequestedSamplingInterval:

                    return AttributeType.RequestedSamplingInterval;
                case ralnoDex.DataTypes.AttributeType.Timestamp:

                    return AttributeType.Timestamp;
                case ralnoDex.DataTypes.AttributeType.ClientHandle:

                    return AttributeType.ClientHandle;
                case ralnoDex.DataTypes.AttributeType.DiscardOldest:

                    return AttributeType.DiscardOldest;
                case ralnoDex.DataTypes.AttributeType.QueueSize:

                    return AttributeType.QueueSize;
            }

            // Any value not matched above, such as an integer cast to the enum outside its defined
            // members, falls back to NodeId instead of throwing, so callers get NodeId for it
            // without an exception.
            return AttributeType.NodeId;
        }
        #endregion

        #region Browse

        /// <summary>
        /// ToDpiBrowseResult.
        /// </summary>
        /// <param name="fdiBrowseResult">fdiBrowseResult.</param>
        /// <returns>DpiBrowseResult.</returns>
        internal static DpiList<DpiBrowseResult> ToDpiBrowseResult(this FdiList<BrowseResult> fdiBrowseResult)
        {
            // A null FDI list yields null, not an empty list, so callers must check the result for
            // null before using it.
            DpiList<DpiBrowseResult> browseResult = null;

            if (fdiBrowseResult is null)
            {
                return browseResult;
            }

            browseResult = new DpiList<DpiBrowseResult>();
            // Null entries are dropped, because return inside the lambda only ends that element's
            // callback. The plug-in list can therefore be shorter than the FDI list: for three
            // results with the middle one null, two DpiBrowseResults come back in their original
            // relative order.
            fdiBrowseResult.ForEach((result) =>
            {
                if (result is null)
                {
                    return;
                }

                // Only the node path, name and label are carried over, each set into a new
                // DpiBrowseResult.
                browseResult.Add(new DpiBrowseResult(result.NodePath, result.Name, result.Label));
            });

            return browseResult;
        }

        #endregion

        #region Subscribe

        /// <summary>
        /// ToFdiSubscribeItemSpecifier.
        /// </summary>
        /// <param name="itemsToSubscribe">itemsToSubscribe</param>
        /// <returns></returns>
        internal static FdiList<MonitoredItemSpecifier> ToFdiSubscribeItemSpecifier(this DpiList<SubscribeItemSpecifier> itemsToSubscribe)
        {
            // A null request list maps to null; each non-null item becomes one FDI
            // MonitoredItemSpecifier, in input order.
            FdiList<MonitoredItemSpecifier> fdiSubscribeItemSpecifier = null;

            if (itemsToSubscribe is null)
            {
                return fdiSubscribeItemSpecifier;
            }

            fdiSubscribeItemSpecifier = new FdiList<MonitoredItemSpecifier>();
            itemsToSubscribe.ForEach((subscribeItem) =>
            {
                if (subscribeItem is null)
                {
                    return;
                }

                // The item's node goes through ToFdiNodeSpecifier, so a null node becomes a null
                // FDI specifier instead of throwing here. Its attribute goes through
                // ToFdiAttributeType, which turns unmatched values into NodeId. The client handle
                // and sampling interval are passed unchanged.
                fdiSubscribeItemSpecifier.Add(new MonitoredItemSpecifier(subscribeItem.Node.ToFdiNodeSpecifier(), subscribeItem.AttributeType.ToFdiAttributeType(), subscribeItem.ClientHandle, subscribeItem.SamplingInterval));
            });

            return fdiSubscribeItemSpecifier;
        }

        /// <summary>
        /// ToDpiSubscriptionId
        /// </summary>
        /// <param name="fdiSubscriptionId"></param>
        /// <returns></returns>
        internal static DpiSubscriptionId ToDpiSubscriptionId(this SubscriptionId fdiSubscriptionId)
        {
            // Only the revised update rate reported by FDI is kept in the plug-in id; a null FDI
            // id maps to null.
            DpiSubscriptionId subscriptionId = null;

            if (fdiSubscriptionId == null)
            {
                return subscriptionId;
            }

            subscriptionId = new DpiSubscriptionId(fdiSubscriptionId.RevisedUpdateRate);

            return subscriptionId;
        }

        /// <summary>
        /// ToDpiNotificationData
        /// </summary>
        /// <param name="fdiNotificationData"></param>
        /// <returns></returns>
        internal static DpiList<NotificationData> ToDpiNotificationData(this FdiList<ChangeNotificationData> fdiNotificationData)
        {
            // Null maps to null; null entries are skipped, so the result count can be smaller than
            // the input count.
            DpiList<NotificationData> dpiNotificationData = null;

            if (fdiNotificationData is null)
            {
                return dpiNotificationData;
            }

            dpiNotificationData = new DpiList<NotificationData>();
            fdiNotificationData.ForEach((data) =>
            {
                if (data is null)
                {
                    return;
                }

                // Each notification is assembled from three other conversions in this class: the
                // value through ToDpiDataValue, the status through ToDpiStatusCode and the inner
                // error through ToDpiErrorInfo. Timestamps and the client handle are copied as
                // they are. A value with an unsupported data type makes ToDpiDataValue throw,
                // which abandons the whole list rather than one entry.
                dpiNotificationData.Add(new NotificationData(data.Value.ToDpiDataValue(), data.StatusCode.ToDpiStatusCode(), data.SourceTimestamp, data.ServerTimestamp, data.ClientHandle, data.InnerErrorInfo.ToDpiErrorInfo()));
            });

            return dpiNotificationData;
        }
        #endregion

        #region Common

        /// <summary>
        /// ToDpiDataValue
        /// </summary>
        /// <param name="dataValue"></param>
        /// <returns></returns>
        internal static DataValue ToDpiDataValue(this Fdi.DataTypes.DataValue dataValue)
        {
            // A null FDI value maps to null rather than to a NullValue; only a value whose
            // DataType tag is Null becomes a NullValue.
            DataValue value = null;
            if (dataValue is null)
            {
                return value;
            }

            // The FDI DataType tag, not the runtime class, selects the plug-in wrapper. The scalar
            // cases unbox Value with a direct cast, which in C# needs the boxed type to match
            // exactly: a Float tag over a boxed double throws InvalidCastException rather than
            // converting.
            switch (dataValue.DataType)
            {
                case Fdi.DataTypes.DataType.Null:
                    value = new NullValue();
                    break;
                case Fdi.DataTypes.DataType.Float:
                    value = new FloatValue((float)dataValue.Value);
                    break;
                case Fdi.DataTypes.DataType.Double:
                    value = new DoubleValue((double)dataValue.Value);
                    break;
                case Fdi.DataTypes.DataType.Byte:
                    value = new ByteValue((byte)dataValue.Value);
                    break;
                case Fdi.DataTypes.DataType.SByte:
                    value = new SByteValue((sbyte)dataValue.Value);
                    break;
                case Fdi.DataTypes.DataType.Int:
                    value = new IntValue((int)dataValue.Value);
                    break;
                case Fdi.DataTypes.DataType.Short:
                    // A short payload is unboxed as short and widened to int, so it is carried in
                    // an IntValue. For example, -5 stored as a short arrives as IntValue(-5).
                    value = new IntValue((short)dataValue.Value);
                    break;
                case Fdi.DataTypes.DataType.Long:
                    value = new LongValue((long)dataValue.Value);
                    break;
                case Fdi.DataTypes.DataType.UShort:
                    value = new UShortValue((ushort)dataValue.Value);
                    break;
                case Fdi.DataTypes.DataType.UInt:
                    value = new UIntValue((uint)dataValue.Value);
                    break;
                case Fdi.DataTypes.DataType.ULong:
                    value = new ULongValue((ulong)dataValue.Value);
                    break;
                case Fdi.DataTypes.DataType.DateTime:
                    DateTime date = (DateTime)dataValue.Value;
                    value = new DateTimeValue(date);
                    break;
                case Fdi.DataTypes.DataType.TimeSpan:
                    value = new TimeSpanValue((TimeSpan)dataValue.Value);
                    break;
                case Fdi.DataTypes.DataType.String:
                    value = new StringValue((string)dataValue.Value);
                    break;
                case Fdi.DataTypes.DataType.Binary:
                    // For binary data the value object itself is cast to the FDI BinaryValue and
                    // its typed Value is passed on, instead of unboxing the object Value as the
                    // scalar cases do. A Binary tag on a different class throws
                    // InvalidCastException.
                    value = new BinaryValue(((Fdi.DataTypes.BinaryValue)dataValue).Value);
                    break;
                case Fdi.DataTypes.DataType.Boolean:
                    value = new BooleanValue((bool)dataValue.Value);
                    break;

                case Fdi.DataTypes.DataType.EUInfo:
                    // The EUInfo payload sits in Value. The display name is translated only when
                    // it is present; otherwise the plug-in EUInfo gets a null LocalizedText, with
                    // the unit id still copied.
                    Fdi.DataTypes.EUInfo fdiEuInfo = (dataValue.Value as Fdi.DataTypes.EUInfo);
                    LocalizedText localText = null;
                    if (fdiEuInfo != null && fdiEuInfo.DisplayName != null)
                    {
                        localText = new LocalizedText(fdiEuInfo.DisplayName.Text, fdiEuInfo.DisplayName.Locale);
                    }

                    value = new EUInfoValue(new EUInfo(fdiEuInfo.UnitId, localText));
                    break;
                case Fdi.DataTypes.DataType.LocalizedText:
                    // A missing LocalizedText payload produces an empty LocalizedTextValue rather
                    // than null, so this tag never yields a null result.
                    Fdi.DataTypes.LocalizedText text = dataValue.Value as Fdi.DataTypes.LocalizedText;
                    if (text is null)
                    {
                        value = new LocalizedTextValue();
                    }
                    else
                    {
                        value = new LocalizedTextValue(new LocalizedText(text.Text, text.Locale));
                    }

                    break;
                case Fdi.DataTypes.DataType.Enum:
                    // Here the value object itself is the FDI EnumValue, and its Value holds the
                    // entry. The index and the label's text and locale are copied into a new
                    // plug-in EnumEntry. If the cast fails or there is no entry, an empty
                    // EnumValue is returned instead.
                    Fdi.DataTypes.EnumValue fdiEnumValue = dataValue as Fdi.DataTypes.EnumValue;
                    if (fdiEnumValue != null && fdiEnumValue.Value != null)
                    {
                        value = new EnumValue(new EnumEntry(fdiEnumValue.Value.Index, new LocalizedText(fdiEnumValue.Value.Label.Text, fdiEnumValue.Value.Label.Locale)));
                    }
                    else
                    {
                        value = new EnumValue();
                    }

                    break;

                case Fdi.DataTypes.DataType.Array:
                    // The array is converted element by element through this same method, so
                    // nested arrays and ranges recurse to any depth. For an array holding IntValue
                    // 3 and IntValue 5, the result is an ArrayValue of two plug-in IntValues, 3
                    // and 5. Null elements become null entries, and one element with an unknown
                    // tag throws for the whole array.
                    Fdi.DataTypes.ArrayValue<Fdi.DataTypes.DataValue> arrayValue = dataValue as Fdi.DataTypes.ArrayValue<Fdi.DataTypes.DataValue>;
                    if (arrayValue != null && arrayValue.Value != null)
                    {
                        value = new ArrayValue<DataValue>(arrayValue.Value.Select(ToDpiDataValue).ToArray());
                    }
                    else
                    {
                        value = new ArrayValue<DataValue>();
                    }

                    break;

                // Range values are resolved by their generic element type rather than by the tag
                // alone, so they go to ToDpiRangeValue, which in turn calls back into this method
                // for each bound.
                case Fdi.DataTypes.DataType.Range:
                    // The range value itself carries the typed RangeValue<T> tested below.
                    value = dataValue.ToDpiRangeValue();
                    break;

                default:
                    // Any tag without a case here raises InvalidOperationException, and none of
                    // the list conversions in this class catch it.
                    throw new InvalidOperationException("Unknown Data Value type.");
            }

            return value;
        }

        /// <summary>
        /// ToDpiRangeValue
        /// </summary>
        /// <param name="dataValue"></param>
        /// <returns></returns>
        internal static DataValue ToDpiRangeValue(this Fdi.DataTypes.DataValue dataValue)
        {
            // The concrete generic RangeValue<T> is found by testing each supported element type
            // in turn. The thirteen types tried are bool, double, byte, EnumEntry, EUInfo, byte[],
            // string, float, ulong, long, uint, int and TimeSpan; any other element type reaches
            // the final throw.
            if (dataValue is Fdi.DataTypes.RangeValue<bool>)
            {
                Fdi.DataTypes.RangeValue<bool> range = dataValue as Fdi.DataTypes.RangeValue<bool>;
                if (range != null && range.Value != null)
                {
                    // Each bound is cast to DataValue<T>, converted through ToDpiDataValue, then
                    // cast to the matching plug-in wrapper. Both casts use as, so a bound of
                    // another type, or a null bound, becomes a null min or max rather than an
                    // exception. For example, a null MinValue with a Boolean-tagged
                    // DataValue<bool> holding true as MaxValue yields Range<bool>(null,
                    // BooleanValue(true)).
                    DataValues.BooleanValue min = ToDpiDataValue(range.Value.MinValue as Fdi.DataTypes.DataValue<bool>) as DataValues.BooleanValue;
                    DataValues.BooleanValue max = ToDpiDataValue(range.Value.MaxValue as Fdi.DataTypes.DataValue<bool>) as DataValues.BooleanValue;
                    return new DataValues.RangeValue<bool>(new DataValues.Range<bool>(min, max));
                }
                else
                {
                    // A range with no payload becomes an empty RangeValue<bool>; every branch
                    // below uses the same empty fallback for its own element type.
                    return new DataValues.RangeValue<bool>();
                }
            }
            else if (dataValue is Fdi.DataTypes.RangeValue<double>)
            {
                Fdi.DataTypes.RangeValue<double> range = dataValue as Fdi.DataTypes.RangeValue<double>;
                if (range != null && range.Value != null)
                {
                    // Same pattern as the bool branch, with each double bound converted through
                    // the Double case of ToDpiDataValue.
                    DataValues.DoubleValue min = ToDpiDataValue(range.Value.MinValue as Fdi.DataTypes.DataValue<double>) as DataValues.DoubleValue;
                    DataValues.DoubleValue max = ToDpiDataValue(range.Value.MaxValue as Fdi.DataTypes.DataValue<double>) as DataValues.DoubleValue;
                    return new DataValues.RangeValue<double>(new DataValues.Range<double>(min, max));
                }
                else
                {
                    return new DataValues.RangeValue<double>();
                }
            }
            else if (dataValue is Fdi.DataTypes.RangeValue<byte>)
            {
                Fdi.DataTypes.RangeValue<byte> range = dataValue as Fdi.DataTypes.RangeValue<byte>;
                if (range != null && range.Value != null)
                {
                    DataValues.ByteValue min = ToDpiDataValue(range.Value.MinValue as Fdi.DataTypes.DataValue<byte>) as DataValues.ByteValue;
                    DataValues.ByteValue max = ToDpiDataValue(range.Value.MaxValue as Fdi.DataTypes.DataValue<byte>) as DataValues.ByteValue;
                    return new DataValues.RangeValue<byte>(new DataValues.Range<byte>(min, max));
                }
                else
                {
                    return new DataValues.RangeValue<byte>();
                }
            }
            else if (dataValue is Fdi.DataTypes.RangeValue<Fdi.DataTypes.EnumEntry>)
            {
                // For enumeration ranges the bounds become plug-in EnumValue objects and the range
                // is typed on the plug-in EnumEntry. The element type therefore changes from the
                // FDI EnumEntry to the plug-in one, and each bound must be an FDI EnumValue to
                // keep its entry.
                Fdi.DataTypes.RangeValue<Fdi.DataTypes.EnumEntry> range = dataValue as Fdi.DataTypes.RangeValue<Fdi.DataTypes.EnumEntry>;
                if (range != null && range.Value != null)
                {
                    DataValues.EnumValue min = ToDpiDataValue(range.Value.MinValue as Fdi.DataTypes.DataValue<Fdi.DataTypes.EnumEntry>) as DataValues.EnumValue;
                    DataValues.EnumValue max = ToDpiDataValue(range.Value.MaxValue as Fdi.DataTypes.DataValue<Fdi.DataTypes.EnumEntry>) as DataValues.EnumValue;
                    return new DataValues.RangeValue<EnumEntry>(new DataValues.Range<EnumEntry>(min, max));
                }
                else
                {
                    return new DataValues.RangeValue<EnumEntry>();
                }
            }
            else if (dataValue is Fdi.DataTypes.RangeValue<Fdi.DataTypes.EUInfo>)
            {
                Fdi.DataTypes.RangeValue<Fdi.DataTypes.EUInfo> range = dataValue as Fdi.DataTypes.RangeValue<Fdi.DataTypes.EUInfo>;
                if (range != null && range.Value != null)
                {
                    // EUInfo bounds pass through the EUInfo case of ToDpiDataValue, which reads
                    // the unit id and display name from each bound's payload.
                    DataValues.EUInfoValue min = ToDpiDataValue(range.Value.MinValue as Fdi.DataTypes.DataValue<Fdi.DataTypes.EUInfo>) as DataValues.EUInfoValue;
                    DataValues.EUInfoValue max = ToDpiDataValue(range.Value.MaxValue as Fdi.DataTypes.DataValue<Fdi.DataTypes.EUInfo>) as DataValues.EUInfoValue;
                    return new DataValues.RangeValue<EUInfo>(new DataValues.Range<EUInfo>(min, max));
                }
                else
                {
                    return new DataValues.RangeValue<EUInfo>();
                }
            }
            else if (dataValue is Fdi.DataTypes.RangeValue<byte[]>)
            {
                Fdi.DataTypes.RangeValue<byte[]> range = dataValue as Fdi.DataTypes.RangeValue<byte[]>;
                if (range != null && range.Value != null)
                {
                    // Binary bounds are converted through the Binary case of ToDpiDataValue, which
                    // casts each bound to the FDI BinaryValue class. A DataValue<byte[]> of
                    // another class therefore throws InvalidCastException.
                    DataValues.BinaryValue min = ToDpiDataValue(range.Value.MinValue as Fdi.DataTypes.DataValue<byte[]>) as DataValues.BinaryValue;
                    DataValues.BinaryValue max = ToDpiDataValue(range.Value.MaxValue as Fdi.DataTypes.DataValue<byte[]>) as DataValues.BinaryValue;
                    return new DataValues.RangeValue<byte[]>(new DataValues.Range<byte[]>(min, max));
                }
                else
                {
                    return new DataValues.RangeValue<byte[]>();
                }
            }
            else if (dataValue is Fdi.DataTypes.RangeValue<string>)
            {
                Fdi.DataTypes.RangeValue<string> range = dataValue as Fdi.DataTypes.RangeValue<string>;
                if (range != null && range.Value != null)
                {
                    DataValues.StringValue min = ToDpiDataValue(range.Value.MinValue as Fdi.DataTypes.DataValue<string>) as DataValues.StringValue;
                    DataValues.StringValue max = ToDpiDataValue(range.Value.MaxValue as Fdi.DataTypes.DataValue<string>) as DataValues.StringValue;
                    return new DataValues.RangeValue<string>(new DataValues.Range<string>(min, max));
                }
                else
                {
                    return new DataValues.RangeValue<string>();
                }
            }
            else if (dataValue is Fdi.DataTypes.RangeValue<float>)
            {
                Fdi.DataTypes.RangeValue<float> range = dataValue as Fdi.DataTypes.RangeValue<float>;
                if (range != null && range.Value != null)
                {
                    DataValues.FloatValue min = ToDpiDataValue(range.Value.MinValue as Fdi.DataTypes.DataValue<float>) as DataValues.FloatValue;
                    DataValues.FloatValue max = ToDpiDataValue(range.Value.MaxValue as Fdi.DataTypes.DataValue<float>) as DataValues.FloatValue;
                    return new DataValues.RangeValue<float>(new DataValues.Range<float>(min, max));
                }
                else
                {
                    return new DataValues.RangeValue<float>();
                }
            }
            else if (dataValue is Fdi.DataTypes.RangeValue<ulong>)
            {
                Fdi.DataTypes.RangeValue<ulong> range = dataValue as Fdi.DataTypes.RangeValue<ulong>;
                if (range != null && range.Value != null)
                {
                    DataValues.ULongValue min = ToDpiDataValue(range.Value.MinValue as Fdi.DataTypes.DataValue<ulong>) as DataValues.ULongValue;
                    DataValues.ULongValue max = ToDpiDataValue(range.Value.MaxValue as Fdi.DataTypes.DataValue<ulong>) as DataValues.ULongValue;
                    return new DataValues.RangeValue<ulong>(new DataValues.Range<ulong>(min, max));
                }
                else
                {
                    return new DataValues.RangeValue<ulong>();
                }
            }
            else if (dataValue is Fdi.DataTypes.RangeValue<long>)
            {
                Fdi.DataTypes.RangeValue<long> range = dataValue as Fdi.DataTypes.RangeValue<long>;
                if (range != null && range.Value != null)
                {
                    DataValues.LongValue min = ToDpiDataValue(range.Value.MinValue as Fdi.DataTypes.DataValue<long>) as DataValues.LongValue;
                    DataValues.LongValue max = ToDpiDataValue(range.Value.MaxValue as Fdi.DataTypes.DataValue<long>) as DataValues.LongValue;
                    return new DataValues.RangeValue<long>(new DataValues.Range<long>(min, max));
                }
                else
                {
                    return new DataValues.RangeValue<long>();
                }
            }
            else if (dataValue is Fdi.DataTypes.RangeValue<uint>)
            {
                Fdi.DataTypes.RangeValue<uint> range = dataValue as Fdi.DataTypes.RangeValue<uint>;
                if (range != null && range.Value != null)
                {
                    DataValues.UIntValue min = ToDpiDataValue(range.Value.MinValue as Fdi.DataTypes.DataValue<uint>) as DataValues.UIntValue;
                    DataValues.UIntValue max = ToDpiDataValue(range.Value.MaxValue as Fdi.DataTypes.DataValue<uint>) as DataValues.UIntValue;
                    return new DataValues.RangeValue<uint>(new DataValues.Range<uint>(min, max));
                }
                else
                {
                    return new DataValues.RangeValue<uint>();
                }
            }
            else if (dataValue is Fdi.DataTypes.RangeValue<int>)
            {
                Fdi.DataTypes.RangeValue<int> range = dataValue as Fdi.DataTypes.RangeValue<int>;
                if (range != null && range.Value != null)
                {
                    DataValues.IntValue min = ToDpiDataValue(range.Value.MinValue as Fdi.DataTypes.DataValue<int>) as DataValues.IntValue;
                    DataValues.IntValue max = ToDpiDataValue(range.Value.MaxValue as Fdi.DataTypes.DataValue<int>) as DataValues.IntValue;
                    return new DataValues.RangeValue<int>(new DataValues.Range<int>(min, max));
                }
                else
                {
                    return new DataValues.RangeValue<int>();
                }
            }
            else if (dataValue is Fdi.DataTypes.RangeValue<TimeSpan>)
            {
                Fdi.DataTypes.RangeValue<TimeSpan> range = dataValue as Fdi.DataTypes.RangeValue<TimeSpan>;
                if (range != null && range.Value != null)
                {
                    DataValues.TimeSpanValue min = ToDpiDataValue(range.Value.MinValue as Fdi.DataTypes.DataValue<TimeSpan>) as DataValues.TimeSpanValue;
                    DataValues.TimeSpanValue max = ToDpiDataValue(range.Value.MaxValue as Fdi.DataTypes.DataValue<TimeSpan>) as DataValues.TimeSpanValue;
                    return new DataValues.RangeValue<TimeSpan>(new DataValues.Range<TimeSpan>(min, max));
                }
                else
                {
                    return new DataValues.RangeValue<TimeSpan>();
                }
            }
            else
            {
                // Reached for a Range-tagged value whose runtime type matches none of the thirteen
                // RangeValue<T> tests above.
                throw new InvalidOperationException("Unknown DMS Data Value type.");
            }
        }

        /// <summary>
        /// ToFdiDataValue
        /// </summary>
        /// <param name="dataValue"></param>
        /// <returns></returns>
        internal static Fdi.DataTypes.DataValue ToFdiDataValue(this DataValue dataValue)
        {
            // Outbound counterpart of ToDpiDataValue: null maps to null, and the plug-in DataType
            // tag picks the FDI wrapper, with the same exact-type unboxing rule for the scalar
            // cases.
            Fdi.DataTypes.DataValue value = null;
            if (dataValue is null)
            {
                return value;
            }

            // Unlike the inbound direction, this switch has an AccessRight case but no Array or
            // Range case, so a plug-in array or range value reaches the default and throws.
            switch (dataValue.DataType)
            {
                case DataType.Null:
                    value = new Fdi.DataTypes.NullValue();
                    break;
                case DataType.Float:
                    value = new Fdi.DataTypes.FloatValue((float)dataValue.Value);
                    break;
                case DataType.Double:
                    value = new Fdi.DataTypes.DoubleValue((double)dataValue.Value);
                    break;
                case DataType.Byte:
                    value = new Fdi.DataTypes.ByteValue((byte)dataValue.Value);
                    break;
                case DataType.SByte:
                    value = new Fdi.DataTypes.SByteValue((sbyte)dataValue.Value);
                    break;
                case DataType.Int:
                    value = new Fdi.DataTypes.IntValue((int)dataValue.Value);
                    break;
                case DataType.Short:
                    // Short payloads are unboxed as short and written as an FDI IntValue, matching
                    // the inbound conversion; a value of 300 goes out as IntValue(300).
                    value = new Fdi.DataTypes.IntValue((short)dataValue.Value);
                    break;
                case DataType.Long:
                    value = new Fdi.DataTypes.LongValue((long)dataValue.Value);
                    break;
                case DataType.UShort:
                    value = new Fdi.DataTypes.UShortValue((ushort)dataValue.Value);
                    break;
                case DataType.UInt:
                    value = new Fdi.DataTypes.UIntValue((uint)dataValue.Value);
                    break;
                case DataType.ULong:
                    value = new Fdi.DataTypes.ULongValue((ulong)dataValue.Value);
                    break;
                case DataType.DateTime:
                    DateTime date = (DateTime)dataValue.Value;
                    value = new Fdi.DataTypes.DateTimeValue(date);
                    break;
                case DataType.TimeSpan:
                    value = new Fdi.DataTypes.TimeSpanValue((TimeSpan)dataValue.Value);
                    break;
                case DataType.String:
                    value = new Fdi.DataTypes.StringValue((string)dataValue.Value);
                    break;
                case DataType.Binary:
                    // The plug-in BinaryValue object is cast directly and its typed byte array is
                    // handed to the FDI constructor. A Binary tag on another class throws
                    // InvalidCastException.
                    value = new Fdi.DataTypes.BinaryValue(((DataValues.BinaryValue)dataValue).Value);
                    break;
                case DataType.Boolean:
                    value = new Fdi.DataTypes.BooleanValue((bool)dataValue.Value);
                    break;

                case DataType.AccessRight:
                    // Only this outbound direction has an AccessRight case; ToDpiDataValue has
                    // none, so an access-right value coming back from FDI reaches its default
                    // throw.
                    value = new Fdi.DataTypes.AccessRightsValue((Fdi.DataTypes.AccessRight)dataValue.Value);
                    break;

                case DataType.EUInfo:
                    // The EUInfo payload is the plug-in EUInfo held in Value.
                    EUInfo euInfo = (dataValue.Value as EUInfo);
                    // The display name is converted only when it is present; the unit id is copied
                    // in either case.
                    Fdi.DataTypes.LocalizedText fdiLocalText = null;
                    if (euInfo != null && euInfo.DisplayName != null)
                    {
                        fdiLocalText = new Fdi.DataTypes.LocalizedText(euInfo.DisplayName.Text, euInfo.DisplayName.Locale);
                    }

                    value = new Fdi.DataTypes.EUInfoValue(new Fdi.DataTypes.EUInfo(euInfo.UnitId, fdiLocalText));
                    break;
                case DataType.LocalizedText:
                    // A missing payload produces an empty FDI LocalizedTextValue instead of null.
                    LocalizedText text = dataValue.Value as LocalizedText;
                    if (text is null)
                    {
                        value = new Fdi.DataTypes.LocalizedTextValue();
                    }
                    else
                    {
                        value = new Fdi.DataTypes.LocalizedTextValue(new Fdi.DataTypes.LocalizedText(text.Text, text.Locale));
                    }

                    break;
                case DataType.Enum:
                    // The plug-in EnumValue wrapper carries the entry. Without an entry an empty
                    // FDI EnumValue is produced.
                    DataValues.EnumValue enumValue = dataValue as DataValues.EnumValue;
                    if (enumValue != null && enumValue.Value != null)
                    {
                        // The index and the label's text and locale are copied field by field into
                        // new FDI EnumEntry and LocalizedText objects.
                        value = new Fdi.DataTypes.EnumValue(new Fdi.DataTypes.EnumEntry(enumValue.Value.Index, new Fdi.DataTypes.LocalizedText(enumValue.Value.Label.Text, enumValue.Value.Label.Locale)));
                    }
                    else
                    {
                        value = new Fdi.DataTypes.EnumValue();
                    }

                    break;
                default:
                    throw new InvalidOperationException("Unknown Data Value type.");
            }

            return value;
        }

        /// <summary>
        /// ToFdiProgressInfo
        /// </summary>
        /// <param name="progressInfo"></param>
        /// <returns></returns>
        internal static ProgressInfo ToFdiProgressInfo(this ralnoDex.DataTypes.ProgressInfo progressInfo)
        {
            // Null maps to null; otherwise only the completion percentage is carried into the FDI
            // ProgressInfo.
            ProgressInfo fdiProgressInfo = null;
            if (progressInfo is null)
            {
                return fdiProgressInfo;
            }

            fdiProgressInfo = new ProgressInfo(progressInfo.PercentComplete);
            return fdiProgressInfo;
        }

        /// <summary>
        /// ToDpiStatusCode.
        /// </summary>
        /// <param name="statusCode">StatusCode</param>
        /// <returns>StatusCode</returns>
        internal static ralnoDex.DataTypes.StatusCode ToDpiStatusCode(this StatusCode statusCode)
        {
            // Each FDI status maps to the plug-in member of the same name, one to one for the
            // forty-three listed cases.
            switch (statusCode)
            {
                case StatusCode.Good:
                    return ralnoDex.DataTypes.StatusCode.Good;
                case StatusCode.Uncertain:
                    return ralnoDex.DataTypes.StatusCode.Uncertain;
                case StatusCode.Bad:
                    return ralnoDex.DataTypes.StatusCode.Bad;
                case StatusCode.GoodLocalOverride:
                    return ralnoDex.DataTypes.StatusCode.GoodLocalOverride;
                case StatusCode.GoodEdited:
                    return ralnoDex.DataTypes.StatusCode.GoodEdited;
                case StatusCode.GoodPostActionFailed:
                    return ralnoDex.DataTypes.StatusCode.GoodPostActionFailed;
                case StatusCode.GoodDependentValueChanged:
                    return ralnoDex.DataTypes.StatusCode.GoodDependentValueChanged;
                case StatusCode.BadArgumentsMissing:
                    return ralnoDex.DataTypes.StatusCode.BadArgumentsMissing;
                case StatusCode.BadAttributeIdInvalid:
                    return ralnoDex.DataTypes.StatusCode.BadAttributeIdInvalid;
                case StatusCode.BadConfigurationError:
                    return ralnoDex.DataTypes.StatusCode.BadConfigurationError;
                case StatusCode.BadDeviceFailure:
                    return ralnoDex.DataTypes.StatusCode.BadDeviceFailure;
                case StatusCode.BadIndexRangeInvalid:
                    return ralnoDex.DataTypes.StatusCode.BadIndexRangeInvalid;
                case StatusCode.BadInvalidState:
                    return ralnoDex.DataTypes.StatusCode.BadInvalidState;
                case StatusCode.BadMaxAgeInvalid:
                    return ralnoDex.DataTypes.StatusCode.BadMaxAgeInvalid;
                case StatusCode.BadNodeIdInvalid:
                    return ralnoDex.DataTypes.StatusCode.BadNodeIdInvalid;
                case StatusCode.BadNotConnected:
                    return ralnoDex.DataTypes.StatusCode.BadNotConnected;
                case StatusCode.BadNothingToDo:
                    return ralnoDex.DataTypes.StatusCode.BadNothingToDo;
                case StatusCode.BadNotReadable:
                    return ralnoDex.DataTypes.StatusCode.BadNotReadable;
                case StatusCode.BadNotSupported:
                    return ralnoDex.DataTypes.StatusCode.BadNotSupported;
                case StatusCode.BadNotWritable:
                    return ralnoDex.DataTypes.StatusCode.BadNotWritable;
                case StatusCode.BadOutOfRange:
                    return ralnoDex.DataTypes.StatusCode.BadOutOfRange;
                case StatusCode.BadOutOfService:
                    return ralnoDex.DataTypes.StatusCode.BadOutOfService;
                case StatusCode.BadSensorFailure:
                    return ralnoDex.DataTypes.StatusCode.BadSensorFailure;
                case StatusCode.BadSubscriptionIdInvalid:
                    return ralnoDex.DataTypes.StatusCode.BadSubscriptionIdInvalid;
                case StatusCode.BadTimeout:
                    return ralnoDex.DataTypes.StatusCode.BadTimeout;
                case StatusCode.BadTooManyOperations:
                    return ralnoDex.DataTypes.StatusCode.BadTooManyOperations;
                case StatusCode.BadTooManySubscriptions:
                    return ralnoDex.DataTypes.StatusCode.BadTooManySubscriptions;
                case StatusCode.BadTypeMismatch:
                    return ralnoDex.DataTypes.StatusCode.BadTypeMismatch;
                case StatusCode.BadUnexpectedError:
                    return ralnoDex.DataTypes.StatusCode.BadUnexpectedError;
                case StatusCode.BadUserAccessDenied:
                    return ralnoDex.DataTypes.StatusCode.BadUserAccessDenied;
                case StatusCode.BadWaitingForInitialData:
                    return ralnoDex.DataTypes.StatusCode.BadWaitingForInitialData;
                case StatusCode.BadWriteNotSupported:
                    return ralnoDex.DataTypes.StatusCode.BadWriteNotSupported;
                case StatusCode.UncertainNoCommunicationLastUsableValue:
                    return ralnoDex.DataTypes.StatusCode.UncertainNoCommunicationLastUsableValue;
                case StatusCode.UncertainLastUsableValue:
                    return ralnoDex.DataTypes.StatusCode.UncertainLastUsableValue;
                case StatusCode.UncertainSubstituteValue:
                    return ralnoDex.DataTypes.StatusCode.UncertainSubstituteValue;
                case StatusCode.UncertainInitialValue:
                    return ralnoDex.DataTypes.StatusCode.UncertainInitialValue;
                case StatusCode.UncertainSensorNotAccurate:
                    return ralnoDex.DataTypes.StatusCode.UncertainSensorNotAccurate;
                case StatusCode.UncertainEngineeringUnitsExceeded:
                    return ralnoDex.DataTypes.StatusCode.UncertainEngineeringUnitsExceeded;
                case StatusCode.UncertainSubNormal:
                    return ralnoDex.DataTypes.StatusCode.UncertainSubNormal;
                case StatusCode.UncertainDominantValueChanged:
                    return ralnoDex.DataTypes.StatusCode.UncertainDominantValueChanged;
                case StatusCode.BadDominantValueChanged:
                    return ralnoDex.DataTypes.StatusCode.BadDominantValueChanged;
                case StatusCode.UncertainDependentValueChanged:
                    return ralnoDex.DataTypes.StatusCode.UncertainDependentValueChanged;
                case StatusCode.BadDependentValueChanged:
                    return ralnoDex.DataTypes.StatusCode.BadDependentValueChanged;
            }

            // Any FDI code not listed falls back to the generic Bad, so an unrecognised code is
            // reported as a failure rather than as Good or Uncertain.
            return ralnoDex.DataTypes.StatusCode.Bad;
        }

        /// <summary>
        /// ToDpiErrorInfo
        /// </summary>
        /// <param name="errorInfo"></param>
        /// <returns></returns>
        internal static DiagnosticInformation ToDpiErrorInfo(this InnerErrorInfo errorInfo)
        {
            // Null in gives null out. The notification and result conversions pass this null
            // straight into their result objects when FDI reports no inner error.
            DiagnosticInformation diagnosticInfo = null;
            if (errorInfo is null)
            {
                return diagnosticInfo;
            }

            // The error text may be missing, so the null-conditional reads give a LocalizedText
            // with null text and locale instead of throwing.
            LocalizedText localText = new LocalizedText(errorInfo?.ErrorText?.Text, errorInfo?.ErrorText?.Locale);
            diagnosticInfo = new DiagnosticInformation(errorInfo?.SymbolicId, localText);
            diagnosticInfo.SymbolicId = errorInfo.SymbolicId;

            return diagnosticInfo;
        }

        #endregion

        #region MonitoredItem

        /// <summary>
        /// ToFdiMonitoredItemId
        /// </summary>
        /// <param name="subscribeResult"></param>
        /// <returns></returns>
        internal static FdiList<MonitoredItemId> ToFdiMonitoredItemId(this FdiList<SubscribeResult> subscribeResult)
        {
            // Null maps to null. Each non-null subscribe result contributes its MonitoredItemId,
            // so the id list is shorter than the result list whenever entries are null.
            FdiList<MonitoredItemId> fdiMonitoredItem = null;

            if (subscribeResult is null)
            {
                return fdiMonitoredItem;
            }

            fdiMonitoredItem = new FdiList<MonitoredItemId>();
            subscribeResult.ForEach((item) =>
            {
                if (item is null)
                {
                    return;
                }

                fdiMonitoredItem.Add(item.MonitoredItemId);
            });

            return fdiMonitoredItem;
        }

        #endregion

        #region Audit Trail

        /// <summary>
        /// To Fdi Audit Trail Notifications.
        /// </summary>
        /// <param name="auditTrailNotifications">The Audut Notifications.</param>
        /// <returns></returns>
        internal static FdiList<Fdi.Frame.AuditTrail.AuditTrailNotification> ToFdiAuditTrailNotifications(this DpiList<AuditTrailNotification> auditTrailNotifications)
        {
            // Null maps to null, and null notifications are skipped.
            FdiList<Fdi.Frame.AuditTrail.AuditTrailNotification> fdiAuditTrailNotifications = null;
            if (auditTrailNotifications is null)
            {
                return fdiAuditTrailNotifications;
            }

            fdiAuditTrailNotifications = new FdiList<Fdi.Frame.AuditTrail.AuditTrailNotification>();
            auditTrailNotifications.ForEach((notification) =>
            {
                if (notification is null)
                {
                    return;
                }

                // Parameter changes are flattened into one text line, and the other two kinds
                // contribute only their descriptor. Notifications matching none of the three type
                // tests are dropped without output.
                if (notification is ParameterChangeNotification)
                {
                    ParameterChangeNotification changeNotification = notification as ParameterChangeNotification;
                    // The line is built from the parameter name taken from BeforeChange and the
                    // two descriptors. For name Temp, before 20 and after 25 it reads
                    // Parameter=Temp BeForeChange=20 AfterChange=25.
                    string paramChangeNotification = "Parameter=" + changeNotification.BeforeChange.Name + " BeForeChange=" + changeNotification.BeforeChange.Descriptor + " AfterChange=" + changeNotification.AfterChange.Descriptor;
                    fdiAuditTrailNotifications.Add(new Fdi.Frame.AuditTrail.AuditTrailNotification(paramChangeNotification));
                }
                else if (notification is FunctionNotication)
                {
                    fdiAuditTrailNotifications.Add(new Fdi.Frame.AuditTrail.AuditTrailNotification((notification as FunctionNotication).Descriptor));
                }
                else if (notification is GeneralNotification)
                {
                    fdiAuditTrailNotifications.Add(new Fdi.Frame.AuditTrail.AuditTrailNotification((notification as GeneralNotification).Descriptor));
                }
            });

            return fdiAuditTrailNotifications;
        }

        #endregion

        #region Read Write

        /// <summary>
        /// ToFdiReadSpecifier
        /// </summary>
        /// <param name="dpiReadSpecifier"></param>
        /// <param name="context"></param>
        /// <returns></returns>
        internal static FdiList<ReadSpecifier> ToFdiReadSpecifier(this DpiList<ralnoDex.DataTypes.ReadSpecifier> dpiReadSpecifier, OperationContext context)
        {
            // Unlike most list conversions here, this returns an empty list, not null, when either
            // the specifiers or the context are null, so callers can pass the result on without a
            // null check.
            FdiList<ReadSpecifier> fdiReadSpecifier = new FdiList<ReadSpecifier>();
            if (dpiReadSpecifier is null || context is null)
            {
                return fdiReadSpecifier;
            }

            // The online flag is taken once from the operation context, not from each item, so
            // every node in one call uses the same setting. It is true only when OperationMode is
            // Online.
            bool useOnline = context.OperationMode is OperationMode.Online;
            dpiReadSpecifier.ForEach((item) =>
            {
                if (item is null)
                {
                    return;
                }

                ArrayIndexRange indexRange = null;

                // An FDI index range is built only when the item has one; otherwise null is passed
                // to the FDI ReadSpecifier.
                if (item.ArrayIndexRange != null)
                {
                    indexRange = new ArrayIndexRange(item.ArrayIndexRange.StartIndex, item.ArrayIndexRange.EndIndex);
                }

                // The item's Name serves as the FDI node path.
                var specifier = new NodeSpecifier(item.Name, useOnline);
                var attribute = item.AttributeType.ToFdiAttributeType();
                fdiReadSpecifier.Add(new ReadSpecifier(specifier, attribute, indexRange));
            });

            return fdiReadSpecifier;
        }

        /// <summary>
        /// ToDpiReadResult
        /// </summary>
        /// <param name="fdiReadResult"></param>
        /// <param name="itemsToRead"></param>
        /// <returns></returns>
        internal static DpiList<ralnoDex.DataTypes.ReadResult> ToDpiReadResult(this FdiList<ReadResult> fdiReadResult, DpiList<ralnoDex.DataTypes.ReadSpecifier> itemsToRead)
        {
            // Returns an empty list, not null, for a null FDI list.
            DpiList<ralnoDex.DataTypes.ReadResult> dpiReadResult = new DpiList<ralnoDex.DataTypes.ReadResult>();
            if (fdiReadResult is null)
            {
                return dpiReadResult;
            }

            fdiReadResult.ForEach((result) =>
            {
                if (result is null)
                {
                    return;
                }

                var dataValue = result.Value.ToDpiDataValue();
                var statusCode = result.StatusCode.ToDpiStatusCode();
                var innerErrorInfo = result.InnerErrorInfo.ToDpiErrorInfo();
                // The result's position in the FDI list selects the specifier whose name it gets,
                // so FDI results must be in the same order as itemsToRead. IndexOf returns the
                // first matching position, so naming relies on each result occurring once. A
                // skipped null result does not shift later positions, because the index comes from
                // the FDI list, not from the output.
                var index = fdiReadResult.IndexOf(result);
                dpiReadResult.Add(new ralnoDex.DataTypes.ReadResult(dataValue, statusCode, result.SourceTimestamp, result.ServerTimestamp, innerErrorInfo) { Name = itemsToRead[index].Name });
            });

            return dpiReadResult;
        }

        /// <summary>
        /// ToFdiWriteSpecifier
        /// </summary>
        /// <param name="dpiWriteSpecifier"></param>
        /// <param name="context"></param>
        /// <returns></returns>
        internal static FdiList<WriteSpecifier> ToFdiWriteSpecifier(this DpiList<ralnoDex.DataTypes.WriteSpecifier> dpiWriteSpecifier, OperationContext context)
        {
            // Returns an empty list, not null, when there are no specifiers to convert.
            FdiList<WriteSpecifier> fdiWriteSpecifier = new FdiList<WriteSpecifier>();
            if (dpiWriteSpecifier is null)
            {
                return fdiWriteSpecifier;
            }
            // As for reads, one online flag taken from the context applies to every written node.
            bool useOnline = context.OperationMode is OperationMode.Online;
            dpiWriteSpecifier.ForEach((item) =>
            {
                if (item is null)
                {
                    return;
                }

                ArrayIndexRange indexRange = null;

                if (item.ArrayIndexRange != null)
                {
                    indexRange = new ArrayIndexRange(item.ArrayIndexRange.StartIndex, item.ArrayIndexRange.EndIndex);
                }

                var specifier = new NodeSpecifier(item.Name, useOnline);
                // The plug-in value goes through ToFdiDataValue. An array or range value, or any
                // tag without a case there, throws, and no write list is returned.
                var value = item.Value.ToFdiDataValue();
                fdiWriteSpecifier.Add(new WriteSpecifier(specifier, value, indexRange));
            });

            return fdiWriteSpecifier;
        }

        /// <summary>
        /// ToDpiWriteResult
        /// </summary>
        /// <param name="fdiWriteResult"></param>
        /// <param name="variablesToWrite"></param>
        /// <returns></returns>
        internal static DpiList<ralnoDex.DataTypes.WriteResult> ToDpiWriteResult(this FdiList<WriteResult> fdiWriteResult, DpiList<ralnoDex.DataTypes.WriteSpecifier> variablesToWrite)

        {
            DpiList<ralnoDex.DataTypes.WriteResult> dpiWriteResult = new DpiList<ralnoDex.DataTypes.WriteResult>();
            // Results are paired with specifiers by index, so both lists must exist and have equal
            // counts. On any mismatch an empty list is returned and no result is reported at all.
            if (fdiWriteResult is null || variablesToWrite is null || fdiWriteResult.Count != variablesToWrite.Count)
            {
                return dpiWriteResult;
            }

            for (int i = 0; i < fdiWriteResult.Count; i++)
            {
                // A null on either side skips that position, so the output may be shorter. For
                // three pairs with the second result null, the output holds results for specifiers
                // 0 and 2, each with its own name.
                if (fdiWriteResult[i] is null || variablesToWrite[i] is null)
                {
                    continue;
                }

                var resultCode = fdiWriteResult[i].ResultCode.ToDpiStatusCode();
                var innerErrorInfo = fdiWriteResult[i].InnerErrorInfo.ToDpiErrorInfo();
                // The name comes from the matching specifier; from the FDI result only the result
                // code and inner error are used.
                dpiWriteResult.Add(new ralnoDex.DataTypes.WriteResult(variablesToWrite[i].Name, resultCode, innerErrorInfo));
            }

            return dpiWriteResult;
        }
        #endregion

        #region MessageBoardActions

        /// <summary>
        /// ToDpiMessageBoxResult
        /// </summary>
        /// <param name="messageBoxResult"></param>
        /// <returns></returns>
        internal static MessageBoxResult ToDpiMessageBoxResult(this System.Windows.MessageBoxResult messageBoxResult)
        {
            // The five WPF results map by name; any other value becomes None.
            switch (messageBoxResult)
            {
                case System.Windows.MessageBoxResult.None:
                    return MessageBoxResult.None;
                case System.Windows.MessageBoxResult.OK:
                    return MessageBoxResult.OK;
                case System.Windows.MessageBoxResult.Cancel:
                    return MessageBoxResult.Cancel;
                case System.Windows.MessageBoxResult.Yes:
                    return MessageBoxResult.Yes;
                case System.Windows.MessageBoxResult.No:
                    return MessageBoxResult.No;
                default:
                    return MessageBoxResult.None;
            }
        }

        /// <summary>
        /// To Window Button Defination.
        /// </summary>
        /// <param name="buttonType">The Button Type.</param>
        /// <returns>Returns Boxed Button Type of WPF UI.</returns>
        internal static System.Windows.MessageBoxButton ToWindowButton(this MessageButtons buttonType)
        {
            // OK, OKCancel, YesNo and YesNoCancel map by name. None and any unlisted value fall
            // back to OK/Cancel buttons, and RetryCancel is shown as Yes/No/Cancel, so its answer
            // comes back as Yes, No or Cancel.
            switch (buttonType)
            {
                case MessageButtons.OK:
                    return System.Windows.MessageBoxButton.OK;
                case MessageButtons.OKCancel:
                    return System.Windows.MessageBoxButton.OKCancel;
                case MessageButtons.YesNo:
                    return System.Windows.MessageBoxButton.YesNo;
                case MessageButtons.YesNoCancel:
                    return System.Windows.MessageBoxButton.YesNoCancel;
                case MessageButtons.None:
                    return System.Windows.MessageBoxButton.OKCancel;
                case MessageButtons.RetryCancel:
                    return System.Windows.MessageBoxButton.YesNoCancel;
                default:
                    return System.Windows.MessageBoxButton.OKCancel;
            }
        }

        /// <summary>
        /// To Window Messae Type.
        /// </summary>
        /// <param name="messageType">The Message Type.</param>
        /// <returns>The Message Box Image.</returns>
        internal static System.Windows.MessageBoxImage ToWindowMessageType(this MessageType messageType)
        {
            // Four message types map by name; anything else is shown with the Information icon.
            switch (messageType)
            {
                case MessageType.Warning:
                    return System.Windows.MessageBoxImage.Warning;
                case MessageType.Information:
                    return System.Windows.MessageBoxImage.Information;
                case MessageType.Question:
                    return System.Windows.MessageBoxImage.Question;
                case MessageType.Error:
                    return System.Windows.MessageBoxImage.Error;
                default:
                    return System.Windows.MessageBoxImage.Information;
            }
        }

        /// <summary>
        /// To Window Default Result.
        /// </summary>
        /// <param name="messageBoxResult">Message Box Result.</param>
        /// <returns>Default Selected Object.</returns>
        internal static System.Windows.MessageBoxResult ToWindowDefaultResult(this MessageBoxResult messageBoxResult)
        {
            // Picks the WPF default result. None and unlisted values default to No, Retry and
            // Continue to OK, and Abort to None; OK, Cancel, Yes and No map by name.
            switch (messageBoxResult)
            {
                case MessageBoxResult.None:
                    return System.Windows.MessageBoxResult.No;
                case MessageBoxResult.OK:
                    return System.Windows.MessageBoxResult.OK;
                case MessageBoxResult.Cancel:
                    return System.Windows.MessageBoxResult.Cancel;
                case MessageBoxResult.Yes:
                    return System.Windows.MessageBoxResult.Yes;
                case MessageBoxResult.No:
                    return System.Windows.MessageBoxResult.No;
                case MessageBoxResult.Retry:
                    return System.Windows.MessageBoxResult.OK;
                case MessageBoxResult.Continue:
                    return System.Windows.MessageBoxResult.OK;
                case MessageBoxResult.Abort:
                    return System.Windows.MessageBoxResult.None;
                default:
                    return System.Windows.MessageBoxResult.No;
            }
        }

        #endregion
    }
}
#endregion
