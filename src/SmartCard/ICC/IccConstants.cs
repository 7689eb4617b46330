namespace Calbevex.SmartCard.ICC
{
    public static class IccConstants
    {
        /// <summary>
        /// With the default F and D, one bit lasts 372 / 1 = 372 clock cycles. Entries 0 and 1 of
        /// FiForFI both use Fd.
        /// </summary>
        public const int Fd = 372;          // Default F parameter.
        public const int Dd = 1;            // Default D parameter.

        public const int UseMaxClock = 255; // Signals SDSPSetIccClockDivisorLimit to choose
                                            // the maximum supported clock rate.

        public const int OnePointEightVolts = 1800;
        public const int ThreeVolts = 3000;
        public const int FiveVolts = 5000;

        public const int UseOriginalCLA = 0xFFFF; // Tells SendApduCommandEx to use the CLA in
                                                  // the APDU 'as is' without masking the
                                                  // secure messaging bits encoding into it.

        public static readonly int[] FiForFI = new int[] {  Fd, Fd, 558, 744,
                                                    1116, 1488, 1860, 0,
                                                    0, 512, 768, 1024,
                                                    1536, 2048, 0, 0 }; // Per ISO7816-3:2006
        /// <summary>
        /// Both tables are indexed by a 4-bit nibble and hold 16 entries. A zero marks an index
        /// with no factor, so check for it before using it as a divisor. For example, FI 2 gives
        /// 558 and DI 3 gives 4.
        /// </summary>
        public static readonly int[] DiForDI = new int[] {  0, Dd,  2,  4,
                                                    8, 16, 32,  0,
                                                    12, 20,  0,  0,
                                                    0, 0, 0, 0 }; // Per ISO7816-3:2006
    }
}
