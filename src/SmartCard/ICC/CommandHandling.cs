/*
 * Picks APDU-level or TPDU-level command handling, stored as 0 and 1.
 */
namespace Calbevex.SmartCard.ICC
{
    public enum CommandHandling
    {
        APDU = 0,
        TPDU = 1,
    }
}
