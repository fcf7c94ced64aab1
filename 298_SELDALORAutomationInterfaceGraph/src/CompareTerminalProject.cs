using SELDALOR.AutomationInterface.Types;
using SELDALOR.AutomationInterface.Types.Interfaces;
using SELDALOR.AutomationInterface.Types.Exceptions;
using SELDALOR.AutomationInterface.Logger;
using SELDALOR.AutomationInterface.GraphicTerminal.Types;
using SELDALOR.AutomationInterface.GraphicTerminal.Types.Compare;
using SELDALOR.AutomationInterface.GraphicTerminal.Types.Compare.Tag;

namespace SELDALOR.AutomationInterface.GraphicTerminal
{
    /// <summary>
    /// Has no members; constructing it does nothing.
    /// </summary>
    public class CompareTerminalProject
    {

        public CompareTerminalProject()
        {

        }
    }
}
