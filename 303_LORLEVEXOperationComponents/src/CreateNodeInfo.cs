/*
 * Immutable holder that pairs a communication connection with its connection path, both fixed at
 * construction.
 */
using LORLEVEX.Comm;

namespace LORLEVEX.OperationComponents
{
    public class CreateNodeInfo
    {
        public CreateNodeInfo( CommConnection connection, string connectionPath )
        {
            Connection = connection;
            ConnectionPath = connectionPath;
        }

        public CommConnection Connection { get; }
        public string ConnectionPath { get; }
    }
}
