namespace LORLEVEX.WpfDriveViews.ViewModels
{
    using System;

    /// <summary>
    /// Provides interface for Utility Safety Tab
    /// </summary>
    public interface ISafetyConfigurationViewModel
    {
        /// <summary>
        /// Gets or sets the Id signature
        /// </summary>
        string SignatureID { get; set; }

        /// <summary>
        /// Gets the owner signature
        /// </summary>
        string Owner { get; }

        /// <summary>
        /// Gets the date signature was perfomed
        /// </summary>
        DateTime? Date { get;}

        /// <summary>
        /// Gets the time signature was performed
        /// </summary>
        DateTime? Time { get; }

        /// <summary>
        /// Gets a value indicating whether the signature textbox should be visible
        /// </summary>
        bool IsSignatureVisible { get; }

        /// <summary>
        /// Gets a value indicating whether the signature textbox should be enabled
        /// </summary>
        bool IsSignatureEnabled { get; } 

        /// <summary>
        /// Gets a value indicating whether the owner resest should be visible
        /// </summary>
        bool IsResetOwnershipEnabled { get; }

        /// <summary>
        /// Gets a value indicating whether the check box to sign and reset ownership should be visible
        /// </summary>
        bool IsSignatureCheckboxVisible { get; }

        /// <summary>
        /// Gets or sets a value indicating whether the signature checkbox is checked
        /// </summary>
        bool SignatureChecked { get; set; }
    }
}
