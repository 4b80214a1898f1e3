/*
 * Checks that the device configuration loader turns XML sections into typed definition objects,
 * keeps defaults where attributes are missing or cannot be parsed, and reads sections that sit
 * next to each other. Each test passes only its section XML to Load. Load wraps that XML in a
 * shared header that declares the four section handlers and the type table mapping element names
 * such as Variable or EnumItem to definition classes. The data source tests also call Load to
 * configure their test source, so its header and signature are shared.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using ralnoDex.Core;
using ralnoDex.Core.Common;
using ralnoDex.Core.Configuration;
using ralnoDex.Core.Log;
using ralnoDex.Core.Util;
using Xunit;

namespace ralnoDex.Tests
{
    public class CoreConfigurationTests
    {
        /// <summary>
        /// The header is left open: Load appends the test's sections and the closing configuration
        /// tag. The typeSection maps element names to the classes the loader creates, and the test
        /// checks that an element with no entry, such as Group, comes back as a plain
        /// ConfigurationElement.
        /// </summary>
        private const string Header = @"<configuration>
  <configSections>
    <section name='typeSection' type='ralnoDex.Core.Configuration.ConfigurationElementTypeSection, ralnoDex.Core'/>
    <section name='variableSection' type='ralnoDex.Core.Configuration.ConfigurationElementSection, ralnoDex.Core'/>
    <section name='enumerationSection' type='ralnoDex.Core.Configuration.ConfigurationElementSection, ralnoDex.Core'/>
    <section name='uploadSection' type='ralnoDex.Core.Configuration.ConfigurationElementSection, ralnoDex.Core'/>
  </configSections>
  <typeSection>
    <add name='Variable' typeof='type' type='ralnoDex.Core.Common.VariableDefinition, ralnoDex.Core' insertAtEnd='true'/>
    <add name='Subscription' typeof='type' type='ralnoDex.Core.Common.SubscriptionDefinition, ralnoDex.Core'/>
    <add name='Compare' typeof='type' type='ralnoDex.Core.Common.ComparisonExpressionDefinition, ralnoDex.Core'/>
    <add name='Enumeration' typeof='type' type='ralnoDex.Core.Common.EnumerationDefinition, ralnoDex.Core'/>
    <add name='EnumItem' typeof='type' type='ralnoDex.Core.Common.EnumItemDefinition, ralnoDex.Core'/>
  </typeSection>
";

        /// <summary>
        /// Reads fda.xml from an in-memory package and writes the log under the temp directory.
        /// Asserting that Load returned true makes a parse failure fail the calling test here
        /// rather than later as a null lookup.
        /// </summary>
        internal static FDADeviceConfiguration Load(string sections)
        {
            var package = new StringPackage();
            package.Files["fda.xml"] = Header + sections + "</configuration>";
            ILogger log = new Logger("CoreConfigurationTests", Path.GetTempPath());
            var configuration = new FDADeviceConfiguration(new TypeLoader(package, log), log);
            Assert.True(configuration.Load("fda.xml"));
            return configuration;
        }

        [Fact]
        public void Load_FillsDefinitionsOfEachPropertyTypeAndNestsByDepth()
        {
            // The XML covers each property kind: string, int, bool, a long above the int range
            // (5000000000), a float, and a string whose &gt; entity must decode to "x > 1". Group
            // nests an EnumItem one level deeper so parent linkage can be checked.
            FDADeviceConfiguration configuration = Load(@"
  <variableSection>
    <Variable name='PV' dataType='Float' length='4' isCacheable='true' expiry='5000000000' access='ReadWrite'/>
    <Subscription publishingInterval='0.5' updateOnce='true'/>
    <Compare name='C' preCondition='x &gt; 1'/>
  </variableSection>
  <enumerationSection>
    <Enumeration name='Units'>
      <EnumItem name='mA' value='39' visible='true'/>
      <Group><EnumItem name='V' value='58'/></Group>
    </Enumeration>
  </enumerationSection>
  <uploadSection><Item name='PV'/><Item name='SV'/></uploadSection>
");
            VariableDefinition pv = configuration.GetVariableDefinition("PV");
            // An expiry of 5000000000 exceeds int.MaxValue (2147483647), so the expected value is
            // written as a long.
            Assert.Equal(("Float", 4, true, 5000000000L, "ReadWrite"), (pv.DataType, pv.Length, pv.IsCacheable, pv.Expiry, pv.Access));

            Section variables = configuration.GetSection("variableSection");
            var subscription = (SubscriptionDefinition)variables.GetElement("Subscription");
            Assert.Equal((0.5f, true), (subscription.PublishingInterval, subscription.UpdateOnce));
            Assert.Equal("x > 1", ((ComparisonExpressionDefinition)variables.GetElement("C")).PreCondition);

            EnumerationDefinition units = configuration.GetEnumeration("Units");
            Assert.Equal("39", ((EnumItemDefinition)units.GetElement("mA")).Value);
            // Group has no typeSection entry, so it is created as a plain ConfigurationElement
            // whose parent is the enumeration itself, yet its child V is still built as an
            // EnumItemDefinition.
            IConfigurationElement group = units.GetElement("Group");
            Assert.Equal(typeof(ConfigurationElement), group.GetType());
            Assert.Same(units, group.Parent);
            Assert.IsType<EnumItemDefinition>(group.GetElement("V"));

            // Upload items come back in document order, PV before SV.
            Assert.Equal(new[] { "PV", "SV" }, configuration.GetUploadItems().Select(r => r.Name));
            // RemoveSection returns true for a section that is present, and afterwards HasSection
            // reports it gone.
            Assert.True(configuration.RemoveSection("uploadSection"));
            Assert.False(configuration.HasSection("uploadSection"));
        }

        /// <summary>
        /// Both cases must give the same defaults: Length 0, Expiry -1 and Source "Application".
        /// The second case has non-numeric text for length and a 20-digit expiry, beyond long's
        /// 19-digit maximum, so bad numbers are ignored instead of failing the load. Access is
        /// still taken from the attribute.
        /// </summary>
        [Theory]
        [InlineData("<Variable name='PV' access='Read'/>")]
        [InlineData("<Variable name='PV' length='four' expiry='99999999999999999999' access='Read'/>")]
        public void Load_KeepsDefaultsForMissingOrBadNumbers(string variable)
        {
            FDADeviceConfiguration configuration = Load("<variableSection>" + variable + "</variableSection>");
            VariableDefinition pv = configuration.GetVariableDefinition("PV");
            Assert.Equal((0, -1L, "Read", "Application"), (pv.Length, pv.Expiry, pv.Access, pv.Source));
        }

        [Fact]
        public void Load_ReadsASectionThatDirectlyFollowsAnother()
        {
            // There is no whitespace between the closing variableSection tag and the next opening
            // tag.
            FDADeviceConfiguration configuration = Load("<variableSection><Variable name='PV'/></variableSection><enumerationSection><Enumeration name='Units'/></enumerationSection>");
            Assert.NotNull(configuration.GetVariableDefinition("PV"));
            Assert.NotNull(configuration.GetEnumeration("Units"));
        }
    }
}
