/*
 * Presentation contract for a safety signature and ownership: editable signature ID, date and
 * time, status flags, reset actions, and validity checks.
 */
using System;
using System.ComponentModel;

namespace LORLEVEX.PresentationModels.Models
{
    public interface ISafetyConfiguration : INotifyPropertyChanged
    {
        string SignatureID { get; set; }
        DateTime? Date { get; set; }
        DateTime? Time { get; set; }

        string Owner { get; }
        bool IsResetOwnershipEnabled { get; }
        bool IsTunidMismatched { get; }
        bool IsModuleIdentityMatch { get; }
        bool IsOffline { get; }
        bool IsModuleDirty { get; }
        bool IsLocal { get; }

        void ResetOwnership();
        void Reset();

        bool IsSignatureIDValid();
        /// <summary>
        /// The date and time checks take an optional candidate value that defaults to null.
        /// </summary>
        bool IsSignatureDateValid(DateTime? date = null);
        bool IsSignatureTimeValid(DateTime? time = null);
    }
}
