// Stands in for the FDI host's interface assembly (namespace Fdi): the shared list, progress and invoke-id types
// that ralnoDex.Service uses. Interfaces and data classes only; the host itself is not part of this.
using System.Collections.Generic;

namespace Fdi
{
    public class FdiList<T> : List<T>
    {
        public FdiList() { }
        public FdiList(IEnumerable<T> items) : base(items) { }
    }

    public class ProgressInfo
    {
        public ProgressInfo(int percentComplete) { PercentComplete = percentComplete; }
        public int PercentComplete { get; }
    }

    /// <summary>Handle of a UI the frame opened.</summary>
    public class InvokeId { }
}
