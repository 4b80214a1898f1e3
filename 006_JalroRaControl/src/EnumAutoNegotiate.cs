namespace JalroRa.Control
{
    /// <summary>
    /// Device values of a port's autonegotiation parameter.
    /// </summary>
    public enum EnumAutoNegotiate
    {
        Failure = 0,
        Disabled = 1,
        Enabled = 2
    }
}
