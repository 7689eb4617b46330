using System;

namespace Calbevex.SmartCard.PICC
{
    /// <summary>
    /// Defines the methods and properties that can be used to access the data members of an ATS.
    /// </summary>
    public interface IAts
    {
        /// <summary>
        /// Returns true if the ATS is empty (indicates an invalid/unknown card).
        /// </summary>
        bool IsEmpty { get; }
        /// <summary>
        /// Returns true if the ATS is valid and can be used to get ICC attributes and set the ICC into a specific mode.
        /// To check if the ICC is empty, use the <see cref="IsEmpty"/> property.
        /// To get a description about why the ATS is reported as invalid, use the <see cref="ErrorDescription"/> property.
        /// </summary>
        bool IsValid { get; }
        /// <summary>
        /// Returns an error description when the <see cref="IsValid"/> property returns false.
        /// </summary>
        string ErrorDescription { get; }
        /// <summary>
        /// Gets the length of this ATS in bytes.
        /// </summary>
        int Length { get; }
        /// <summary>
        /// Gets the index into the ATS bytes that signals the historical bytes field is present.
        /// </summary>
        int HistoricalOrCrcIndex { get; }
        /// <summary>
        /// Gets the FSCI value encoded in T0 byte that was received in the ATS.
        /// </summary>
        int FSCI { get; }
        /// <summary>
        /// Gets the computed FSC value. Maximum frame size.
        /// </summary>
        int FSC { get; }
        /// <summary>
        /// Gets a value indicating whether the card supports asymmetrical solutions.
        /// </summary>
        bool DivisorsCanDiffer { get; }
        /// <summary>
        /// Gets the frame waiting time index bit field value in TA1 byte, or the default value if TA1
        /// was not present in the ATS.
        /// </summary>
        int FWI { get; }
        /// <summary>
        /// Gets the start up frame guard time index bit field value in TA1 byte, or the default value if TA1
        /// was not present in the ATS.
        /// </summary>
        int SFGI { get; }
        /// <summary>
        /// Gets a value indicating whether TC1 was included in the ATS and it signaled that CID is SUPPORTED.
        /// </summary>
        bool SupportsCID { get; }
        /// <summary>
        /// Gets a value indicating whether TC1 was included in the ATS and it signaled that NAD is SUPPORTED.
        /// </summary>
        bool SupportsNAD { get; }
        /// <summary>
        /// Gets a specific ATS byte.
        /// </summary>
        /// <param name="i">The index in the byte array.</param>
        /// <param name="value">When successful, return the byte value.</param>
        /// <returns>Returns true on success or false if the byte at the specified index could not be located.</returns>
        bool GetByteAt(int i, out byte value);
        /// <summary>
        /// Returns a copy of the ATS bytes.
        /// </summary>
        /// <returns>The ATS bytes.</returns>
        byte[] GetBytes();
        /// <summary>
        /// Gets the TL length byte which indicates the total number of ATS bytes (including TL).
        /// </summary>
        /// <param name="value">When successful, returns the TL byte value.</param>
        /// <returns>Returns true on success or false if the TL byte did not exist.</returns>
        bool GetTL(out byte value);
        /// <summary>
        /// Gets the T0 (Format character) ATS byte.
        /// </summary>
        /// <param name="value">When successful, retruns the T0 byte value.</param>
        /// <returns>Returns true on success or false if the T0 byte was not present in the ATS (should always be present).</returns>
        bool GetT0(out byte value);
        /// <summary>
        /// Gets the TA1 (bit rate capability) ATS byte.
        /// </summary>
        /// <param name="value">When successful, retruns the TA1 byte value.</param>
        /// <returns>Returns true on success or false if the TA1 byte was not present in the ATS (may not be present).</returns>
        bool GetTA1(out byte value);
        /// <summary>
        /// Gets the TB1 (Maximum mandatory delay 'receive frame period' between a PCD block to a PICC block).
        /// </summary>
        /// <param name="value">When successful, retruns the TB1 byte value.</param>
        /// <returns>Returns true on success or false if the TB1 byte was not present in the ATS (may not be present).</returns>
        bool GetTB1(out byte value);
        /// <summary>
        /// Gets the TC1 (Flags for CID and NAD support).
        /// </summary>
        /// <param name="value">When successful, retruns the TC1 byte value.</param>
        /// <returns>Returns true on success or false if the TC1 byte was not present in the ATS (may not be present).</returns>
        bool GetTC1(out byte value);
        /// <summary>
        /// candidateDS is checked against the bit rate capability that the ATS reports.
        /// </summary>
        bool SupportsDS(int candidateDS);
        /// <summary>
        /// candidateDR is checked the same way as candidateDS, for the other direction;
        /// DivisorsCanDiffer tells whether the two may differ.
        /// </summary>
        bool SupportsDR(int candidateDR);
        /// <summary>
        /// ISO/IEC 14443-4 defines FWT as (256 × 16 / fc) × 2^FWI. With fc = CarrierFrequency and
        /// the default FWI of 4, that is about 4.8 ms.
        /// </summary>
        double ComputeFWT();
        /// <summary>
        /// SFGT uses the same 256 × 16 / fc unit scaled by 2^SFGI, with SFGI falling back to
        /// DefaultSFGI when TA1 is absent.
        /// </summary>
        double ComputeSFGT();
        /// <summary>
        /// Determines if a supplied ATS is equivalent to the current instance.
        /// </summary>
        /// <param name="other">The <see cref="Calbevex.SmartCard.PICC.IAts" /> instance to check.</param>
        /// <returns>Returns true if the supplied ATS is equivalent, false otherwise.</returns>
        bool IsEquivalent(IAts other);
    }
}
