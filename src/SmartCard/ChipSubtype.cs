/*
 * Names chip subtypes as integer constants so that callers can compare or pass subtype codes by
 * name. The class holds no state, and the values are not declared in ascending order.
 */
namespace Calbevex.SmartCard
{
    public static class ChipSubtype
    {
        public const int Iso7816 = 0x02;
        public const int MIFARE = 0x18;
        public const int MIFAREUltralight = 0x19;
        public const int MIFAREUltralightC = 0x20;
        public const int MIFAREPlus = 0x21;
        public const int Iso14443A = 0x28;
        public const int Iso14443APayPass = 0x29;
        public const int Iso14443APayPass2 = 0x59;
        public const int Iso14443B = 0x38;
        public const int Iso14443BPayPass = 0x89;
        public const int Iso14443BPayPass2 = 0x39;
        public const int Sle4418_28 = 0x81;
        public const int Sle4432_42 = 0x82;
        public const int M24LC0xSC = 0x90;
        public const int Iso15693 = 0x68;
        /// <summary>
        /// Sle6636 has the same value, 0xA0, as GenericSubTypeStartRange, so it is the first code
        /// inside the generic range.
        /// </summary>
        public const int Sle6636 = 0xA0;
        public const int GenericSubTypeStartRange = 0xA0;
        /// <summary>
        /// If both bounds count as inside, 0xA0 through 0xDF covers 64 codes.
        /// </summary>
        public const int GenericSubTypeEndRange = 0xDF;
    }
}
