namespace LORLEVEX.Model.DPI.Router
{
    using System.Collections.Generic;
    using System.Diagnostics;
    using Utilities;


    /// <summary>
    /// Defines the parameters that hold an address value.
    /// </summary>
    public class IPAddressParametersData : FreezableBase
    {
        /// <summary>
        /// The flag and the list can only be changed until the object is frozen; FailIfImmutable
        /// blocks later writes.
        /// </summary>
        bool m_isDiagnostic;

        /// <summary>
        /// Specifies whether the parameter(s) are diagnostic for the source value.
        /// </summary>
        public bool IsDiagnostic
        {
            [DebuggerStepThrough]
            get { return m_isDiagnostic; }
            set
            {
                FailIfImmutable();
                m_isDiagnostic = value;
            }
        }

        /// <summary>
        /// The index into the parameters.
        /// </summary>
        public IList<ushort> Parameters { get; private set; } = new List<ushort>();

        protected override void OnFrozen()
        {
            // The list is swapped for a read-only wrapper when frozen, so Add after freezing
            // throws even through the IList reference.
            this.Parameters = this.Parameters.AsReadOnly();
            base.OnFrozen();
        }

        public override IFreezable CloneUnfrozen()
        {
            // The clone copies the list so that the unfrozen copy can be edited without changing
            // the frozen original.
            return new IPAddressParametersData
            {
                IsDiagnostic = this.IsDiagnostic,
                Parameters = new List<ushort>(this.Parameters)
            };
        }
    }
}
