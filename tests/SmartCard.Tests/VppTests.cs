/*
 * Checks that each Vpp value equals its name, from the sixth character onward, parsed as
 * hexadecimal.
 */
using System;
using Calbevex.SmartCard.Memory;
using Xunit;

namespace Calbevex.SmartCard.Tests
{
    public class VppTests
    {
        [Fact]
        public void CodesEachVoltageAsDecimalDigits()
        {
            foreach (Vpp vpp in Enum.GetValues<Vpp>())
            {
                Assert.Equal(Convert.ToInt32(vpp.ToString().Substring(5), 16), (int)vpp);
            }
        }
    }
}
