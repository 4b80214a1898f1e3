using System;
using System.IO;

namespace ralnoDex.Core
{
    /// <summary>
    /// Access to files inside the device image package. Every path is relative to the package
    /// folder. Call Load before reading files, because it selects the configuration and culture
    /// resources.
    /// </summary>
    public interface IDPIPackage : IDisposable
    {
        /// <summary>
        /// Gets the absolute path of the application
        /// </summary>
        string AppplicationPath { get; }

        /// <summary>
        /// To get the deviceimage package path
        /// </summary>
        /// <param name="relativePath">Specifies the path of the file from deviceimagepackage folder.</param>
        /// <returns>string - Returns the device image package full path.</returns>
        string GetFileAbsoultePath(string relativePath);

        /// <summary>
        /// To get the file stream reader for the given path
        /// </summary>
        /// <param name="relativePath">Specifies the file path from the deviceimage package folder.</param>
        /// <returns>StreamReader - Returns the file path stream reader.</returns>
        StreamReader GetFileStreamReader(string relativePath);

        /// <summary>
        /// To get the file stream for the given path
        /// </summary>
        /// <param name="relativePath">Specifies the file path from the deviceimage package folder.</param>
        /// <returns>Stream - Returns the file path stream.</returns>
        Stream GetFileStream(string relativePath);

        /// <summary>
        /// To get the file content for the given path
        /// </summary>
        /// <param name="relativePath">Specifies the file path from the deviceimage package folder.</param>
        /// <returns>string - Returns the file path content.</returns>
        string GetFileContent(string relativePath);

        /// <summary>
        /// To get the file binary data for the given path
        /// </summary>
        /// <param name="relationPath">Specifies the file path from the deviceimage package folder.</param>
        /// <returns>string - Returns the file path content.</returns>
        byte[] GetFileBinaryData(string relationPath);

        /// <summary>
        /// To load the device image package, to load particular configuration file, language.
        /// </summary>
        /// <returns>true: Load the default, selected culture resources,
        /// false : If Load Fails</returns>
        bool Load();

    }
}
