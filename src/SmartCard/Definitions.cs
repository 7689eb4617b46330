using Calbevex.ExtApp;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;

namespace Calbevex.SmartCard
{

    /// <summary>
    /// Defines an ISO 7816 application protocol data unit.
    /// </summary>
    /// <remarks>
    /// The APDU is the heart of the command/response protocol between an ICC
    /// and an application on the terminal (e.g. a POS). This class is intendended
    /// to be a descriptive, declarative layer between the application and the
    /// ISO7816 application layer services provided by a particular ICC/PICC model/SDK
    /// (e.g. VeriFone Tamper MX). It is instantiated as a mirror of what is
    /// contained in an APDU command issued to the ICC, or as an encapsulation
    /// (immutable holder) of the bytes held in the APDU.
    /// </remarks>
    /// 
    public class Apdu : IComparable, IEnumerable
    {
        public const int ClaIndex = 0;
        public const int InsIndex = 1;
        public const int P1Index  = 2;
        public const int P2Index  = 3;
        public const int LcIndex  = 4;
        public const int DataIndex = 5;

        /// <summary>
        /// Case values are the character codes 49 to 52, not 1 to 4, so comparisons such as CaseOf
        /// &lt;= Case2 rely on their ascending order.
        /// </summary>
        public const int Case1 = '1';
        public const int Case2 = '2';
        public const int Case3 = '3';
        public const int Case4 = '4';

        /// <summary>
        /// Case1Len covers the four header bytes. Case2Len adds one byte, which is Le in Case 2 and
        /// Lc in Cases 3 and 4, so it is also the offset where command data starts.
        /// </summary>
        public const int Case1Len = 4;
        public const int Case2Len = Case1Len + 1;

        private byte[] _apdu;
        private int _case;

        /// <summary>
        /// Instantiates APDU Case.1
        /// </summary>
        /// <param name="cla">The APDU CLA.</param>
        /// <param name="ins">The APDU INS.</param>
        /// <param name="p1">The APDU P1 Byte.</param>
        /// <param name="p2">The APDU P2 Byte</param>
        public Apdu(byte cla, byte ins, byte p1, byte p2)
        {
            _apdu = new byte[Case1Len];
            _case = Case1;
            SetHeader(cla, ins, p1, p2);
        }

        /// <summary>
        /// Instantiates an APDU of Case.2
        /// </summary>
        /// <param name="cla">The APDU CLA.</param>
        /// <param name="ins">The APDU INS.</param>
        /// <param name="p1">The APDU P1 Byte.</param>
        /// <param name="p2">The APDU P2 Byte</param>
        /// <param name="le">The APDU Le Byte.</param>
        /// <remarks>
        /// The card will return data of up to Le length.
        /// </remarks>
        public Apdu(byte cla, byte ins, byte p1, byte p2, byte le)
        {
            _apdu = new byte[Case2Len];
            _case = Case2;
            SetHeader(cla, ins, p1, p2);
            // Le sits at LcIndex here. The Lc property returns zero for Case 2, so this byte is
            // only read back as Le.
            _apdu[4] = le;
        }

        /// <summary>
        /// Instantiates an APDU of Case.3
        /// </summary>
        /// <param name="cla">The APDU CLA.</param>
        /// <param name="ins">The APDU INS.</param>
        /// <param name="p1">The APDU P1 Byte.</param>
        /// <param name="p2">The APDU P2 Byte</param>
        /// <param name="data">The APDU data.</param>
        /// <remarks>
        /// The number of action bytes to send (Lc) is determined by the length of
        /// the collection passed in, and should not exceed one byte in length (255).
        /// </remarks>
        public Apdu(byte cla, byte ins, byte p1, byte p2, ICollection<byte> data)
        {
            // Validation comes first, so a null, empty or over-255 collection throws before
            // allocation, and the byte cast of Count below cannot truncate.
            ValidateData(data);

            // The layout is header, Lc, then data, so three data bytes give an 8-byte array.
            _apdu = new byte[Case2Len + data.Count];
            _case = Case3;
            SetHeader(cla, ins, p1, p2);
            _apdu[LcIndex] = (byte)data.Count;

            data.CopyTo(_apdu, Case2Len);
        }

        /// <summary>
        /// Instantiates an APDU of Case.3
        /// </summary>
        /// <param name="cla">The APDU CLA.</param>
        /// <param name="ins">The APDU INS.</param>
        /// <param name="p1">The APDU P1 Byte.</param>
        /// <param name="p2">The APDU P2 Byte</param>
        /// <param name="data">The APDU data.</param>
        /// <param name="index">The start position in data.</param>
        /// <param name="lc">The length of data to send.</param>
        public Apdu(byte cla, byte ins, byte p1, byte p2,
                            byte[] data, int index, byte lc)
        {
            // lc is a byte, so at most 255 bytes can be sent. The check also rejects zero and a
            // range running past the end of data.
            ValidateData(data, index, lc);

            _apdu = new byte[Case2Len + lc];
            _case = Case3;
            SetHeader(cla, ins, p1, p2);
            _apdu[LcIndex] = lc;

            // Copies lc bytes starting at data[index]; index + lc was already checked against
            // data.Length.
            Buffer.BlockCopy(data, index, _apdu, Case2Len, lc);
        }

        /// <summary>
        /// Constructs an APDU of Case.4.
        /// </summary>
        /// <param name="cla">The APDU CLA.</param>
        /// <param name="ins">The APDU INS.</param>
        /// <param name="p1">The APDU P1 Byte.</param>
        /// <param name="p2">The APDU P2 Byte</param>
        /// <param name="data">The APDU data.</param>
        /// <param name="le">The APDU Le Byte.</param>
        /// <remarks>
        /// The number of action bytes to send (Lc) is determined by the length of
        /// the collection passed in, and should not exceed one byte in length (255).
        /// The card will return data of up to Le length.
        /// </remarks>
        public Apdu(byte cla, byte ins, byte p1, byte p2, ICollection<byte> data, byte le)
        {
            ValidateData(data);

            // The layout is header, Lc, data, then a trailing Le, so three data bytes give a
            // 9-byte array.
            _apdu = new byte[Case2Len + data.Count + 1];
            _case = Case4;
            SetHeader(cla, ins, p1, p2);
            _apdu[LcIndex] = (byte)data.Count;

            data.CopyTo(_apdu, Case2Len);
            // Le is always the last byte, which is where the Le property reads it.
            _apdu[_apdu.Length - 1] = le;
        }

        /// <summary>
        /// Instantiates an APDU of Case.4
        /// </summary>
        /// <param name="cla">The APDU CLA.</param>
        /// <param name="ins">The APDU INS.</param>
        /// <param name="p1">The APDU P1 Byte.</param>
        /// <param name="p2">The APDU P2 Byte</param>
        /// <param name="data">The APDU data.</param>
        /// <param name="index">The start position in data.</param>
        /// <param name="lc">The length of data to send.</param>
        /// <param name="le">The APDU Le Byte.</param>
        /// <remarks>
        /// The card will return data of up to Le length.
        /// </remarks>
        public Apdu(byte cla, byte ins, byte p1, byte p2,
                            byte[] data, int index, byte lc, byte le)
        {
            ValidateData(data, index, lc);

            // This is the same layout as the collection overload, so an lc of 3 gives 9 bytes.
            _apdu = new byte[Case2Len + lc + 1];
            _case = Case4;
            SetHeader(cla, ins, p1, p2);
            _apdu[LcIndex] = lc;

            Buffer.BlockCopy(data, index, _apdu, Case2Len, lc);
            _apdu[_apdu.Length - 1] = le;
        }

        /// <summary>
        /// Instantiates an APDU from a collection of bytes.
        /// </summary>
        /// <param name="bytes">The collection containing the bytes.</param>
        /// <exception cref="System.ArgumentNullException">
        /// <paramref name="bytes"/> is null.
        /// </exception>
        public Apdu(ICollection<byte> bytes)
        {
            if (bytes == null)
                throw new ArgumentNullException("bytes");
            
            // The collection is copied, so later changes to it do not affect this instance.
            _apdu = new byte[bytes.Count];
            bytes.CopyTo(_apdu, 0);
            // Validate infers _case from the length. It throws for fewer than four bytes or for a
            // length that fits no case.
            Validate();
        }

        /// <summary>
        /// Instantiates an APDU from a hexadecimal string.
        /// </summary>
        /// <param name="hexString">The string containing the hex bytes.</param>
        /// <exception cref="System.ArgumentNullException">
        /// <paramref name="hexString"/> is null.
        /// </exception>
        /// <remarks>
        /// <paramref name="hexString"/> must contain an even number of hexadecimal
        /// characters (0 .. 9, A .. F). Space characters are allowed.
        /// </remarks>
        public Apdu(string hexString)
        {
            if (hexString == null)
                throw new ArgumentNullException("hexString");
            // Spaces are removed before the parity check, so "00 A4" counts as four characters.
            hexString = hexString.Replace(" ", "");
            if (hexString.Length % 2 != 0)
                throw new ArgumentException();  // Should contain an even number of chars.

            _apdu = App.StringToBinary(hexString);
            if (_apdu.Length != hexString.Length / 2)
            {
                // The hex string contained invalid chars, ones that are not
                // hex numbers (0 .. 9, A .. F) or space chars.
                throw new ArgumentOutOfRangeException("hexString");
            }
            Validate();
        }

        /// <summary>
        /// APDU's CLA (Class) Byte.
        /// </summary>
        public byte CLA
        {
            get { return _apdu[ClaIndex]; }
        }
        /// <summary>
        /// APDU's INS (Instruction) Byte.
        /// </summary>
        public byte INS
        {
            get { return _apdu[InsIndex]; }
        }
        /// <summary>
        /// APDU's P1 Byte.
        /// </summary>
        public byte P1
        {
            get { return _apdu[P1Index]; }
        }
        /// <summary>
        /// APDU's P2 Byte.
        /// </summary>
        public byte P2
        {
            get { return _apdu[P2Index]; }
        }
        /// <summary>
        /// APDU's Lc (length of command data) byte. Returns zero if Apdu is Case.1 or Case.2.
        /// </summary>
        public int Lc
        {
            get
            {
                // This relies on Case1 and Case2 being the two lowest case values.
                if (CaseOf <= Case2)
                    return 0;
                else return _apdu[Case2Len - 1];
            }
        }
        /// <summary>
        /// APDU's Le (length of expected data response) byte.
        /// </summary>
        public int Le
        {
            get
            {
                // Le is the last byte only in Cases 2 and 4. In Case 3 the last byte is data.
                if (CaseOf == Case2 || CaseOf == Case4)
                    return _apdu[_apdu.Length - 1];
                else
                    return 0;
            }
        }
        /// <summary>
        /// The APDU's Case number (either 49, 50, 51 or 52 which translates to '1', '2', '3' or '4').
        /// </summary>
        public int CaseOf
        {
            get { return _case; }
        }
        /// <summary>
        /// A copy of the bytes that makeup the APDU. Modifying this serves no purpose.
        /// </summary>
        public byte[] Bytes
        {
            // Each call returns a fresh copy, so callers cannot alter the instance's bytes.
            get { return (byte[])_apdu.Clone(); }
        }

        /// <summary>
        /// Compares the current instance to another Apdu instance.
        /// </summary>
        /// <param name="obj">Another instance.</param>
        /// <returns>
        /// -1 if the current object is less than <paramref name="obj"/>.
        ///  0 if current object is equal to <paramref name="obj"/>.
        ///  1 if the current object is greater than <paramref name="obj"/>.
        /// </returns>
        /// <remarks>
        /// <para>If the lengths are not the same, the longer Apdu is the greater one.
        /// Otherwise each binary value in the byte array is compared with its
        /// counterpart in the other Apdu instance, and an inference of 'greater than' or 'less than' is
        /// drawn based on the first value in the array that is unequal.</para>
        /// <para>If <paramref name="obj"/> is null, 1 is returned.</para>
        /// </remarks>
        public int CompareTo(object obj)
        {
            int result = 1;

            // A null or non-Apdu argument leaves result at 1. So does a current instance that is
            // longer than the other.
            if (obj is Apdu)
            {
                Apdu other = obj as Apdu;
                // Reference equality skips the byte loop.
                if (other == this)
                    result = 0;
                else if (this._apdu.Length < other._apdu.Length)
                    result = -1;
                else if (this._apdu.Length == other._apdu.Length)
                {
                    // Equal lengths start out equal. The first differing byte decides, compared as
                    // unsigned values.
                    result = 0;
                    for (int i = 0; i < _apdu.Length; i++)
                    {
                        if (this._apdu[i] < other._apdu[i])
                        {
                            result = -1;
                            break;
                        }
                        if (this._apdu[i] > other._apdu[i])
                        {
                            result = 1;
                            break;
                        }
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Gets an enumerator instance to iterate over the instance of an Apdu.
        /// </summary>
        public IEnumerator GetEnumerator()
        {
            for (int i = 0; i < _apdu.Length; i++)
            {
                // The non-generic enumerator yields each byte boxed as an object.
                yield return _apdu[i];
            }
        }
        /// <summary>
        /// Returns the APDU in a string as a sequence of hex pairs, e.g. "0014CA34BA38B3B23A".
        /// </summary>
        public override string ToString()
        {
            return App.BinaryToString(_apdu);
        }
        /// <summary>
        /// Returns a formatted version of the APDU in a string, e.g. "00 14 CA 34: BA38B3B23A 23".
        /// </summary>
        /// <remarks>
        /// <para>The colon (:) is used to separate the CLA, INS, P1 and P2 bytes from the Lc (data length)
        /// and data bytes. If the number of bytes in the data is zero (case.3 commands) then the colon is
        /// omitted. The space before the Le is output only for Case.2 and Case.4 Apdus.
        /// </para>
        /// <para>This method is useful in displaying APDUs for logging and debugging purposes.</para>
        /// </remarks>
        public string ToFormattedString()
        {
            StringBuilder s = new StringBuilder();

            s.Append(App.BinaryToString(_apdu, 0, Case1Len));

            if (_case == Case3 || _case == Case4)
            {
                s.Append(string.Format(" {0:X02}", Lc));
                // Raw bytes can produce an Lc of zero. Six bytes with byte 4 set to 0 are read as
                // Case 4, so the colon and data are skipped here.
                if (Lc > 0)
                {
                    s.Append(':');
                    s.Append(App.BinaryToString(_apdu, Case2Len, Lc));
                }
            }
            // Le is appended after the data, so a Case 4 line ends with a space and Le.
            if (_case == Case2 || _case == Case4)
            {
                s.Append(string.Format(" {0:X02}", Le));
            }

            return s.ToString();
        }

        private void ValidateData(ICollection<byte> data)
        {
            if (data == null)
                throw new ArgumentNullException("data");

            // Lc is one byte, so 1 to 255 data bytes are allowed. An empty collection would give
            // Case 3 the same length as Case 2.
            if (data.Count == 0 || data.Count > 255)
                throw new ArgumentOutOfRangeException();
        }
        private void ValidateData(byte[] data, int index, byte lc)
        {
            if (data == null)
                throw new ArgumentNullException("data");
            // index + lc is int arithmetic, so the sum cannot wrap at 255.
            if (index < 0 || lc == 0 || (index + lc) > data.Length)
                throw new ArgumentOutOfRangeException();

        }
        private void SetHeader(byte cla, byte ins, byte p1, byte p2)
        {
            _apdu[ClaIndex] = cla;
            _apdu[InsIndex] = ins;
            _apdu[P1Index] = p1;
            _apdu[P2Index] = p2;
        }

        private void Validate()
        {
            if (_apdu == null)
                throw new ArgumentNullException();

            int length = _apdu.Length;
            // Order matters here. Exact lengths 4 and 5 are matched first, so a 5-byte array is
            // always Case 2 whatever byte 4 holds. After that, 5 + Lc bytes is Case 3 and 5 + Lc +
            // 1 bytes is Case 4; for example, 8 bytes with Lc 3 is Case 3, and with Lc 2 is Case
            // 4. Any other length throws, so at most 261 bytes are accepted.
            if (length < Case1Len)
                throw new ArgumentOutOfRangeException();
            else if (length == Case1Len)
                _case = Case1;
            else if (length == Case2Len)
                _case = Case2;
            else if (length == Case2Len + _apdu[LcIndex])
                _case = Case3;
            else if (length == Case2Len + _apdu[LcIndex] + 1)
                _case = Case4;
            else throw new ArgumentOutOfRangeException();
        }
    }
}
