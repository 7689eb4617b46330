/*
 * Lists serial-line settings as small zero-based codes rather than their physical values.
 */
namespace Calbevex.SmartCard.Serial
{
    public enum BaudRate
    {
        K9_6 = 0,
        K19_2 = 1,
        K38_4 = 2,
        K57_6 = 3,
        K115_2 = 4,
    }
    public enum Parity
    {
        None = 0,
        Odd = 1,
        Even = 2,
    }
    public enum DataBits
    {
        /// <summary>
        /// Chr5 is code 0, so the number of data bits is the code plus five; Chr8 is 3.
        /// </summary>
        Chr5 = 0,
        Chr6 = 1,
        Chr7 = 2,
        Chr8 = 3,
    }
    public enum StopBits
    {
        Stop1 = 0,
        Stop2 = 1,
        Stop1_5 = 2,
    }
    public enum FlowControl
    {
        None = 0,
        Hardware = 1,
        XonXoff = 2,
    }
}
