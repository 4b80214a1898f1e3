/*
 * Parameterless handler type for the IFeatureManager.FeaturesReadComplete event.
 */
namespace ralnoDex.Core.Delegates
{
    public delegate void FeaturesReadCompleteDelegate();
}
