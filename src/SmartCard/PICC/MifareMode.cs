/*
 * Picks MIFARE mode A or B, stored as 0 and 1.
 */
namespace Calbevex.SmartCard.PICC
{
    public enum MifareMode
    {
        A = 0,
        B = 1,
    }
}
