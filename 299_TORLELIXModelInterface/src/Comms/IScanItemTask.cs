/*
 * A named unit of scan work, run by Execute with a caller-supplied state object.
 */
namespace TORLELIX.ModelInterface.Comms
{
    public interface IScanItemTask
    {
        void Execute(object state);

        string Name { get; }
    }
}
