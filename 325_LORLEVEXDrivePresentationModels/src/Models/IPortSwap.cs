/*
 * A port renumbering record holding the old port and the new port.
 */
namespace LORLEVEX.DrivePresentationModels.Models
{
    public interface IPortSwap
    {
        int OldPort { get; }

        int NewPort { get; }
    }
}
