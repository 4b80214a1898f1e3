using System;
using ralnoDex.Core.Common;
using ralnoDex.Core.Util;

namespace ralnoDex.Core.DataAccess
{
    /// <summary>
    /// One request to a data source with its context and the operation it completes. Requests
    /// order by the priority of their context (Critical first).
    /// </summary>
    public abstract class DPIRequest : IComparable<DPIRequest>
    {
        public OperationContext Context { get; protected set; }

        public DpiAsyncOperation AsyncResult { get; protected set; }

        public int CompareTo(DPIRequest other)
        {
            if (other == null)
            {
                return -1;
            }

            Priorities own = Context == null ? Priorities.None : Context.Priority;
            Priorities others = other.Context == null ? Priorities.None : other.Context.Priority;
            return own.CompareTo(others);
        }
    }
}
