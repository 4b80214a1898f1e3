using ralnoDex.Core.Delegates;
using ralnoDex.DataTypes;
using System;

namespace ralnoDex.Core.Feature
{
    /// <summary>
    /// Feature interface holds data feature.
    /// </summary>
    public interface IFeature : IDisposable
    {
        /// <summary>
        /// Gets the name of the Feature
        /// </summary>
        string Name { get; }

        /// <summary>
        /// Evaluate the feature value asynchronously from device.
        /// </summary>
        /// <param name="name">Dynamic parameter name for variables expansion.</param>
        /// <returns>Returns the feature value as boolean.</returns>
        bool IsFeatureEnabled(string name);

        /// <summary>
        /// Update the feature with the new values while dynamic, periodic and other parameter change.
        /// </summary>
        /// <param name="readResults">Read result received from UI with variables.</param>
        void UpdateFeatureValues(DpiList<ReadResult> readResults);

        /// <summary>
        /// Get registered feature items from configuration
        /// </summary>
        /// <returns>Returns the DpiList of ReadSpecifier</returns> 
        DpiList<ReadSpecifier> GetFeatureItems();

        /// <summary>
        /// Event for feature value changed
        /// </summary>
        event FeatureValueChangedDelegate FeatureValueChanged;
    }
}
