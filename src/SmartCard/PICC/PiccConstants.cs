namespace Calbevex.SmartCard.PICC
{
    public static class PiccConstants
    {
        public const int CarrierFrequency = 13560;  // Carrier Frequency in kHz.

        /// <summary>
        /// This is an index into FSC, so it must stay within 0 to 15; entries from 9 upward are
        /// zero.
        /// </summary>
        public const int DefaultFSCI = 2;       // = 32
        public const int DefaultSFGI = 0;
        public const int DefaultFWI = 4;

        public const int UseCurrentPowerLevel = -1;

        // Frame sizes as given in the ISO14443 tables 10, 14 and 34.
        public static readonly int[] FSC = new int[] { 16, 24, 32, 40, 48, 64, 96, 128, 256, 0, 0, 0, 0, 0, 0, 0 };
    }
}
