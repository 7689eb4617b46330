namespace Calbevex.SmartCard.PICC
{
    /// <summary>
    /// Defines the methods and properties that can be used to access the data members of an ATTRIB response.
    /// </summary>
    public interface IAnswerToAttrib
    {
        /// <summary>
        /// Returns true if the ATTRIB response is empty (indicates an invalid/unknown card).
        /// </summary>
        bool IsEmpty { get; }
        /// <summary>
        /// Returns true if the ATTRIB response is valid and can be used by the creator.
        /// To check if the ATTRIB response is empty, use the <see cref="IsEmpty"/> property.
        /// To get a description about why the ATTRIB response is reported as invalid, use the <see cref="ErrorDescription"/> property.
        /// </summary>
        bool IsValid { get; }
        /// <summary>
        /// Returns an error description when the <see cref="IsValid"/> property returns false.
        /// </summary>
        string ErrorDescription { get; }
        /// <summary>
        /// Gets the length of this ATTRIB response in bytes.
        /// </summary>
        int Length { get; }
        /// <summary>
        /// Gets the maximum buffer length index of ATTRIB which corresponds to the card's maximum frame size.
        /// </summary>
        int MBLI { get; }
        /// <summary>
        /// Gets the value to be used as the CID (msb nybble is masked off).
        /// </summary>
        int CID { get; }
        /// <summary>
        /// Gets a specific ATTRIB byte.
        /// </summary>
        /// <param name="i">The index in the byte array.</param>
        /// <param name="value">When successful, return the byte value.</param>
        /// <returns>Returns true on success or false if the byte at the specified index could not be located.</returns>
        bool GetByteAt(int i, out byte value);
        /// <summary>
        /// Returns a copy of the ATTRIB response bytes.
        /// </summary>
        /// <returns>The ATTRIB response bytes.</returns>
        byte[] GetBytes();
    }
}
