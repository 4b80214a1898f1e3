/*
 * Backs IDPIPackage with an in-memory map for tests: text reads come from Files, and assembly
 * paths resolve against the current AppDomain, while stream and binary reads throw
 * NotSupportedException.
 */
using System;
using System.Collections.Generic;
using System.IO;
using ralnoDex.Core;

namespace ralnoDex.Tests
{
    /// <summary>Test helper: package files as strings; an assembly is the one already loaded (for the TypeLoader).</summary>
    internal class StringPackage : IDPIPackage
    {
        public readonly Dictionary<string, string> Files = new Dictionary<string, string>();
        public string AppplicationPath => Path.GetDirectoryName(typeof(StringPackage).Assembly.Location);
        /// <summary>
        /// An exact, case-sensitive match of simple name plus ".dll", so "X.dll" finds a loaded
        /// assembly named X; otherwise null.
        /// </summary>
        public string GetFileAbsoultePath(string relativePath) =>
            Array.Find(AppDomain.CurrentDomain.GetAssemblies(), a => a.GetName().Name + ".dll" == relativePath)?.Location;
        public StreamReader GetFileStreamReader(string relativePath) => throw new NotSupportedException();
        public Stream GetFileStream(string relativePath) => throw new NotSupportedException();
        /// <summary>
        /// Unregistered paths return null instead of throwing.
        /// </summary>
        public string GetFileContent(string relativePath) => Files.TryGetValue(relativePath, out string text) ? text : null;
        public byte[] GetFileBinaryData(string relationPath) => throw new NotSupportedException();
        public bool Load() => true;
        public void Dispose() { }
    }
}
