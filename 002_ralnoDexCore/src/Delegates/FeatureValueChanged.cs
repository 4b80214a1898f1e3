namespace ralnoDex.Core.Delegates
{
    /// <summary>
    /// Represents the method responsible for handling FeatureValueChanged event.
    /// </summary>
    public delegate void FeatureValueChangedDelegate(string featureName);
}
