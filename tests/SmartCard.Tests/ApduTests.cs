/*
 * xUnit facts that build Apdu values from header bytes, optional data and Le, or parse them from
 * byte collections and hex strings. They then check the inferred case, the encoded bytes, the
 * length fields, both text forms, the ordering and the enumeration. Each fact builds its own
 * values, so no state is shared between them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Xunit;

namespace Calbevex.SmartCard.Tests
{
    public class ApduTests
    {
        [Fact]
        public void BuildsEachCaseFromParts()
        {
            // A header alone is case 1, and Lc and Le read as 0 when the command has no such
            // field.
            Apdu case1 = new Apdu(0x00, 0xA4, 0x04, 0x0C);
            Assert.Equal(Apdu.Case1, case1.CaseOf);
            Assert.Equal(new byte[] { 0x00, 0xA4, 0x04, 0x0C }, case1.Bytes);
            Assert.Equal(0, case1.Lc);
            Assert.Equal(0, case1.Le);

            // A single byte after the header is taken as Le.
            Apdu case2 = new Apdu(0x00, 0xB0, 0x01, 0x02, 0x10);
            Assert.Equal(Apdu.Case2, case2.CaseOf);
            Assert.Equal(new byte[] { 0x00, 0xB0, 0x01, 0x02, 0x10 }, case2.Bytes);
            Assert.Equal(0, case2.Lc);
            Assert.Equal(0x10, case2.Le);

            // For case 3, Lc (here 02) is inserted between the header and the data.
            Apdu case3 = new Apdu(0x00, 0xA4, 0x04, 0x00, new List<byte> { 0x3F, 0x00 });
            Assert.Equal(Apdu.Case3, case3.CaseOf);
            Assert.Equal(new byte[] { 0x00, 0xA4, 0x04, 0x00, 0x02, 0x3F, 0x00 }, case3.Bytes);
            Assert.Equal(2, case3.Lc);
            Assert.Equal(0, case3.Le);
            // The index/count overload copies a slice: offset 1, length 2 of { 11, 3F, 00 } gives
            // 3F 00, so the bytes match case3.
            Assert.Equal(case3.Bytes, new Apdu(0x00, 0xA4, 0x04, 0x00, new byte[] { 0x11, 0x3F, 0x00 }, 1, 2).Bytes);

            Apdu case4 = new Apdu(0x80, 0xCA, 0x9F, 0x17, new byte[] { 0x3F, 0x00 }, 0x20);
            Assert.Equal(Apdu.Case4, case4.CaseOf);
            // Case 4 puts Le after the data: 4 header bytes, Lc 02, 2 data bytes and Le 20, 8
            // bytes in all.
            Assert.Equal(new byte[] { 0x80, 0xCA, 0x9F, 0x17, 0x02, 0x3F, 0x00, 0x20 }, case4.Bytes);
            Assert.Equal(0x80, case4.CLA);
            Assert.Equal(0xCA, case4.INS);
            Assert.Equal(0x9F, case4.P1);
            Assert.Equal(0x17, case4.P2);
            Assert.Equal(2, case4.Lc);
            Assert.Equal(0x20, case4.Le);
            Assert.Equal(case4.Bytes, new Apdu(0x80, 0xCA, 0x9F, 0x17, new byte[] { 0x3F, 0x00, 0x11 }, 0, 2, 0x20).Bytes);
        }

        [Fact]
        public void RejectsBadData()
        {
            // The cast selects the collection overload for the null argument.
            Assert.Throws<ArgumentNullException>(() => new Apdu(0, 0, 0, 0, (ICollection<byte>)null));
            Assert.Throws<ArgumentNullException>(() => new Apdu(0, 0, 0, 0, null, 0, 1));
            Assert.Throws<ArgumentOutOfRangeException>(() => new Apdu(0, 0, 0, 0, new byte[0], 0));
            // 256 data bytes are expected to be rejected, one more than a single Lc byte can
            // count.
            Assert.Throws<ArgumentOutOfRangeException>(() => new Apdu(0, 0, 0, 0, new byte[256]));
            Assert.Throws<ArgumentOutOfRangeException>(() => new Apdu(0, 0, 0, 0, new byte[0], 0, 0));
            // Index 2 with count 2 runs past the end of a 3-byte array.
            Assert.Throws<ArgumentOutOfRangeException>(() => new Apdu(0, 0, 0, 0, new byte[3], 2, 2, 0));
        }

        [Fact]
        public void ParsesBytesInferringTheCase()
        {
            // The case follows from the length: 4 bytes give case 1, 5 give case 2, Lc plus
            // exactly Lc data bytes give case 3, and one byte more gives case 4.
            Assert.Equal(Apdu.Case1, new Apdu(new byte[] { 0, 0xA4, 4, 0 }).CaseOf);
            Assert.Equal(Apdu.Case2, new Apdu(new byte[] { 0, 0xB0, 0, 0, 0x10 }).CaseOf);
            Assert.Equal(Apdu.Case3, new Apdu(new byte[] { 0, 0xA4, 4, 0, 1, 0x3F }).CaseOf);
            Apdu case4 = new Apdu(new byte[] { 0, 0xA4, 4, 0, 1, 0x3F, 0x20 });
            Assert.Equal(Apdu.Case4, case4.CaseOf);
            Assert.Equal(0x20, case4.Le);

            Assert.Throws<ArgumentNullException>(() => new Apdu((ICollection<byte>)null));
            Assert.Throws<ArgumentOutOfRangeException>(() => new Apdu(new byte[] { 0, 0xA4, 4 }));
            // Two bytes after the data leave the length matching no case.
            Assert.Throws<ArgumentOutOfRangeException>(() => new Apdu(new byte[] { 0, 0xA4, 4, 0, 1, 0x3F, 0, 0 }));
        }

        [Fact]
        public void ParsesHexString()
        {
            Assert.Equal(new byte[] { 0x00, 0xA4, 0x04, 0x00, 0x02, 0x3F, 0xEF }, new Apdu("00A40400023fEF").Bytes);
            // Spaces between the pairs are accepted, and digits may be of either case.
            Assert.Equal(new byte[] { 0x00, 0xA4, 0x04, 0x00, 0x02, 0x3F, 0x00 }, new Apdu("00 A4 04 00 02 3F 00").Bytes);

            Assert.Throws<ArgumentNullException>(() => new Apdu((string)null));
            // An odd digit count gives ArgumentException, while a non-hex character gives the
            // out-of-range subtype.
            Assert.Throws<ArgumentException>(() => new Apdu("00A4040"));
            Assert.Throws<ArgumentOutOfRangeException>(() => new Apdu("00A4G400"));
        }

        [Fact]
        public void PrintsPlainAndFormatted()
        {
            Apdu case1 = new Apdu(0x00, 0xA4, 0x04, 0x0C);
            Apdu case2 = new Apdu(0x00, 0xB0, 0x00, 0x00, 0x10);
            Apdu case4 = new Apdu(0x00, 0x14, 0xCA, 0x34, new byte[] { 0xBA, 0x38, 0xB3, 0xB2, 0x3A }, 0x23);

            // The formatted form splits the header, "Lc:data" and Le with spaces, while ToString
            // joins everything.
            Assert.Equal("00A4040C", case1.ToFormattedString());
            Assert.Equal("00B00000 10", case2.ToFormattedString());
            Assert.Equal("0014CA3405BA38B3B23A23", case4.ToString());
            Assert.Equal("0014CA34 05:BA38B3B23A 23", case4.ToFormattedString());
        }

        [Fact]
        public void ComparesAndEnumeratesBytes()
        {
            Apdu apdu = new Apdu(0x00, 0xB0, 0x00, 0x00, 0x10);

            // Equal bytes compare as 0, a longer APDU with a common prefix is greater, the first
            // differing byte decides otherwise, and null sorts below any instance.
            Assert.Equal(0, apdu.CompareTo(new Apdu("00B0000010")));
            Assert.Equal(1, apdu.CompareTo(new Apdu(0x00, 0xB0, 0x00, 0x00)));
            Assert.Equal(-1, new Apdu(0x00, 0xB0, 0x00, 0x00).CompareTo(apdu));
            Assert.Equal(-1, apdu.CompareTo(new Apdu("00B0000011")));
            Assert.Equal(1, apdu.CompareTo(new Apdu("00B0000001")));
            Assert.Equal(1, apdu.CompareTo(null));

            // Cast<byte> relies on Apdu being enumerable, and it yields the same sequence as
            // Bytes.
            Assert.Equal(apdu.Bytes, apdu.Cast<byte>().ToArray());
        }
    }
}
