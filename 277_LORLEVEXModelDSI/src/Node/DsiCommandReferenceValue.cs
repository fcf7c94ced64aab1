/*
 * Holds the node-wide command reference as a changing datum: a list of CommandReference entries
 * indexed by port number. Default builds the starting list from each drive port's last
 * ReferenceFeedback preload. Validation and write permission are delegated to the owning node
 * manager, and writes are refused unless that manager's control is currently controlling.
 */
using System;
using System.Collections.Generic;
using LORLEVEX.Model.Core;
using LORLEVEX.Model.DSI.ControlIo;
using LORLEVEX.Utilities;

namespace LORLEVEX.Model.DSI.Node
{
    internal class DsiCommandReferenceValue : BasicChangingData<NodeCommandReference, IDsiNode>, IDsiCommandReferenceValue
    {
        #region Constructors and Destructors

        public const string PathName = "CommandReference";
        public DsiCommandReferenceValue(IDsiNode owner)
            : base(owner, PathName)
        {
        }

        #endregion

        #region IChangingData<NodeCommandReference> Members

        /// <summary>
        /// The datum carries no display text, only the value and its timestamp.
        /// </summary>
        public override LORLEVEX.Utilities.Datum<NodeCommandReference> GetData(NodeCommandReference value, DateTime utcTimeStamp)
        {
            return new Datum<NodeCommandReference>(value, String.Empty, utcTimeStamp);
        }

        public override string Description
        {
            get
            {
                return Properties.Resources.Desc_CommandReference;
            }
        }

        public override Datum<NodeCommandReference> Default
        {
            get
            {
                List<CommandReference> commandReferenceArray = new List<CommandReference>();

                // Ports is keyed by port number, and that key is used as the list index; ports
                // that are not drives get no entry of their own.
                foreach (var module in Manager.Ports)
                {
                    if (!Manager.IsDrive(module.Value.ModuleId))
                    {
                        continue;
                    }
                    while (commandReferenceArray.Count <= module.Key) commandReferenceArray.Add(new CommandReference());

                    // Takes the preload from the port's cached ReferenceFeedback datum, so it
                    // reflects whatever was last read; StartProcess reads ReferenceFeedback before
                    // it writes this default.
                    ushort preload = (ushort)module.Value.ControlIo.ReferenceFeedback.Data.Value.ReferencePreload;
                    CommandReference cmd = new CommandReference(DsiCommonCommands.None, preload);
                    commandReferenceArray[module.Key] = cmd;
                }

                return GetData(new NodeCommandReference(commandReferenceArray), DateTime.MinValue);
            }
        }
        #endregion

        #region ICachedData<NodeCommandReference> Members

        public ValidateResponse<NodeCommandReference> TryGetValue(string valueString)
        {
            throw new System.NotSupportedException();
        }

        #endregion

        #region IWritableData<NodeCommandReference> Members

        public IWritable<NodeCommandReference> WriteSource { get; set; }
        #endregion

        #region IValidatable<NodeCommandReference> Members

        public ValidateResponse<NodeCommandReference> Validate(NodeCommandReference value)
        {
            return Manager.Validate(this, value);
        }

        #endregion

        #region IWritableInfo Members

        public Result CanWrite
        {
            get
            {
                // Control state is checked first, so the manager's own write rules are consulted
                // only while control is held.
                if (!Manager.Control.IsControlling)
                {
                    return new Result("Cannot write command and reference when not controlling");
                }

                return Manager.CanWrite(this);
            }
        }


        #endregion
    }
}
