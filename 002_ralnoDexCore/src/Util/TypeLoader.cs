/*
 * Loads a type by name from an assembly file found through the package. LoadType expects TypeName,
 * AssemblyName and resolves AssemblyName.dll to an absolute path. It loads the file if it exists
 * and looks the type up by full name. Every failure yields null, and most are logged.
 */
#region Namespaces

using System;
using System.IO;
using System.Linq;
using System.Reflection;
using ralnoDex.Core.Log;

#endregion

namespace ralnoDex.Core.Util
{
    /// <summary>
    /// Provides methods to get type information from other dll's.
    /// </summary>
    public class TypeLoader : ITypeLoader
    {
        #region Member

        /// <summary>
        /// DPIPackage reference
        /// </summary>
        public IDPIPackage Package
        {
            get { return _Package; }
        }

        #endregion

        #region Private Variables

        /// <summary>
        /// Protected so derived loaders can log through the same logger.
        /// </summary>
        protected ILogger _Log = null;

        private IDPIPackage _Package = null;        

        #endregion

        #region Constructors

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="package"></param>
        /// <param name="logger"></param>
        public TypeLoader(IDPIPackage package, ILogger logger)
        {
            _Log = logger;
            _Package = package;
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Method to get the type from the path
        /// </summary>
        /// <param name="path">Fully qualified path</param>
        /// <returns></returns>
        public Type LoadType(string path)
        {
            Type requestedType = null;
            if (string.IsNullOrEmpty(path))
            {
                _Log.Error("TypeLoader::LoadType: Load Type failed. path is null or empty.", LogType.Application);
                return requestedType;
            }

            // Exactly one comma is allowed, so an assembly-qualified name with version or culture
            // parts is rejected.
            string[] valueArray = path.Split(new char[] { ',' });
            if (valueArray.Length != 2)
            {
                _Log.Error(string.Format("TypeLoader::LoadType: Load Type failed. Invalid Argument {0}", path), LogType.Application);
                return requestedType;
            }

            // Example: My.Ns.Widget, Widgets gives type My.Ns.Widget and file Widgets.dll.
            string requestedTypeString = valueArray.FirstOrDefault().Trim();
            string assemblyString = valueArray.LastOrDefault().Trim();

            if (string.IsNullOrEmpty(requestedTypeString))
            {
                _Log.Error(string.Format("TypeLoader::LoadType: Load Type failed.Requested Type is null in the input argument {0}", path), LogType.Application);
                return requestedType;
            }

            if (string.IsNullOrEmpty(assemblyString))
            {
                _Log.Error(string.Format("TypeLoader::LoadType: Load Type failed.Requested assembly is null in the input argument {0}", path), LogType.Application);
                return requestedType;
            }

            try
            {
                Assembly requestedAssembly = null;
                // The package decides where the file lives; the name passed is the assembly name
                // plus .dll.
                string assemblyPath = _Package.GetFileAbsoultePath(string.Format("{0}.dll", assemblyString));
                // A missing file leaves the assembly null, so null is returned without a log
                // entry.
                if (File.Exists(assemblyPath))
                {
                    requestedAssembly = Assembly.LoadFrom(assemblyPath);
                }
                
                if (requestedAssembly != null)
                {
                // This overload returns null rather than throwing when the type is absent from the
                // assembly.
                requestedType = requestedAssembly.GetType(requestedTypeString);
                }      
                
            }
            catch (Exception ex)
            {
                // Load or lookup errors, such as a file that is not a valid assembly, are logged
                // and null is returned.
                _Log.Exception(string.Format("TypeLoader::LoadType: Load Type failed for the type {0} from the assembly {1}",requestedTypeString,assemblyString), ex, LogType.Application);
            }
            return requestedType;
        }
        #endregion
    }
}
