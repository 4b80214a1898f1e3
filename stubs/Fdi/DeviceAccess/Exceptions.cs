// Stands in for the FDI host's service exceptions (namespace Fdi.DeviceAccess). All are siblings under FdiException,
// as the callers catch them side by side.
using System;

namespace Fdi.DeviceAccess
{
    public abstract class FdiException : Exception
    {
        protected FdiException(string message) : base(message) { }
    }

    public class FdiInvalidNodeException : FdiException { public FdiInvalidNodeException(string message) : base(message) { } }
    public class FdiUnexpectedErrorException : FdiException { public FdiUnexpectedErrorException(string message) : base(message) { } }
    public class FdiServiceResultException : FdiException { public FdiServiceResultException(string message) : base(message) { } }
    public class FdiTimeoutException : FdiException { public FdiTimeoutException(string message) : base(message) { } }
    public class FdiMaxAgeInvalidException : FdiException { public FdiMaxAgeInvalidException(string message) : base(message) { } }
    public class FdiNothingToDoException : FdiException { public FdiNothingToDoException(string message) : base(message) { } }
    public class FdiLockRequiredException : FdiException { public FdiLockRequiredException(string message) : base(message) { } }
    public class FdiInvalidSubscriptionIdException : FdiException { public FdiInvalidSubscriptionIdException(string message) : base(message) { } }
    public class FdiTooManyOperationsException : FdiException { public FdiTooManyOperationsException(string message) : base(message) { } }
    public class FdiTooManySubscriptionsException : FdiException { public FdiTooManySubscriptionsException(string message) : base(message) { } }
}
