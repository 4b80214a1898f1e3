namespace ZenveTor_HART_ImportExportUIP
{
    /// <summary>
    /// Root of the layout file (Configuration_Low.xml / Configuration_High.xml).
    /// </summary>
    public class ImportExport
    {
        public DebugMode DebugMode { get; set; }
    }

    public class DebugMode
    {
        public EnableCompareItem EnableCompareItem { get; set; }
    }

    /// <summary>
    /// Whether the Compare tab is shown.
    /// </summary>
    public class EnableCompareItem
    {
        public bool Visibility { get; set; }
    }

    public class Param { }

    public class Group { }

    public class ParameterGroup { }

    public class BitEnumerationItem { }

    public class Communication { }

    // Templates named by ParameterUITemplate (Parameters.cs).
    public class StringParameter { }

    public class EnumerationParameter { }

    public class BitEnumeration { }

    public class ArithmeticParaMeter { }
}
