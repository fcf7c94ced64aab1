using ZalveLia.ObviFen.DeviceManagement;

namespace ZalveLia.ObviFen.Control
{
    /// <summary>
    /// Wraps one OEM_parameter row of the project database, as Isa5ResourceTargetParameter wraps a
    /// ResPara row; its parent is an I/O device, whose RefDevice key the row takes.
    /// </summary>
    public class Isa5OemParameter : Isa5ResourceTargetParameter, IIsa5OemParameter
    {
        internal new ProjectStructure.OEM_parameterRow GetRow()
        {
            return (ProjectStructure.OEM_parameterRow)_row;
        }
    }
}
