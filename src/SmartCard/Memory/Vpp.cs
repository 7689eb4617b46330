/*
 * Maps each programming-voltage setting to the numeric code stored for it. These codes are not
 * plain voltage counts.
 */
using System;

namespace Calbevex.SmartCard.Memory
{
    public enum Vpp
    {
        Volts00 = 0,    // VPP_0_0_V
        Volts03 = 3,    // VPP_3_0_V
        Volts04 = 4,    // VPP_4_0_V
        Volts05 = 5,    // VPP_5_0_V
        Volts06 = 6,    // VPP_6_0_V
        Volts07 = 7,    // VPP_7_0_V
        Volts08 = 8,    // VPP_8_0_V
        Volts09 = 9,    // VPP_9_0_V
        /// <summary>
        /// From ten volts upward, each code is the voltage written in hex digits. For example,
        /// Volts10 is 16 (0x10) and Volts26 is 38 (0x26), which is why the values jump after 9 and
        /// after 25.
        /// </summary>
        Volts10 = 16,   // VPP_10_0_V
        Volts11 = 17,   // VPP_11_0_V
        Volts12 = 18,   // VPP_12_0_V
        Volts13 = 19,   // VPP_13_0_V
        Volts14 = 20,   // VPP_14_0_V
        Volts15 = 21,   // VPP_15_0V
        Volts16 = 22,   // 16
        Volts17 = 23,   // 17
        Volts18 = 24,   // 18
        Volts19 = 25,   // 19
        Volts20 = 32,   // 20
        Volts21 = 33,   // 21
        Volts22 = 34,   // 22
        Volts23 = 35,   // 23
        Volts24 = 36,   // 24
        Volts25 = 37,   // 25
        Volts26 = 38,   // 26
    }
}
