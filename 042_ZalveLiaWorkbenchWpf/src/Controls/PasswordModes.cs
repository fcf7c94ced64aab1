namespace ZalveLia.Workbench.Wpf.Controls
{
    public enum PasswordModes
    {
        /// <summary>
        /// Numbering starts at 1, so default(PasswordModes) matches no named mode.
        /// </summary>
        SetPassword = 1,
        ChangePassword = 2,
        EnterPassword = 3,
        // The names that 068's password dialogs set. No file gives them values of their own: each
        // asks for the layout of the mode it stands for (a new, a changed or an entered password).
        Set = SetPassword,
        NewPassword = SetPassword,
        Change = ChangePassword,
        Validate = EnterPassword,
        Confirm = EnterPassword,
        CheckPassword = EnterPassword,
        OpeningProject = EnterPassword
    }
}
