/*
 * Holds the status and the number of one tax-number check, fixed once built; CheckedEventHandler
 * passes these arguments to its handlers, and ReadyEventHandler passes plain EventArgs.
 */
using System;

namespace Infra.Internet
{
    public delegate void ReadyEventHandler(object sender, EventArgs e);

    public delegate void CheckedEventHandler(object sender, NIPCheckEventArgs e);

    /// <summary>
    /// The VAT status of one checked tax number.
    /// </summary>
    public class NIPCheckEventArgs : EventArgs
    {
        public enum NIPStatus
        {
            AKTYWNY,
            ZWOLNIONY,
            NIEAKTYWNY,
            BLEDNY,
            BLADSIECI
        }

        public NIPCheckEventArgs(NIPStatus status, string nip)
        {
            Status = status;
            NIP = nip;
        }

        public NIPStatus Status { get; }

        /// <summary>
        /// The tests show the number arrives here with its dashes removed.
        /// </summary>
        public string NIP { get; }
    }
}
