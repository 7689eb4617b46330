/*
 * Lists the read and write command codes for Sle4418_28 memory, kept as two separate enums.
 */
using System;

namespace Calbevex.SmartCard.Memory.Sle4418_28
{
    public enum ReadCode
    {
        /// <summary>
        /// In each with/without protect-bit pair, the two codes differ only by bit 0x40, for
        /// example 0x30 and 0x70.
        /// </summary>
        ReadDataWithProtectBit = 0x30,
        ReadDataWithoutProtectBit = 0x70,
    }
    public enum WriteCode
    {
        WriteEraseWithProtectBit = 0x8C,
        WriteEraseWithoutProtectBit = 0xCC,
        WriteProtectBitWithCompare = 0x0C,
    }
}
