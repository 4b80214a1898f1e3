/*
 * Typed lookups over a loaded device configuration: each method fetches one fixed section by name
 * through the inherited GetSection, then reads or filters that section's children. Failures such
 * as an empty argument or a missing section are logged through _Log rather than thrown. They are
 * answered with null, or with an empty list for the upload and download lookups. Sections must
 * already be loaded into the base Configuration before these methods find anything.
 */
using System.Linq;
using ralnoDex.Core.Configuration;
using ralnoDex.Core.Log;
using ralnoDex.Core.Util;
using ralnoDex.DataTypes;

namespace ralnoDex.Core.Common
{
    public class FDADeviceConfiguration : Configuration.Configuration

    {
        // Sections
        private readonly string _EnumerationSection = "enumerationSection";
        private readonly string _VariableSection = "variableSection";
        private readonly string _UploadSection = "uploadSection";
        private readonly string _DownloadSection = "downloadSection";
        private readonly string _PrintSection = "printSection";

        public FDADeviceConfiguration(ITypeLoader typeLoader, ILogger logger) : base(typeLoader, logger)
        {
            _Log = logger;
        }

        /// <summary>
        /// Returns null without a log entry when the section exists but has no element with this
        /// name, or when that element is not a VariableDefinition. Only the empty-name and
        /// missing-section cases are logged.
        /// </summary>
        public VariableDefinition GetVariableDefinition(string name)
        {
            VariableDefinition variableDefinition = null;
            if (string.IsNullOrEmpty(name))
            {
                _Log.Error("FDADeviceConfiguration :: GetVariableDefinition : Failed to get DataItem Tag: Argument is null", LogType.Application);
                return variableDefinition;
            }
            Section section = GetSection(_VariableSection);
            if (section != null)
            {
                variableDefinition = section.GetElement(name) as VariableDefinition;
            }
            else
            {
                _Log.Error(string.Format("FDADeviceConfiguration :: GetVariableDefinition : Failed to get DataItem Tag for {0}, DataItemSection is null", name), LogType.Application);
            }

            return variableDefinition;
        }

        /// <summary>
        /// Logs and returns null for an empty name, a missing enumeration section or an unknown
        /// name. An element that exists but is not an EnumerationDefinition also yields null, but
        /// without a log entry.
        /// </summary>
        public EnumerationDefinition GetEnumeration(string name)
        {
            if (string.IsNullOrEmpty(name))
            {
                _Log.Error("FDADeviceConfiguration :: GetEnumeration : Failed to get an Enumeration, Argument is null", LogType.Application);
                return null;
            }

            Section enumerationSection = GetSection(_EnumerationSection);
            if (enumerationSection == null)
            {
                _Log.Error(string.Format("FDADeviceConfiguration :: GetEnumeration : Failed to get an Enumeration {0}, EnumerationSection is null", name), LogType.Application);
                return null;
            }

            IConfigurationElement element = enumerationSection.GetElement(name);
            if (element == null)
            {
                _Log.Error(string.Format("FDADeviceConfiguration :: GetEnumeration : Failed to get an Enumeration {0} from enumeration Section", name), LogType.Application);
                return null;
            }

            return element as EnumerationDefinition;
        }

        /// <summary>
        /// Builds one ReadSpecifier per non-null child of the upload section, keyed by the child's
        /// Name and kept in child order. A missing section gives an empty list rather than null, so
        /// callers can iterate the result without a null check.
        /// </summary>
        public DpiList<ReadSpecifier> GetUploadItems()
        {
            DpiList<ReadSpecifier> uploadItems = new DpiList<ReadSpecifier>();
            Section uploadSection = GetSection(_UploadSection);
            if (uploadSection == null)
            {
				_Log.Error("FDADeviceConfiguration::GetUploadItems: Unable to get uploadItems,upload section is not defined in FDA Configuration xml", LogType.Application);
                return uploadItems;
            }

            foreach (ConfigurationElement element in uploadSection.Children)
            {
                if (element == null)
                    continue;
                uploadItems.Add(new ReadSpecifier(element.Name));
            }

            return uploadItems;
        }

        /// <summary>
        /// Same shape as GetUploadItems, over the download section: a missing section is logged and
        /// gives an empty list, and null children are skipped.
        /// </summary>
        public DpiList<ReadSpecifier> GetDownloadItems()
        {
            DpiList<ReadSpecifier> downloadItems = new DpiList<ReadSpecifier>();
            Section downloadSection = GetSection(_DownloadSection);
            if (downloadSection == null)
            {
				_Log.Error("FDADeviceConfiguration::GetDownloadItems: Failed to get the items for Download, downloadSection is not defined is not defined in FDA Configuration xml", LogType.Application);
                return downloadItems;
            }

            foreach (ConfigurationElement element in downloadSection.Children)
            {
                if (element == null)
                    continue;
                downloadItems.Add(new ReadSpecifier(element.Name));
            }

            return downloadItems;
        }

        /// <summary>
        /// Returns the first child of the print section that is a PrintDefinition whose ID equals
        /// groupName by ordinal string comparison. For example, children with IDs A, B and B return
        /// the first B. A missing section, a section without children, or no match is logged and
        /// returns null.
        /// </summary>
        public PrintDefinition GetPrintDefinition(string groupName)
        {
            PrintDefinition printDefinition = null;
            Section printSection = GetSection(_PrintSection);
            if (printSection == null || printSection.Children == null)
            {
                _Log.Error(string.Format("{0}{1}{2}", "FDADeviceConfiguration::GetPrintMenuDefinition: Failed to get Get PrintMenuDefinition for the Name ", groupName, ", unable to get print section"), LogType.Application);
                return printDefinition;
            }
            
            printDefinition = printSection.Children.FirstOrDefault(g => g is PrintDefinition && (g as PrintDefinition).ID == groupName)
                as PrintDefinition;

            if (printDefinition == null)
            {
				_Log.Error(string.Format("{0}{1}{2}", "FDADeviceConfiguration::GetPrintMenuDefinition: Unable to get Print Group Definition for the Name ", groupName, ", returning null"), LogType.Application);
            }
            return printDefinition;
        }

    }
}
