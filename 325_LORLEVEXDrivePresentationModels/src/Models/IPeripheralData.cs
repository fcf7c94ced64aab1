/*
 * Describes one peripheral: its identity strings, position, revision, keying and rating, plus the
 * move targets and replacement candidates a UI can offer.
 */
using System.Collections.Generic;
using LORLEVEX.PresentationModels.Models;

namespace LORLEVEX.DrivePresentationModels.Models
{
    public interface IPeripheralData
    {
        string Type { get; set; }

        string Vendor { get; set; }

        string Parent { get; set; }

        IEnumerable<IPeripheralMove> Ports { get; set; }

        int PortNumber { get; set; }

        IRevision Revision { get; set; }

        /// <summary>
        /// CanReplace is read-only and is paired with ReplaceablePeripherals, the list of
        /// candidates.
        /// </summary>
        bool CanReplace { get; }

        IEnumerable<IPeripheralToAdd> ReplaceablePeripherals { get; }

        IElectronicKeying ElectronicKeying { get; }

        bool IsMultiDrive { get; set; }

        string UserText { get; set; }

        /// <summary>
        /// Series is a single character, not a string.
        /// </summary>
        char Series { get; set; }

        IDriveRating DriveRating { get; set; }

        IModeSelectOptions ModeSelect { get; set; }
    }
}
