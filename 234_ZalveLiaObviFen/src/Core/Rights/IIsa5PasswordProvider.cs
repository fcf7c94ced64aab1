namespace ZalveLia.ObviFen.Core.Rights
{
    using ZalveLia.Acf.Core.Rights;
    using System;

    /// <summary>
    /// Defines encapsulated services for the password operations
    /// To get value use IAcfServiceProviderElement#GetService
    /// </summary>
    public interface IIsa5PasswordProvider : ZalveLia.Acf.IAcfElement
    {
        /// <summary>
        /// Provides access to the value that indicates the password is protected.
        /// </summary>
        bool IsPasswordProtected { get; }

        /// <summary>
        /// Provides access to the value that indicates the password is locked.
        /// </summary>
        bool IsLocked { get; }

        /// <summary>
        /// Change password.
        /// </summary>
        void ChangePassword();

        /// <summary>
        /// Validate password.
        /// </summary>
        void ValidatePassword();

        /// <summary>
        /// Occurs when is password being changed
        /// </summary>
        event EventHandler PasswordChanging;

        /// <summary>
        /// Occurs when is password changed.
        /// </summary>
        event EventHandler PasswordChanged;
    }
}
