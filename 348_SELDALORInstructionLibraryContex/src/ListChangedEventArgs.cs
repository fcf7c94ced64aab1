/*
 * Carries the old and new contents of a changed string list to event handlers. The new list is
 * required, while the previous list may be null when no list existed before.
 */
using System;
using System.Collections.Generic;

namespace SELDALOR.InstructionLibrary.Context
{
    public class ListChangedEventArgs : EventArgs
    {
        private readonly List<String> previousList;

        private readonly List<String> newList;

        public ListChangedEventArgs(List<String> previousList, List<String> newList)
        {
            if (newList == null)
            {
                throw new ArgumentNullException("newList");
            }
            // The previous list is allowed to be null and is stored as given.
            this.previousList = previousList;
            this.newList = newList;
        }

        public List<String> PreviousList
        {
            get
            {
                return previousList;
            }
        }
        public List<String> NewList
        {
            get
            {
                return newList;
            }
        }
    }
}
