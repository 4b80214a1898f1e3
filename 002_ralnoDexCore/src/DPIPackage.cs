/*
 * Loads a package assembly from a folder, rejecting it unless its public key token matches the
 * expected one, then serves its embedded resources as streams, readers, text or bytes.
 * AssemblyPackageInformation supplies the name, folder and token. Load must succeed before any
 * resource getter works, because they all go through GetResourcePath, which logs and returns an
 * empty path while the assembly is unset. Failures are logged rather than thrown. They show up as
 * null, an empty string or false, depending on the method.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;

using ralnoDex.Core.Log;

namespace ralnoDex.Core
{
    /// <summary>
    /// Read-only set of values fixed at construction: Name plus ".dll" gives the assembly file name
    /// inside Path, and PublicKeyToken is the hex string the loaded assembly must carry.
    /// </summary>
    public class AssemblyPackageInformation
    {
        private string _Name = string.Empty;
        public string Name
        {
            get => _Name;
        }

        private string _Version = string.Empty;
        public string Version
        {
            get => _Version;
        }

        private string _PublicKeyToken = string.Empty;
        public string PublicKeyToken
        {
            get => _PublicKeyToken;
        }

        private string _Path = string.Empty;
        public string Path
        {
            get => _Path;
        }


        public AssemblyPackageInformation(string name, string version, string publicKeyToken, string path)
        {
            _Name = name;
            _Version = version;
            _PublicKeyToken = publicKeyToken;
            _Path = path;
        }
    }

    public class DPIPackage:IDPIPackage,IDisposable
    {
        private AssemblyPackageInformation _PackageInfo = null;

        private Assembly _PackageAssembly = null;

        protected ILogger _Log = null;

        public DPIPackage(AssemblyPackageInformation packageInfo, ILogger logger)
        {
            _Log = logger;

            _PackageInfo = packageInfo;
        }

        /// <summary>
        /// Returns false, with an error logged, when LoadPackageAssembly rejects or fails to load
        /// the file.
        /// </summary>
        public bool Load()
        {
            bool status = true;

            status &= LoadPackageAssembly();

            if (!status)
            {
                _Log.Error("DPIPackage:Load. Failed to load Package Assembly.", LogType.Application);
            }
            else
            {
                _Log.Debug("DPIPackage:Load. Package assembly and dependent assemblies are loaded successfully.", LogType.Application);
            }

            return status;
        }

        /// <summary>
        /// Resolves a path relative to the package folder on disk, not an embedded resource.
        /// </summary>
        public string GetFileAbsoultePath(string resourcePath)
        {
            if (string.IsNullOrEmpty(resourcePath))
            {
                _Log.Error("DPIPackage:GetFileAbsoultePath. requested resource name is empty.", LogType.Application);
                // Empty or null input falls back to the package folder itself.
                return _PackageInfo.Path;
            }
            else
            {
                // A leading backslash makes the second argument rooted, and Path.Combine would
                // then drop the package folder. Trimming turns "\\data\\a.txt" with folder
                // "C:\\pkg" into "C:\\pkg\\data\\a.txt".
                if(resourcePath.StartsWith("\\"))
                {
                    resourcePath = resourcePath.TrimStart('\\');
                }
                            
                return Path.Combine(_PackageInfo.Path, resourcePath);

            }
        }

        /// <summary>
        /// Search for the resource path.
        /// </summary>
        /// <param name="resourceName">Resource name</param>
        /// <returns>Resource path or string.empty </returns>
        private string GetResourcePath(string resourceName)
        {
            string filePath = string.Empty;

            if (_PackageAssembly != null)
            {
                string[] manifestResourceNames = _PackageAssembly.GetManifestResourceNames();

                if (manifestResourceNames == null)
                {
                    _Log.Error(string.Format("DPIPackage::GetFilePath: No resources are found in the loaded assembly {0}", _PackageAssembly.FullName), LogType.Application);
                    return filePath;
                }

                // Prefixing a dot makes "config.xml" match "Pkg.Resources.config.xml" as a name
                // segment; the first manifest name that contains it, in array order, wins.
                resourceName = string.Format(".{0}", resourceName);

                filePath = manifestResourceNames.Where(p => p.Contains(resourceName)).FirstOrDefault();
                if (string.IsNullOrEmpty(filePath))
                {
                    _Log.Error(string.Format("DPIPackage::GetFilePath: Resource {0} is not found in package assembly {1}", resourceName, _PackageAssembly.FullName), LogType.Application);
                    return filePath;
                }
            }
            else
            {
                _Log.Error(string.Format("DPIPackage::GetFilePath: Unable to load resource {0}. Package assembly is null.", resourceName), LogType.Application);
            }

            return filePath;
        }


        public StreamReader GetFileStreamReader(string resourceName)
        {
            StreamReader streamReader = null;

            // Disposing the returned reader also disposes this stream; a null stream yields a null
            // reader.
            Stream stream = GetFileStream(resourceName);

            if (stream != null)
            {
                streamReader = new StreamReader(stream);
            }
            else
            {
                _Log.Error(string.Format("DPIPackage::GetFileStreamReader: Unable to get the stream reader for the resource {0}", resourceName), LogType.Application);
            }

            return streamReader;
        }


        public Stream GetFileStream(string resourceName)
        {

            Stream resourceStream = null;

            string filePath = GetResourcePath(resourceName);

            // An empty path covers both a missing resource and an assembly that was never loaded.
            if (!string.IsNullOrEmpty(filePath))
            {
                try
                {

                    // Any exception from the lookup is logged and the method returns null.
                    resourceStream = _PackageAssembly.GetManifestResourceStream(filePath);

                }
                catch (Exception ex)
                {
                    _Log.Error(string.Format("DPIPackage::GetFileStream. Failed to get the stream for the resource {0}. Exception details --> {1}", resourceName, ex.Message), LogType.Application);
                }
            }
            else
            {
                _Log.Error(string.Format("DPIPackage::GetFileStream. Unable to get {0} resource stream", resourceName), LogType.Application);
            }

            return resourceStream;
        }


        public string GetFileContent(string resourceName)
        {
            string fileContent = string.Empty;

            // A using block accepts a null reader, so the failure branch needs no separate guard,
            // and it returns an empty string rather than null.
            using (StreamReader sr = GetFileStreamReader(resourceName))
            {
                if (sr != null)
                {
                    fileContent = sr.ReadToEnd();
                }
                else
                {
                    _Log.Error(string.Format("DPIPackage::GetFileContent. Unable to get {0} resource content", resourceName), LogType.Application);
                }

            }

            return fileContent;

        }

        /// <summary>
        /// Unlike GetFileContent, this returns null on failure.
        /// </summary>
        public byte[] GetFileBinaryData(string resourceName)
        {
            byte[] binaryData = null;
            Stream input = GetFileStream(resourceName);

            if (input == null)
            {
                _Log.Error(string.Format("DPIPackage::GetFileBinaryData: Failed to get Stream object for the resource {0}", resourceName), LogType.Application);
                return binaryData;
            }

            // Copies the stream in 16 KB chunks into memory. A 40 KB resource takes three reads of
            // 16, 16 and 8 KB before Read returns 0 and ends the loop.
            byte[] buffer = new byte[16 * 1024];
            using (MemoryStream ms = new MemoryStream())
            {
                int read = 0;

                while ((read = input.Read(buffer, 0, buffer.Length)) > 0)
                {
                    ms.Write(buffer, 0, read);
                }

                // ToArray is taken before the memory stream is closed.
                binaryData = ms.ToArray();
                ms.Close();
                input.Close();
                input.Dispose();
            }

            return binaryData;
        }

        public string AppplicationPath
        {
            get
            {
                return _PackageInfo.Path;
            }
        }

        /// <summary>
        /// Create the Package instance using Assembly.
        /// </summary>
        /// <remarks>Use the public key token to check the assembly incompatibility</remarks>
        /// <returns>True:False</returns>
        private bool LoadPackageAssembly()
        {
            // Checks the file exists first, so a missing file is reported plainly instead of as an
            // exception from GetAssemblyName.
            string assemblyPath = Path.Combine(_PackageInfo.Path, _PackageInfo.Name + ".dll");
            if (!File.Exists(assemblyPath))
            {
                _Log.Error(string.Format("DPIPackage::LoadPackageAssembly: File not found in the path {0}", assemblyPath), LogType.Application);
                return false;
            }

            AssemblyName packageAssemblyInfo = null;

            try
            {
                // Reads only the assembly's identity from the file without loading it, so the
                // token can be checked before any code is loaded.
                packageAssemblyInfo = AssemblyName.GetAssemblyName(assemblyPath);
            }
            catch (Exception ex)
            {
                _Log.Error(string.Format("DPIPackage::LoadPackageAssembly: Package Assembly load failed. Unable to get Package Assembly Information. Exception details {0} ", ex.Message), LogType.Application);
                return false;
            }

            if (packageAssemblyInfo == null)
            {
                _Log.Error(string.Format("DPIPackage::LoadPackageAssembly: Package Assembly load failed. Unable to get Package Assembly Information."), LogType.Application);
                return false;
            }

           
            // BitConverter gives hyphenated hex such as "B7-7A"; removing the hyphens gives
            // "B77A", and the comparison below ignores case.
            byte[] array = packageAssemblyInfo.GetPublicKeyToken();
            string key = BitConverter.ToString(array);
            key = key.Replace("-", string.Empty);
            
            if (key.ToLower() != _PackageInfo.PublicKeyToken.ToLower())
            {
                _Log.Error("Config Assembly : Public Key Tokens are not matching " + key + " AND " + _PackageInfo.PublicKeyToken, LogType.Application);
                return false;
            }
            
            try
            {
                // The assembly is kept only when the token matches and LoadFrom succeeds; any
                // earlier return leaves the field null.
                _PackageAssembly = Assembly.LoadFrom(assemblyPath);
            }
            catch (Exception ex)
            {
                _Log.Error(string.Format("DPIPackage::LoadPackageAssembly: Package Assembly load failed. Unable to load package assembly. Exception details {0} ", ex.Message), LogType.Application);
                return false;
            }

            _Log.Debug(string.Format("DPIPackage::LoadPackageAssembly: Package Assembly loaded successfully "), LogType.Application);
            return true;
        }

        public void Dispose()
        {
            Dispose(true);
        }

        /// <summary>
        /// Only drops the references. The assembly stays loaded in the process, and after this,
        /// members that read the package info will throw, so call nothing else on the instance.
        /// </summary>
        public virtual void Dispose(bool disposable)
        {
            if (disposable)
            {
                _PackageAssembly = null;
                _PackageInfo = null;
            }
        }
    }
}
