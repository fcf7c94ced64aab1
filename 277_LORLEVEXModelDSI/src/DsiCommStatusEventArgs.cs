/*
 * Carries the connection, DSI node and translator status for a communication-status event. All
 * three are set once in the constructor and cannot be changed afterwards.
 */
using System;

using LORLEVEX.Model.Core;
using LORLEVEX.Model.DSI.Node;
using LORLEVEX.Utilities.Message;

namespace LORLEVEX.Model.DSI
{
    [System.Diagnostics.DebuggerStepThrough]
    public class DsiCommStatusEventArgs : EventArgs
    {
        #region declarations

        public IConnection Connection { get; private set; }
        public TranslatorStatus Status { get; private set; }
        public IDsiNode Node { get; private set; }

        #endregion declarations

        #region constructor
        public DsiCommStatusEventArgs( IConnection connection, IDsiNode node, TranslatorStatus status )
        {
            Connection = connection;
            Node = node;
            Status = status;
        }
        #endregion constructor

    }
}
