/*
 * Per-operation settings holder. The retry count defaults to 3, the priority to Priorities.Medium,
 * and the operation mode to its type's default value. The setters accept any value without checks,
 * so a zero or negative retry count is stored as given.
 */
namespace ralnoDex.Core.Common
{
    public class OperationContext
    {
        private OperationMode _OperationMode;
        private int _NumberOfRetry = 3;
        private Priorities _priority = Priorities.Medium;

        public int NumberOfRetry
        {
            get { return _NumberOfRetry; }
            set { _NumberOfRetry = value; }
        }

        public Priorities Priority
        {
            get { return _priority; }
            set { _priority = value; }
        }

        public OperationMode OperationMode
        {
            get{return this._OperationMode;}
            set { this._OperationMode = value; }
        }
    }
}
