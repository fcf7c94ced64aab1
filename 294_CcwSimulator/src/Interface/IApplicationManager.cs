/*
 * Exposes the parsed CcwArgs and an initializer taking a string array.
 */
namespace Ccw.Simulator.Interface
{
    public interface IApplicationManager
    {
        ICcwArgs CcwArgs { get; }
        void InitializeAppliaction(string[] e);
    }
}
