namespace ZalveLia.Workbench.Wpf.Controls
{
    public enum PasswordModes
    {
        /// <summary>
        /// Numbering starts at 1, so default(PasswordModes) matches no named mode.
        /// </summary>
        SetPassword = 1,
        ChangePassword = 2,
        EnterPassword = 3
    }
}
