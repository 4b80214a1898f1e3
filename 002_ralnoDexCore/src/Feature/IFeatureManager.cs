using ralnoDex.Core.Common;
using ralnoDex.Core.Delegates;
using System;
using System.Collections.Generic;

namespace ralnoDex.Core.Feature
{
    /// <summary>
    /// Feature manager manages subscribe and unsubscribe of list of features.
    /// </summary>
    public interface IFeatureManager : IDisposable
    {
        /// <summary>
        /// Initialize the Feature Manager
        /// </summary>
        /// <returns>Returns true after initialization</returns>
        bool Initialize();

        /// <summary>
        /// Check if a feature set matches the given expression.
        /// </summary>
        /// <param name="expressionString">Boolean string expression.</param>
        /// <returns>true: Matches, false: Mismatch</returns>
        bool IsFeatureSetMatch(string expressionString);

        /// <summary>
        /// Check if a feature is enabled.
        /// </summary>
        /// <param name="name">Name of the feature.</param>
        /// <returns>true: Enabled, false: Disabled</returns>
        bool IsFeatureEnabled(string name);

        /// <summary>
        /// Request features asynchronously to device.
        /// </summary>
        /// <param name="features">List of feature names.</param>
        /// <returns>Subscription ID in string GUID format</returns>
        string Subscribe(List<string > features);

        /// <summary>
        /// Unsubscribe request for features while change of json dynamic parameter or other reasons.
        /// </summary>
        /// <param name="subscriptionId">Subscription ID in string GUID format.</param>
        void Unsubscribe(string subscriptionId);
        /// <summary>
        /// Subscribes every configured feature in the given mode. FeaturesReadComplete fires when
        /// their read finishes.
        /// </summary>
        void SubscribeAll(OperationMode operationMode);

        /// <summary>
        /// Event fires when features read complete from online
        /// </summary>
        event FeaturesReadCompleteDelegate FeaturesReadComplete;

        /// <summary>
        /// Event fires when features value changed
        /// </summary>
        event FeatureValueChangedDelegate FeatureValueChanged;

    }
}
