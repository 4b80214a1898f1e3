using System;
using System.IO;
using ralnoDex.Core.Util;
using Xunit;
using ZenveTor_HART_ImportExportUIP;

namespace ralnoDex.Tests
{
    public class ImportExportTests
    {
        /// <summary>
        /// The import/export start-up deserialises one of the layout files copied beside the 004 assembly (here: the test output)
        /// and reads the Compare tab setting from it; a file that fails leaves the layout null.
        /// </summary>
        [Theory]
        [InlineData("Configuration_Low.xml")]
        [InlineData("Configuration_High.xml")]
        public void LayoutFileBesideAssemblyDeserialises(string file)
        {
            string path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, file);

            ImportExport layout = Serializer<ImportExport>.Deserialize(File.ReadAllText(path));

            Assert.False(layout.DebugMode.EnableCompareItem.Visibility);
        }
    }
}
