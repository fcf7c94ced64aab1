using System;
using SELDALOR.ControlFlash;
using System.Windows.Forms;

using TORLELIX.ModelInterface.CIP;
using TORLELIX.ModelInterface.Comms;
using TORLELIX.ModelInterface.Entry;

namespace TORLELIX.ModelInterface.Common
{
    /// <summary>
    /// Define single action UI in GSR application
    /// </summary>
    public class OnlineOfflineAction
    {       
        /// <summary>
        /// Initializes a new instance of the OnlineOfflineAction class.
        /// </summary>
        /// <param name="type">The type.</param>
        public OnlineOfflineAction(ActionType type)
        {
            // Every new action is placed under the root key. Callers change ActionParentKey to
            // move it.
            this.ActionParentKey = BaseContext.RootKey;
            this.ActiveType = type;
        }

        /// <summary>
        /// Determines whether the specified ActionType is equal to the current instance.
        /// </summary>
        /// <param name="obj">The ActionType to compare.</param>
        /// <returns>true if equal the specified System.Object instance;otherwise, false.</returns>
        public override bool Equals(object obj)
        {
            OnlineOfflineAction otherAction = obj as OnlineOfflineAction;
            if (otherAction == null)
            {
                return false;
            }
            // Actions are equal when they have the same parent key and type, so a list finds a
            // registered action by value.
            return this.ActionParentKey == otherAction.ActionParentKey &&
                this.ActiveType == otherAction.ActiveType;
        }

        /// <summary>
        /// Returns the hash code for the current instance.
        /// </summary>
        /// <returns>A hash code for the current instance.</returns>
        public override int GetHashCode()
        {
            // ActionParentKey must not be null, or this throws. Changing either property after an
            // action is placed in a hashed collection means it can no longer be found there.
            return this.ActionParentKey.GetHashCode() ^ this.ActiveType.GetHashCode();
        }

        /// <summary>
        /// Gets or sets the type.
        /// </summary>
        /// <value>The type.</value>
        public ActionType ActiveType { get; set; }

        /// <summary>
        /// Gets or sets the node key.
        /// </summary>
        /// <value>The node key.</value>
        public string ActionParentKey { get; set; }
    }
}
