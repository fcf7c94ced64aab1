/*
 * Declares changing data that holds a node's saved ConnectionInfo, together with event args that
 * carry the connection behind a translator status event.
 */
using LORLEVEX.Model.Core.Properties;
using LORLEVEX.Utilities;
using System;

namespace LORLEVEX.Model.Core
{
    [System.Diagnostics.DebuggerStepThrough]
    internal class SavedConnectionChange : BasicChangingData<ConnectionInfo, INode>, ISavedConnectionChange
    {
        public SavedConnectionChange(INode node)
            : base(node, "SavedConnectionChange")
        {
        }

        /// <summary>
        /// Wraps the value with an empty string and the caller's timestamp.
        /// </summary>
        public override Datum<ConnectionInfo> GetData(ConnectionInfo value, DateTime utcTimeStamp)
        {
            return new Datum<ConnectionInfo>(value, string.Empty, utcTimeStamp);
        }

        public override string Description
        {
            get { return Resources.SavedConnection_Desc; }
        }

        /// <summary>
        /// The default is a null connection stamped DateTime.MinValue, built through GetData like
        /// any other value.
        /// </summary>
        public override Datum<ConnectionInfo> Default
        {
            get
            {
                return GetData(null, DateTime.MinValue);
            }
        }
    }

    [System.Diagnostics.DebuggerStepThrough]
    public class TranslatorStatusEventArgs : EventArgs
    {
        /// <summary>
        /// Set only by the constructor; it may be null because nothing checks it.
        /// </summary>
        public Utilities.Message.IConnection Connection { get; private set; }
        #region Construction

        public TranslatorStatusEventArgs(Utilities.Message.IConnection connection)
            : base()
        {
            this.Connection = connection;
        }
        #endregion
    }
}
