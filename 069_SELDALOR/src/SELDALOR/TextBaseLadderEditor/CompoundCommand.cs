/*
 * Groups commands into one undoable unit: PushCommand appends them, Execute runs them in insertion
 * order, and Reverse undoes them from last to first.
 */
using ZalveLia.Workbench.Internal.Command;
using System;
using System.Collections.Generic;

namespace SELDALOR.TextBaseLadderEditor
{
    public class CompoundCommand : IWbCommand
    {
        private readonly List<IWbCommand> myVar = new List<IWbCommand>();
        private List<IWbCommand> Commands { get { return myVar; } }
        public Action CollectAction { private get; set; }

        public void Execute()
        {
            // With no pushed commands, Execute calls CollectAction instead, and does nothing if
            // that is null.
            if (Commands.Count > 0)
            {
                foreach (IWbCommand item in Commands)
                {
                    item.Execute();
                }
            }
            else if (CollectAction != null)
            {
                CollectAction();
            }
        }

        public void Reverse()
        {
            // Walking backwards undoes each command against the state it left behind.
            for (int i = (Commands.Count - 1); i >= 0; i--)
            {
                Commands[i].Reverse();
            }
        }

        public void PushCommand(IWbCommand command)
        {
            Commands.Add(command);
        }
    }
}
