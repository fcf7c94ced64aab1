namespace ZalveLia.Acf.VsxBase.Shell
{
    using System;

    /// <summary>
    /// A command of a controller project's menu; a target's execution events are raised with it
    /// as their sender.
    /// </summary>
    public class AcfCamProjectMenuCommand
    {
    }

    /// <summary>
    /// The arguments with which a project menu command raises a target's execution events.
    /// </summary>
    public class AcfCamProjectMenuCommandEventArgs : EventArgs
    {
    }
}
