using System;

namespace ralnoDex.DataTypes
{
    /// <summary>
    /// Error details of a read, write or notification: a symbolic id and a readable text.
    /// </summary>
    [Serializable]
    public class DiagnosticInformation
    {
        public DiagnosticInformation() { }

        public DiagnosticInformation(string symbolicId, LocalizedText errorText)
        {
            SymbolicId = symbolicId;
            ErrorText = errorText;
        }

        public string SymbolicId { get; set; }

        public LocalizedText ErrorText { get; set; }
    }
}
