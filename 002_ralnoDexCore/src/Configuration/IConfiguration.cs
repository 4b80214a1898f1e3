/*
 * Holds named sections that can be added, found, tested and removed by object or name, loads them
 * from a path, and exposes a type loader.
 */
using System;
using ralnoDex.Core.Util;

namespace ralnoDex.Core.Configuration
{
    public interface IConfiguration : IDisposable
    {
        bool AddSection(Section section);
        Section GetSection(string sectionName);
        bool HasSection(string sectionName);
        bool RemoveSection(Section section);
        bool RemoveSection(string sectionName);
        bool Load(string path);
        ITypeLoader TypeLoader { get; }
    }
}
