/*
 * Gives bit flags for command or response encryption, which can be combined with bitwise OR.
 */
using System;

namespace Calbevex.SmartCard
{
    [Flags]
    public enum ProcessOption
    {
        Rfu0001 = 0x01,
        EncryptCommand = 0x02,
        EncryptResponse = 0x04,
    }
}
