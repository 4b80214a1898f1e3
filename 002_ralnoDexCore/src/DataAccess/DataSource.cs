using System;
using System.Collections.Generic;
using System.Threading;
using ralnoDex.Core.Cache;
using ralnoDex.Core.Common;
using ralnoDex.Core.Delegates;
using ralnoDex.Core.Log;
using ralnoDex.Core.Util;
using ralnoDex.DataTypes;
using ralnoDex.DataTypes.DataValues;

namespace ralnoDex.Core.DataAccess
{
    /// <summary>
    /// Base of the online and offline data sources. Begin calls wrap the items in a request that runs
    /// on a thread-pool thread, one request at a time; the subclass's Read or Write completes the
    /// request's operation. Keeps the read cache of the values last read or written.
    /// </summary>
    public abstract class DataSource : IDataSource, ICacheManager
    {
        protected ILogger _Logger;
        protected IDPIContainer _Container;
        protected FDADeviceConfiguration _FDAConfiguration;
        protected ITypeLoader _TypeLoader;

        private readonly Dictionary<string, CacheParameter> _Cache = new Dictionary<string, CacheParameter>();
        private readonly object _RequestLock = new object();

        public event DeviceConfigurationChangeEventDelegate DeviceConfigurtionChanged;

        protected DataSource(IDPIContainer container, ILogger logger)
        {
            _Container = container;
            _Logger = logger;
        }

        /// <summary>
        /// Takes the FDA configuration and the type loader registered in the container.
        /// </summary>
        public virtual bool Initialize(string configFilePath)
        {
            if (_Container == null)
            {
                _Logger.Error("DataSource::Initialize:Container is null, return false", LogType.Application);
                return false;
            }

            _FDAConfiguration = _Container.Resolve<FDADeviceConfiguration>();
            _TypeLoader = _Container.Resolve<ITypeLoader>();
            return true;
        }

        public virtual bool UnInitialize()
        {
            ClearCache();
            return true;
        }

        #region Read / Write
        protected abstract void Read(DPIReadRequest readRequest);

        protected abstract void Write(DPIWriteRequest writeRequest);

        public IAsyncResult BeginRead(OperationContext context, DpiList<ReadSpecifier> itemsToRead, AsyncCallback callback, object asyncState)
        {
            var asyncResult = new DpiAsyncOperation<DpiList<ReadResult>>(callback, asyncState);
            var request = new DPIReadRequest(itemsToRead, context, null, asyncResult);
            Run(request, () => Read(request));
            return asyncResult;
        }

        public DpiList<ReadResult> EndRead(IAsyncResult asyncResult)
        {
            return End<DpiList<ReadResult>>(asyncResult);
        }

        public IAsyncResult BeginWrite(OperationContext context, DpiList<WriteSpecifier> itemsToWrite, AsyncCallback callback, object asyncState)
        {
            var asyncResult = new DpiAsyncOperation<DpiList<WriteResult>>(callback, asyncState);
            var request = new DPIWriteRequest(itemsToWrite, context, null, asyncResult);
            Run(request, () => Write(request));
            return asyncResult;
        }

        public DpiList<WriteResult> EndWrite(IAsyncResult asyncResult)
        {
            return End<DpiList<WriteResult>>(asyncResult);
        }

        /// <summary>
        /// Waits for the operation and gives its result; null for another kind of IAsyncResult.
        /// </summary>
        private static T End<T>(IAsyncResult asyncResult) where T : class
        {
            var operation = asyncResult as DpiAsyncOperation<T>;
            if (operation == null)
            {
                return null;
            }

            operation.AsyncWaitHandle.WaitOne();
            return operation.Result;
        }

        /// <summary>
        /// Marks the operation cancelled; a request that has not started yet then ends with
        /// DpiAsyncOperationCancelledException.
        /// </summary>
        public void Cancel(IAsyncResult asyncResult)
        {
            (asyncResult as DpiAsyncOperation)?.Cancel();
        }

        private void Run(DPIRequest request, Action execute)
        {
            ThreadPool.QueueUserWorkItem(state =>
            {
                lock (_RequestLock)
                {
                    try
                    {
                        request.AsyncResult.ThrowIfCancellationRequested();
                        execute();
                    }
                    catch (Exception e)
                    {
                        _Logger.Exception("DataSource::Run:Request failed", e, LogType.Application);
                        if (!request.AsyncResult.IsCompleted)
                        {
                            request.AsyncResult.HandleException(e);
                        }
                    }
                }
            });
        }

        /// <summary>
        /// One Bad result with a NullValue per named item.
        /// </summary>
        protected DpiList<ReadResult> GetDefaultReadResults(ref DpiList<ReadSpecifier> itemsToRead)
        {
            var results = new DpiList<ReadResult>();
            foreach (ReadSpecifier item in itemsToRead ?? new DpiList<ReadSpecifier>())
            {
                if (item == null || string.IsNullOrEmpty(item.Name))
                {
                    continue;
                }

                results.Add(new ReadResult(new NullValue(), StatusCode.Bad, DateTime.Now, DateTime.Now, new DiagnosticInformation()) { Name = item.Name });
            }

            return results;
        }

        /// <summary>
        /// One Bad result per named item.
        /// </summary>
        protected DpiList<WriteResult> GetDefaultWriteResults(ref DpiList<WriteSpecifier> itemsToWrite)
        {
            var results = new DpiList<WriteResult>();
            foreach (WriteSpecifier item in itemsToWrite ?? new DpiList<WriteSpecifier>())
            {
                if (item == null || string.IsNullOrEmpty(item.Name))
                {
                    continue;
                }

                results.Add(new WriteResult(item.Name, StatusCode.Bad, new DiagnosticInformation()));
            }

            return results;
        }
        #endregion

        #region Cache
        /// <summary>
        /// Fills the results of the cached items with their cached value (Good) and returns the
        /// items to read from the device: those not in the cache and those whose variable
        /// definition is not cacheable.
        /// </summary>
        protected DpiList<ReadSpecifier> ValidateCache(DpiList<ReadSpecifier> itemsToRead, ref DpiList<ReadResult> readResults)
        {
            var unCachedItems = new DpiList<ReadSpecifier>();
            if (itemsToRead == null)
            {
                return unCachedItems;
            }

            foreach (ReadSpecifier item in itemsToRead)
            {
                if (item == null)
                {
                    continue;
                }

                VariableDefinition definition = _FDAConfiguration?.GetVariableDefinition(item.Name);
                CacheParameter cached = GetCacheParameter(item.Name);
                ReadResult result = readResults?.Find(r => r != null && r.Name == item.Name);
                if (definition == null || !definition.IsCacheable || cached == null || result == null)
                {
                    unCachedItems.Add(item);
                    continue;
                }

                result.Value = cached.Value;
                result.StatusCode = StatusCode.Good;
            }

            return unCachedItems;
        }

        /// <summary>
        /// Caches the values of the results that are not bad.
        /// </summary>
        protected void UpdateCacheValues(DpiList<ReadResult> readResults)
        {
            readResults?.ForEach(r =>
            {
                if (r != null && !r.IsStatusBad())
                {
                    SetCacheParameter(r.Name, r.Value);
                }
            });
        }

        protected void UpdateCacheValues(DpiList<WriteSpecifier> writtenItems)
        {
            writtenItems?.ForEach(w =>
            {
                if (w != null)
                {
                    SetCacheParameter(w.Name, w.Value);
                }
            });
        }

        public CacheParameter GetCacheParameter(string name)
        {
            lock (_Cache)
            {
                CacheParameter parameter;
                return name != null && _Cache.TryGetValue(name, out parameter) ? parameter : null;
            }
        }

        public bool SetCacheParameter(string name, DataValue value)
        {
            if (string.IsNullOrEmpty(name) || value == null)
            {
                return false;
            }

            lock (_Cache)
            {
                _Cache[name] = new CacheParameter(value);
            }

            return true;
        }

        public void ClearCache()
        {
            lock (_Cache)
            {
                _Cache.Clear();
            }
        }

        public void ClearCache(List<string> parameters)
        {
            lock (_Cache)
            {
                parameters?.ForEach(p => { if (p != null) _Cache.Remove(p); });
            }
        }
        #endregion

        #region Groups
        /// <summary>
        /// The FDA upload items, grouped by the command that reads them.
        /// </summary>
        public virtual Dictionary<string, List<string>> GetUploadItemsInChronologicalOrder()
        {
            return GroupVariablesByCommand(_FDAConfiguration?.GetUploadItems(), Operations.Read);
        }

        /// <summary>
        /// The FDA download items, grouped by the command that writes them.
        /// </summary>
        public virtual Dictionary<string, List<string>> GetDownloadItemsInChronologicalOrder()
        {
            return GroupVariablesByCommand(_FDAConfiguration?.GetDownloadItems(), Operations.Write);
        }

        /// <summary>
        /// The online source groups the items by its commands; the base has none.
        /// </summary>
        public virtual Dictionary<string, List<string>> GroupVariablesByCommand(List<ReadSpecifier> itemCollection, Operations operation)
        {
            return null;
        }
        #endregion

        /// <summary>
        /// Hook of the device's configuration change counter; the online source polls it.
        /// </summary>
        protected virtual void SendChangeCounterRequest()
        {
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                ClearCache();
            }
        }
    }
}
