/*
 * Defines project event arguments. The constructor sets the project and the added and removed
 * flags, which are held as public fields that callers can change.
 */
using ZalveLia.Acf.Core.Authoring;
using System;

namespace ZalveLia.Acf.Internal.Core
{
    public class SolutionEventProjectArgs : EventArgs
    {
        public IAcfProject Project;
        public bool Added;
        public bool Removed;

        public SolutionEventProjectArgs(IAcfProject project, bool isAdded, bool isRemoved)
        {
            Project = project;
            Added = isAdded;
            Removed = isRemoved;
        }
    }
}
