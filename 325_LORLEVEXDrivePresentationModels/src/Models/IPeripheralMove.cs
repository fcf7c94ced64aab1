/*
 * A move target made of a destination location number and a display name.
 */
namespace LORLEVEX.DrivePresentationModels.Models
{
    public interface IPeripheralMove
    {
        int ToLocation { get; }
        string Name { get; }
    }
}
