namespace LORLEVEX.Model.DSI.DeviceOtherInfo
{
    using System;
    using LORLEVEX.Model.Core;
    using LORLEVEX.Model.DSI.CommIo;
    using LORLEVEX.Model.DSI.Parameters;
    using LORLEVEX.Model.StdDrive;
    using LORLEVEX.Utilities;

    /// <summary>
    /// Port select
    /// </summary>
    internal class DsiPortSelect : BasePortSelect
    {
        /// <summary>
        /// The m comm port value
        /// </summary>
        private ushort m_commPortValue;

        /// <summary>
        /// Initializes a new instance of the <see cref="DsiPortSelect"/> class.
        /// </summary>
        /// <param name="owner">The owner.</param>
        /// <param name="info">The information.</param>
        /// <param name="pathID">The path identifier.</param>
        /// <param name="description">The description.</param>
        public DsiPortSelect(IDsiDeviceOtherInfoClass owner, SelectionInfo info, string pathID, string description)
            : base(owner, (IDsiParameterItemEnum)owner.Parameters.Items[info.Parameter], pathID, description)
        {
            // Only the DSI value is used; this rule set has a single parameter value that stands
            // for comms.
            this.m_commPortValue = info.Dsi.Value;
        }

        /// <summary>
        /// Parameters to value.
        /// </summary>
        /// <param name="paramValue">The parameter value.</param>
        /// <returns>
        /// true if the parameter is set to comms
        /// </returns>
        protected override bool ParameterToValue(int paramValue)
        {
            // With no comm module attached, no parameter value can mean comms.
            IModule commModule = this.Manager.Node.ConnectedModule;
            if (commModule.IsNull())
            {
                return false;
            }

            byte? portOnModule = this.Manager.Node.GetPort(commModule); 
            // A match needs both the comms value and the module on port 1, 5 or 0; for example,
            // the comms value with the module on port 2 reads as false.
            if (paramValue == m_commPortValue 
                && (portOnModule == 1 || portOnModule == 5 || portOnModule == 0/*drive only*/ ))
            {
                return true;
            }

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
                return new Response<ushort>(new Result(
                        "connected comm module doesn't exist", 
                        DescriptionHelper.InvalidValueHeader(this)));
            }

            byte? portOnModule = this.Manager.Node.GetPort(commModule);
            // The same port list as ParameterToValue, so a value written here reads back as true.
            if (portOnModule == 1 || portOnModule == 5 || portOnModule == 0 /*drive only*/)
            {
                return new Response<ushort>(this.m_commPortValue, DateTime.MinValue);
            }

            return new Response<ushort>(new Result(
                "comm port placement is 'invalid': " + (portOnModule.HasValue ? Math2.ToDecString(portOnModule.Value): "null"),
                DescriptionHelper.InvalidValueHeader(this)));
        }
    }
}
