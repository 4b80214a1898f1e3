// Stands in for the FDI host's device-access data classes (namespace Fdi.DeviceAccess): node specifiers, read/write
// specifiers and results, subscription items and notifications, attribute types and status codes.
using System;
using Fdi.DataTypes;

namespace Fdi.DeviceAccess
{
    public class NodeSpecifier
    {
        public NodeSpecifier(string nodePath, bool useOnline) { NodePath = nodePath; UseOnline = useOnline; }
        public string NodePath { get; }
        public bool UseOnline { get; }
    }

    public class ArrayIndexRange
    {
        public ArrayIndexRange(int startIndex, int endIndex) { StartIndex = startIndex; EndIndex = endIndex; }
        public int StartIndex { get; }
        public int EndIndex { get; }
    }

    public enum AttributeType
    {
        NodeId, DataType, ValueRank, ArrayDimensions, Value, Min, Max, AccessLevel, UserAccessLevel,
        MinimumSamplingInterval, ItemName, BrowsePath, RequestedSamplingInterval, Timestamp, ClientHandle,
        DiscardOldest, QueueSize
    }

    public enum StatusCode
    {
        Good, Uncertain, Bad, GoodLocalOverride, GoodEdited, GoodPostActionFailed, GoodDependentValueChanged,
        BadArgumentsMissing, BadAttributeIdInvalid, BadConfigurationError, BadDeviceFailure, BadIndexRangeInvalid,
        BadInvalidState, BadMaxAgeInvalid, BadNodeIdInvalid, BadNotConnected, BadNothingToDo, BadNotReadable,
        BadNotSupported, BadNotWritable, BadOutOfRange, BadOutOfService, BadSensorFailure, BadSubscriptionIdInvalid,
        BadTimeout, BadTooManyOperations, BadTooManySubscriptions, BadTypeMismatch, BadUnexpectedError,
        BadUserAccessDenied, BadWaitingForInitialData, BadWriteNotSupported, UncertainNoCommunicationLastUsableValue,
        UncertainLastUsableValue, UncertainSubstituteValue, UncertainInitialValue, UncertainSensorNotAccurate,
        UncertainEngineeringUnitsExceeded, UncertainSubNormal, UncertainDominantValueChanged, BadDominantValueChanged,
        UncertainDependentValueChanged, BadDependentValueChanged
    }

    public class InnerErrorInfo
    {
        public InnerErrorInfo(string symbolicId, LocalizedText errorText) { SymbolicId = symbolicId; ErrorText = errorText; }
        public string SymbolicId { get; }
        public LocalizedText ErrorText { get; }
    }

    public class ReadSpecifier
    {
        public ReadSpecifier(NodeSpecifier node, AttributeType attributeType, ArrayIndexRange indexRange)
        { Node = node; AttributeType = attributeType; IndexRange = indexRange; }
        public NodeSpecifier Node { get; }
        public AttributeType AttributeType { get; }
        public ArrayIndexRange IndexRange { get; }
    }

    public class ReadResult
    {
        public ReadResult(DataValue value, StatusCode statusCode, DateTime sourceTimestamp, DateTime serverTimestamp, InnerErrorInfo innerErrorInfo)
        { Value = value; StatusCode = statusCode; SourceTimestamp = sourceTimestamp; ServerTimestamp = serverTimestamp; InnerErrorInfo = innerErrorInfo; }
        public DataValue Value { get; }
        public StatusCode StatusCode { get; }
        public DateTime SourceTimestamp { get; }
        public DateTime ServerTimestamp { get; }
        public InnerErrorInfo InnerErrorInfo { get; }
    }

    public class WriteSpecifier
    {
        public WriteSpecifier(NodeSpecifier node, DataValue value, ArrayIndexRange indexRange)
        { Node = node; Value = value; IndexRange = indexRange; }
        public NodeSpecifier Node { get; }
        public DataValue Value { get; }
        public ArrayIndexRange IndexRange { get; }
    }

    public class WriteResult
    {
        public WriteResult(StatusCode resultCode, InnerErrorInfo innerErrorInfo) { ResultCode = resultCode; InnerErrorInfo = innerErrorInfo; }
        public StatusCode ResultCode { get; }
        public InnerErrorInfo InnerErrorInfo { get; }
    }

    public class BrowseResult
    {
        public BrowseResult(string nodePath, string name, string label) { NodePath = nodePath; Name = name; Label = label; }
        public string NodePath { get; }
        public string Name { get; }
        public string Label { get; }
    }

    public class SubscriptionId
    {
        public SubscriptionId(uint revisedUpdateRate) { RevisedUpdateRate = revisedUpdateRate; }
        public uint RevisedUpdateRate { get; }
    }

    public class MonitoredItemSpecifier
    {
        public MonitoredItemSpecifier(NodeSpecifier node, AttributeType attributeType, uint clientHandle, uint samplingInterval)
        { Node = node; AttributeType = attributeType; ClientHandle = clientHandle; SamplingInterval = samplingInterval; }
        public NodeSpecifier Node { get; }
        public AttributeType AttributeType { get; }
        public uint ClientHandle { get; }
        public uint SamplingInterval { get; }
    }

    /// <summary>Host handle of one monitored item.</summary>
    public class MonitoredItemId { }

    public class SubscribeResult
    {
        public SubscribeResult(MonitoredItemId monitoredItemId) { MonitoredItemId = monitoredItemId; }
        public MonitoredItemId MonitoredItemId { get; }
    }

    public class UnsubscribeResult { }

    public class ChangeNotificationData
    {
        public ChangeNotificationData(DataValue value, StatusCode statusCode, DateTime sourceTimestamp, DateTime serverTimestamp, uint clientHandle, InnerErrorInfo innerErrorInfo)
        { Value = value; StatusCode = statusCode; SourceTimestamp = sourceTimestamp; ServerTimestamp = serverTimestamp; ClientHandle = clientHandle; InnerErrorInfo = innerErrorInfo; }
        public DataValue Value { get; }
        public StatusCode StatusCode { get; }
        public DateTime SourceTimestamp { get; }
        public DateTime ServerTimestamp { get; }
        public uint ClientHandle { get; }
        public InnerErrorInfo InnerErrorInfo { get; }
    }
}
