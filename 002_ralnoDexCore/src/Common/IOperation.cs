/*
 * A named, disposable operation run by Execute, which returns a bool.
 */
using System;

namespace ralnoDex.Core.Common
{
    public interface IOperation : IDisposable
    {
        string Name { get; }

        bool Execute();
    }
}
