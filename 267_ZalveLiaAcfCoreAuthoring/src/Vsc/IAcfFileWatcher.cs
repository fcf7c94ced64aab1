namespace ZalveLia.Acf.Core.Authoring.Vsc
{
    /// <summary>
    /// Watches the files that elements write, so that edits made outside the IDE reach the tree
    /// node of the element. Saving a file itself is bracketed by Suspend and Resume.
    /// </summary>
    public interface IAcfFileWatcher
    {
        void AddFileToWatch(string fileName, IAcfTreeNode node);

        void SuspendFileToWatch(string fileName);

        void ResumeFileToWatch(string fileName);

        /// <summary>Stops watching the file (it was removed from the project).</summary>
        void RemoveFileToWatch(string fileName);
    }
}
