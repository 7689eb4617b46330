namespace Calbevex.SmartCard.ICC
{
    /// <summary>
    /// The numeric values are fixed and not sequential, so keep them when reordering members.
    /// </summary>
    public enum ChipState
    {
        NotPresent = 1,
        Present = 2,
        IsReset = 3,
        Complete = 4,
        Unknown = 16,           // The PPR1 cannot be used to indicate that the "chip state"
                                // is unknown. This is a general error state returned by a
                                // DLL call. See SDSMGetLastError() in the Verifone Portable SDK.
        AcceptorNotPresent = 15,
        Error = 0xFFFF,
    }
}
