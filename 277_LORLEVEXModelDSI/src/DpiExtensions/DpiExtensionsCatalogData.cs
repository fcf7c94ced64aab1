using LORLEVEX.Utilities;

namespace LORLEVEX.Model.DSI.DpiExtensions
{
    /// <summary>
    /// Values that are read from catalog file
    /// </summary>
    public class DpiExtensionsCatalogData : FreezableBase
    {
        /// <summary>
        /// Defaults to unsupported until the catalog says otherwise.
        /// </summary>
        private bool m_isSupported = false;
        /// <summary>
        /// Flags whether the unit supports the new messages on the DPI port. 
        /// DPI port messages support user text.
        /// </summary>
        /// <value><c>true</c> if is supported by unit; otherwise, <c>false</c>.</value>
        public bool IsSupported
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return m_isSupported; }
            set
            {
                FailIfImmutable();
                m_isSupported = value;
            }
        }
        /// <summary>
        /// Zero is the default when the catalog names no parameter; Initialize looks the number up,
        /// and if it is not found the parameter stays null.
        /// </summary>
        private ushort m_cmdStatSelectParameter = 0;
        /// <summary>
        /// Parameter number containing selection byte for CommCmdStatus.
        /// </summary>
        public ushort CmdStatSelectParameter
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return m_cmdStatSelectParameter; }
            set
            {
                FailIfImmutable();
                m_cmdStatSelectParameter = value;
            }
        }

        public override Utilities.IFreezable CloneUnfrozen()
        {
            // The copy starts unfrozen, so its setters work whatever the state of the source.
            return new DpiExtensionsCatalogData { IsSupported = IsSupported
                , CmdStatSelectParameter = CmdStatSelectParameter};
        }
    }
}
