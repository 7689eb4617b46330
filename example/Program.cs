using System;

namespace Calbevex.SmartCard.Example
{
    /// <summary>
    /// Prints the case and the formatted form of each APDU given as a hex string argument.
    /// </summary>
    public static class Program
    {
        /// <summary>
        /// Entry point.
        /// </summary>
        /// <param name="args">The APDUs as hex strings.</param>
        public static void Main(string[] args)
        {
            // Each argument is parsed on its own, so a rejected one doesn't stop the rest.
            foreach (string arg in args)
            {
                try
                {
                    Apdu apdu = new Apdu(arg);
                    Console.WriteLine("Case {0}: {1}", (char)apdu.CaseOf, apdu.ToFormattedString());
                }
                catch (ArgumentException e)
                {
                    Console.WriteLine("{0}: rejected: {1}", arg, e.Message);
                }
            }
        }
    }
}
