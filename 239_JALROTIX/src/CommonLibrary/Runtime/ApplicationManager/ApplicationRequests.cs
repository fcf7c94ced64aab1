namespace JALROTIX.CommonLibrary.Runtime
{
    /// <summary>
    /// Where the runtime saves an application when it is told to save (AppSaveToLocation).
    /// </summary>
    public enum ApplicationSaveToLocEnumList : int
    {
        SaveToFile = 0
    }

    /// <summary>
    /// What the runtime's validator checks (ValidationTypeFilter): the application as it will run
    /// on the terminal.
    /// </summary>
    public enum ValidationMapSrcReferenceEnum : int
    {
        ValidateTargetApp = 0
    }
}
