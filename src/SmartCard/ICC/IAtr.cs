namespace Calbevex.SmartCard.ICC
{
    /// <summary>
    /// Protocol is reported by FirstOfferedProtocol, returned through GetTD, and taken by
    /// IsSupported and IsSpecificMode.
    /// </summary>
    public enum Protocol
    {
        /// <summary>
        /// T0 is zero, so an unassigned Protocol field reads as T0, not Unspecified.
        /// </summary>
        T0 = 0,
        T1 = 1,
        /// <summary>
        /// Unspecified lies far outside the T numbers, so a numeric range check on T0 to T1
        /// excludes it.
        /// </summary>
        Unspecified = 0xFFFF,
    }

    /// <summary>
    /// Defines the methods and properties that can be used to access the data members of an ATR.
    /// </summary>
    public interface IAtr
    {
        /// <summary>
        /// Returns true if the ATR is empty (indicates an invalid/unknown card).
        /// </summary>
        bool IsEmpty { get; }
        /// <summary>
        /// Returns true if the ATR is valid and can be used to get ICC attributes and set the ICC into a specific mode.
        /// To check if the ICC is empty, use the <see cref="IsEmpty"/> property.
        /// To get a description about why the ATR is reported as invalid, use the <see cref="ErrorDescription"/> property.
        /// </summary>
        bool IsValid { get; }
        /// <summary>
        /// Returns an error description when the <see cref="IsValid"/> property returns false.
        /// </summary>
        string ErrorDescription { get; }
        /// <summary>
        /// Gets the length of this ATR in bytes.
        /// </summary>
        int Length { get; }
        /// <summary>
        /// Gets the number of historical bytes included in this ATR.
        /// </summary>
        int K { get; }
        /// <summary>
        /// Gets the first clock rate conversion factor (FI.1).
        /// </summary>
        int Fi { get; }
        /// <summary>
        /// Gets the first bit rate adjustment factor (DI.1).
        /// </summary>
        int Di { get; }
        /// <summary>
        /// Gets the extra guard time or N value.
        /// </summary>
        int N { get; }
        /// <summary>
        /// Gets the protocol of the first protocol encoded in the TD1 interface byte.
        /// </summary>
        Protocol FirstOfferedProtocol { get; }
        /// <summary>
        /// Gets a specific ATR byte.
        /// </summary>
        /// <param name="i">The index in the byte array.</param>
        /// <param name="value">When successful, return the byte value.</param>
        /// <returns>Returns true on success or false if the byte at the specified index could not be located.</returns>
        bool GetByteAt(int i, out byte value);
        /// <summary>
        /// Returns a copy of the ATR bytes.
        /// </summary>
        /// <returns>The ATR bytes.</returns>
        byte[] GetBytes();
        /// <summary>
        /// Gets the TS (Initial character) ATR byte.
        /// </summary>
        /// <param name="value">When successful, returns the TS byte value.</param>
        /// <returns>Returns true on success or false if the TS byte was not present in the ATR (should always be present).</returns>
        bool GetTS(out byte value);
        /// <summary>
        /// Gets the T0 (Format character) ATR byte.
        /// </summary>
        /// <param name="value">When successful, retruns the T0 byte value.</param>
        /// <returns>Returns true on success or false if the T0 byte was not present in the ATR (should always be present).</returns>
        /// <remarks>Holds the value of 'Y1' (set of presence flags) in the high nybble and 'K' (number of historical bytes) in the low nybble.</remarks>
        bool GetT0(out byte value);
        /// <summary>
        /// Gets the TAi (Interface character A in level i) ATR byte.
        /// </summary>
        /// <param name="i">The level.</param>
        /// <param name="value">When successful, retruns the TAi byte value.
        /// If the interface character was not present in the ATR and the i-th level is 2, return TB1.
        /// If the interface character was not present in the ATR and the i-th level is greater than 2, return TBi from level i - 1.
        /// If the card is a 14443 card, the constant Calbevex.SmartCard.Iso14443.Type_A_ATQA_TAi (0x80)
        /// is returned as the value. This is the equivalent TA1 map for a T=CL type A card.
        /// </param>
        /// <returns>Returns true on success or false if fetching the ATR byte for the level specified would result in modifying the ATR structure; data in the ATR is corrupted.
        /// When level i is greater than 2, the TBi byte from level i - 1 is returned if it does not signal "RFU" (RFU indicates that TAi should be observed - on the previous level).
        /// </returns>
        bool GetTA(int i, out byte value);
        /// <summary>
        /// Gets the TBi (Interface character B in level i) ATR byte.
        /// </summary>
        /// <param name="i">The level.</param>
        /// <param name="value">When successful, retruns the TAi byte value.
        /// If the interface character was not present in the ATR and the i-th level is 2, return TC1.
        /// If the interface character was not present in the ATR and the i-th level is greater than 2, return TCi from level i - 1.
        /// If the card is a 14443 card, the constant Calbevex.SmartCard.Iso14443.Type_A_ATQA_TBi (0x00) is returned as the value. This is the equivalent TB1 map for a T=CL type A card.
        /// </param>
        /// <returns>Returns true on success or false if fetching the ATR byte for the level specified would result in modifying the ATR structure; data in the ATR is corrupted.
        /// When level i is greater than 2, the TCi byte from level i - 1 is returned if it does not signal "RFU" (RFU indicates that TBi should be observed - on the previous level).
        /// </returns>
        bool GetTB(int i, out byte value);
        /// <summary>
        /// Gets the TCi (Interface character C in level i) ATR byte.
        /// </summary>
        /// <param name="i">The level.</param>
        /// <param name="value">When successful, retruns the TCi byte value.
        /// If the interface character was not present in the ATR and the i-th level is greater than 2, return TDi from level i - 1.
        /// If the card is a 14443 card, the constant Calbevex.SmartCard.Iso14443.Type_A_ATQA_TCi (0x00) is returned as the value. This is the equivalent TC1 map for a T=CL type A card.
        /// </param>
        /// <returns>Returns true on success or false if fetching the ATR byte for the level specified would result in modifying the ATR structure; data in the ATR is corrupted.
        /// When level i is greater than 2, the TDi byte from level i - 1 is returned if it does not signal "RFU" (RFU indicates that TCi should be observed - on the previous level).
        /// </returns>
        bool GetTC(int i, out byte value);
        /// <summary>
        /// Gets the TDi (Interface character D in level i) ATR byte.
        /// </summary>
        /// <param name="i">The level.</param>
        /// <param name="value">When successful, retruns the TDi byte value.
        /// If the interface character was not present in the ATR and the i-th level is greater than 2, return TDi from level i - 1.
        /// If the card is a 14443 card, the constant Calbevex.SmartCard.Iso14443.Type_A_ATQA_TDi (0x43 or the settings from SetCardSelectionParams())
        /// is returned as the value. This is the equivalent TD1 map for a T=CL type A card. see
        /// </param>
        /// <param name="T">When successful, returns 2 if TDi was encoded 16 or above and 1 if not.</param>
        /// <param name="p">When successful, returns T0 or T1 in the encoding of TDi.</param>
        /// <returns>Returns true on success or false if fetching the ATR byte for the level specified would result in modifying the ATR structure; data in the ATR is corrupted.
        /// When level i is greater than 2, the TDi byte from level i - 1 is returned if it does not signal "RFU" (RFU indicates that TCi should be observed - on the previous level).
        /// </returns>
        bool GetTD(int i, out byte value, out int T, out Protocol p);
        /// <summary>
        /// Gets a specific historical character ATR byte.
        /// </summary>
        /// <param name="i">The index of the character.</param>
        /// <param name="value">When successful, returns the byte value.</param>
        /// <returns>Returns true on success, or false if the i-th historical byte was not located in the ATR.</returns>
        bool GetHistorical(int i, out byte value);
        /// <summary>
        /// Gets Fi and Di pair for the ATR. This is just a convenience API to save many calls to GetTA on level 2.
        /// </summary>
        /// <param name="FI">Returns Fi (F1) parameter from TA1 based on the value in Table 7. Fi is RFU FI is not found in Table 7.</param>
        /// <param name="DI">Returns the Di (D1) parameter from TA1 based on the value in Table 8. Di is RFU if DI is not found in Table 8.</param>
        /// <remarks>
        /// If this card ATR is for a 14443 card instead of a contact-ICC:
        /// FI is returned as the map TA1 for T=CL type A card: Calbevex.SmartCard.Iso14443.Type_A_ATQA_TA1 (0x18)
        /// DI is returned as the map TB1 for T=CL type A card: Calbevex.SmartCard.Iso14443.Type_A_ATQA_TB1 (0x01)
        /// </remarks>
        void GetFIDI(out byte FI, out byte DI);
        /// <summary>
        /// Gets the check character in the ATR.
        /// </summary>
        /// <param name="value">When successful, returns the check character.</param>
        /// <returns>Returns true on success, or false if the <seealso cref="K"/> value is zero. In this case a value of zero is returned.</returns>
        /// <remarks>
        /// If this card ATR is for a 14443 card instead of a contact-ICC, the mapping of the TA1 byte
        /// to the Type_A_ATQA_UID_Len 
        /// </remarks>
        bool GetTCK(out byte value);
        /// <summary>
        /// Determine if the card and driver support the specified protocol.
        /// </summary>
        /// <param name="p">The desired protocol.</param>
        /// <returns>Returns true if the protocol is supported by the card and the driver.</returns>
        bool IsSupported(Protocol p);
        /// <summary>
        /// Determine if the card is in specific mode.
        /// </summary>
        /// <param name="p">The protocol in use while in the specific mode.</param>
        /// <returns>Returns true if the card is in specific mode or false if the card is in negotiable mode.</returns>
        /// <remarks>This method evaluates protocol parameters in the ATR to determine what clock and bit rate must
        /// be used after a released ICC is re-activated via warm reset when the transmission protocol is in force.
        /// </remarks>
        bool IsSpecificMode(out Protocol p);
        /// <summary>
        /// Determine the ICC work waiting time.
        /// </summary>
        /// <returns>Returns the ICC work waiting time.</returns>
        /// <remarks>The work waiting time is used to indicate to the device something.</remarks>
        double ComputeWorkWaitingTime();
        /// <summary>
        /// Determines the ICC work waiting time given a DR integer..
        /// </summary>
        /// <param name="DI">The value of DR, mapped to the Table 8 in ISO 7816-3.</param>
        /// <returns>Returns the ICC work waiting time.</returns>
        /// <remarks>The work waiting time is used to indicate to the device something.</remarks>
        double ComputeWorkWaitingTime(byte DI);
        /// <summary>
        /// Determine the ICC character waiting time based on the baudrate encoded in the ATR.
        /// </summary>
        /// <returns>Returns the ICC character waiting time.</returns>
        /// <remarks>The character waiting time is used to indicate to the device something.</remarks>
        int ComputeCharacterWaitingTime();
        /// <summary>
        /// Determine the ICC block waiting time.
        /// </summary>
        /// <returns>Returns the ICC block waiting time.</returns>
        /// <remarks>The block waiting time is used to indicate to the device something.</remarks>
        double ComputeBlockWaitingTime(int Fi, int Di);
        /// <summary>
        /// Determines if a supplied ATR is equivalent to the current instance.
        /// </summary>
        /// <param name="other">The <see cref="Calbevex.SmartCard.ICC.IAtr" /> instance to check.</param>
        /// <returns>Returns true if the supplied ATR is equivalent, false otherwise.</returns>
        bool IsEquivalent(IAtr other);
    }
}
