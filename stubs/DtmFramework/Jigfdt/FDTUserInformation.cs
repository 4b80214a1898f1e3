// Stands in for the FDT 1.x interface types (Jigfdt.fdt100) that describe the logged-in FDT user and their level.
namespace Jigfdt.fdt100
{
    public class FDTUserInformation
    {
        public FDTUserLevel UserLevel { get; set; }
    }

    /// <summary>Level names as the FDT frame reports them.</summary>
    public enum FDTUserLevel
    {
        observer,
        @operator,
        maintenance,
        planningEngineer,
        Administrator
    }
}
