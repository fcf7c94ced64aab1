/*
 * Schedules scan tasks, each added with a rate and a state object; Start and Stop control
 * scanning.
 */
namespace TORLELIX.ModelInterface.Comms
{
    public interface IScanManager
    {
        void AddTask(long rate, IScanItemTask txn, object state);

        void RemoveTask(IScanItemTask txn);

        void Start();

        void Stop();
    }
}
