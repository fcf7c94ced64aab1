/*
 * A peripheral choice with a category, a name and a description.
 */
namespace LORLEVEX.DrivePresentationModels.Models
{
    public interface IPeripheralToAdd
    {
        string Category { get; }

        string Name { get; }

        string AddPeriphDesc { get; }
    }
}
