/*
 * Converts a drive's source-select parameter to and from a single "selected" flag, based on which
 * port the connected comm module occupies and whether that module carries hsDSI comm data. The
 * constructor stores three catalog values: one for the drive port, one for DSI and one for hsDSI.
 * ParameterToValue reads the parameter and returns true only when its value matches the module's
 * current port. ValueToParameter does the reverse, choosing the value to write when the flag is
 * set to true.
 */
namespace LORLEVEX.Model.DSI.DeviceOtherInfo
{
    using System;
    using LORLEVEX.Model.Core;
    using LORLEVEX.Model.DSI.CommIo;
    using LORLEVEX.Model.DSI.Parameters;
    using LORLEVEX.Model.StdDrive;
    using LORLEVEX.Utilities;
    using LORLEVEX.Model.StdDrive.Node;

    /// <summary>
    /// hSDSI port select
    /// </summary>
    internal class HsDsiPortSelect : BasePortSelect
    {
        /// <summary>
        /// The m drive value
        /// </summary>
        private ushort m_driveValue;

        /// <summary>
        /// The m DSI value
        /// </summary>
        private ushort m_dsiValue;

        /// <summary>
        /// The m hs DSI value
        /// </summary>
        private ushort m_hsDsiValue;

        /// <summary>
        /// Initializes a new instance of the <see cref="HsDsiPortSelect"/> class.
        /// </summary>
        /// <param name="owner">The owner.</param>
        /// <param name="info">The information.</param>
        /// <param name="pathID">The path ID.</param>
        /// <param name="description">The description.</param>
        public HsDsiPortSelect(
            DsiDeviceOtherInfoClass owner, 
            SelectionInfo info, 
            string pathID, 
            string description)
            : base(owner, (IDsiParameterItemEnum)owner.Parameters.Items[info.Parameter], pathID, description)
        {
            if (info.Drive.HasValue)
            {
                this.m_driveValue = info.Drive.Value;
            }
            else
            {
                // 0xFFFF stands in when the catalog gives no drive value, so the field is always
                // set; the same holds for the two fields below.
                this.m_driveValue = 0xFFFF;
            }

            if (info.Dsi.HasValue)
            {
                this.m_dsiValue = info.Dsi.Value;
            }
            else
            {
                this.m_dsiValue = 0xFFFF;
            }

            if (info.HsDsi.HasValue)
            {
                this.m_hsDsiValue = info.HsDsi.Value;
            }
            else
            {
                this.m_hsDsiValue = 0xFFFF;
            }
        }

        /// <summary>
        /// Parameters to value.
        /// </summary>
        /// <param name="paramValue">The parameter value.</param>
        /// <returns>
        /// True if the parameter is set to comms
        /// </returns>
        protected override bool ParameterToValue(int paramValue)
        {
            IModule commModule = this.Manager.Node.ConnectedModule;
            if (commModule.IsNull())
            {
                return false;
            }

            // Module type decides how port 5, and DSI on port 0, are read: an hsDSI module on port
            // 5 counts as hsDSI, while any other module there counts as DSI.
            bool isHs = commModule.Data.ContainsKey(typeof(IHsDsiCommIoClass).GUID);

            byte drivePort = this.Manager.PortNumber;
            byte? portOnModule = this.Manager.Node.GetPort(commModule);
            // The else-if chain tests the drive value first, so if two catalog values are equal,
            // only the first branch that matches is ever taken.
            if (paramValue == this.m_driveValue)
            {
                // A null port never equals the byte port number, so no module port leaves the flag
                // false.
                if (drivePort == portOnModule)
                {
                    return true;
                }
            }
            else if (paramValue == this.m_dsiValue)
            {
                if (portOnModule == 1)
                {
                    return true;
                }
                else if ((portOnModule == 5 || portOnModule == 0) && !isHs)
                {
                    return true;
                }
            }
            else if (paramValue == this.m_hsDsiValue)
            {
                if (portOnModule == 2)
                {
                    return true;
                }
                else if (portOnModule == 5 && isHs)
                {
                    return true;
                }
            }

            // A value matching none of the three, or a port that does not fit the matched value,
            // reads as not selected.
            return false;
        }

        /// <summary>
        /// Values to parameter.
        /// </summary>
        /// <returns>
        /// A ushort.
        /// </returns>
        protected override Response<ushort> ValueToParameter()
        {
            IModule commModule = this.Manager.Node.ConnectedModule;
            if (commModule.IsNull())
            {
                // With no module there is no port to map, so a failed result is returned and the
                // base class writes nothing.
                return new Response<ushort>(new Result("no connected comm module", DescriptionHelper.InvalidValueHeader(this)));
            }

            bool isHs = commModule.Data.ContainsKey(typeof(IHsDsiCommIoClass).GUID);

            byte drivePort = this.Manager.PortNumber;
            byte? portOnModule = this.Manager.Node.GetPort(commModule);

            // Checked first, so a module on the drive's own port takes the drive value even if
            // that port is also 1, 2, 0 or 5.
            if (drivePort == portOnModule)
            {
                return new Response<ushort>(this.m_driveValue, DateTime.MinValue);
            }

            if (portOnModule == 1)
            {
                return new Response<ushort>(this.m_dsiValue, DateTime.MinValue);
            }

            if (portOnModule == 2)
            {
                return new Response<ushort>(this.m_hsDsiValue, DateTime.MinValue);
            }

            // Port 0 maps to the DSI value whatever the module type.
            if (portOnModule == 0)
            {
                return new Response<ushort>(this.m_dsiValue, DateTime.MinValue);
            }

            // An hsDSI module on port 5 maps to the hsDSI value; any other module on port 5 falls
            // through to the DSI value.
            if (portOnModule == 5 && isHs)
            {
                return new Response<ushort>(this.m_hsDsiValue, DateTime.MinValue);
            }

            if (portOnModule == 5)
            {
                return new Response<ushort>(this.m_dsiValue, DateTime.MinValue);
            }

            // A null port fails every comparison above and ends here, reported as "null" in the
            // message.
            return new Response<ushort>(
                new Result("comm port is not known value: " + (portOnModule.HasValue ? Math2.ToDecString(portOnModule.Value) : "null"),
                DescriptionHelper.InvalidValueHeader(this)));
        }
    }
}
