namespace ZalveLia.Workbench.Aam {
    /// <summary>
    /// A part of the workbench's graphical editors (documents, sights, shapes, managers: 225's
    /// interfaces all are parts). No caller in the build uses a member of its own.
    /// </summary>
    public interface IWbPart {
    }
}
