/*
 * Event data for data model changes, carrying a hint of what changed and the affected property
 * name. Two subclasses add slot details for two kinds of module configuration.
 * NEOConfigChangedEventArgs also records old and new slots, the operation type, and a list of slot
 * moves, each held as a SlidingAction pair.
 */
using System;
using System.Collections.Generic;

namespace TorvaZa.ConnectedComponentsWorkbench.DeviceConfigurationServiceInterface
{
    public class DataModelEventArgs : EventArgs
    {
        /// <summary>
        /// Without a property name, Property is the empty string rather than null.
        /// </summary>
        public DataModelEventArgs(eHint hint)
        {
            this.Hint = hint;
            this.Property = "";
        }

        public DataModelEventArgs(eHint hint, string prop)
        {
            this.Hint = hint;
            this.Property = prop;
        }


        public eHint Hint { get; set; }

        public String Property { get; set; }

        /// <summary>
        /// Every derived constructor forwards its hint to the base unchanged.
        /// </summary>
        public enum eHint
        {
            DataChanged,
            ActionsChanged,
            ConfigObjectRemoved
        };
    }

    public class UPMConfigChangedEventArgs : DataModelEventArgs
    {
        /// <summary>
        /// Sets Slot and IsUpIOModule; Property stays empty because the hint-only base constructor
        /// is used.
        /// </summary>
        public UPMConfigChangedEventArgs(DataModelEventArgs.eHint hint, int slot, bool isUpIOModule)
            : base(hint)
        {
            this.Slot = slot;
            this.IsUpIOModule = isUpIOModule;
        }

        /// <summary>
        /// This overload leaves IsUpIOModule at false.
        /// </summary>
        public UPMConfigChangedEventArgs(DataModelEventArgs.eHint hint, string prop, int slot)
            : base(hint, prop)
        {
            this.Slot = slot;
        }

        public int Slot { get; set; }

        public bool IsUpIOModule { get; set; }
    }

    public class NEOConfigChangedEventArgs : DataModelEventArgs
    {

        /// <summary>
        /// Both slots are nullable and stored as given; the list reference is kept, not copied, and
        /// ModuleObject defaults to null.
        /// </summary>
        public NEOConfigChangedEventArgs(DataModelEventArgs.eHint hint, int? oldSlot, int? newSlot,
            NEOConfigChangedEventArgs.eOperationType operationType, IList<NEOConfigChangedEventArgs.SlidingAction> sildingActions, object moduleObject = null)
            : base(hint)
        {
            this.OldSlot = oldSlot;
            this.NewSlot = newSlot;
            this.OperationType = operationType;
            this.SlidingActions = sildingActions;
            this.ModuleObject = moduleObject;
        }

        /// <summary>
        /// Same as the overload above, but it also sets Property through the base constructor.
        /// </summary>
        public NEOConfigChangedEventArgs(DataModelEventArgs.eHint hint, string prop, int? oldSlot, int? newSlot,
            NEOConfigChangedEventArgs.eOperationType operationType, IList<NEOConfigChangedEventArgs.SlidingAction> slidingActions, object moduleObject = null)
            : base(hint, prop)
        {
            this.OldSlot = oldSlot;
            this.NewSlot = newSlot;
            this.OperationType = operationType;
            this.SlidingActions = slidingActions;
            this.ModuleObject = moduleObject;
        }
        

        public int? NewSlot { get; set; }

        public int? OldSlot { get; set; }

        public enum eOperationType
        {
            AddNew,
            InsertNew,
            Move,
            MoveInsert,
            Sliding,
            Delete
        };

        public eOperationType OperationType { get; set; }

        public IList<SlidingAction> SlidingActions { get; set; }

        public object ModuleObject { get; set; }

        /// <summary>
        /// Records one module moving from OldSlot to NewSlot, for example from 2 to 3, as part of
        /// an operation's SlidingActions.
        /// </summary>
        public class SlidingAction
        {

            public SlidingAction(int oldSlot, int newSlot)
            {
                this.OldSlot = oldSlot;
                this.NewSlot = newSlot;
            }

            public int NewSlot { get; set; }
            public int OldSlot { get; set; }
        }

    }

}
