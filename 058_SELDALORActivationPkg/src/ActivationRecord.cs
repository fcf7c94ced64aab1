using System;
using System.Runtime.InteropServices;

namespace SELDALOR.ActivationPkg
{
    /// <summary>
    /// Reads the installed activation through the activation client library.
    /// </summary>
    public class ActivationRecord : IActivationRecord
    {

        #region Imported function

        // Below is the FTA Activation Client DLL

        [DllImport("FTASecurityClient.dll", EntryPoint = "IsDeveloperEdition")]
        private static extern int IsDeveloperEdition();

        [DllImport("FTASecurityClient.dll", EntryPoint = "IsStandardEdition")]
        private static extern int IsStandardEdition();

        [DllImport("FTASecurityClient.dll", EntryPoint = "GetFeatureName")]
        private static extern IntPtr GetFeatureName();

        [DllImport("FTASecurityClient.dll", EntryPoint = "GetFeatureVersion")]
        private static extern IntPtr GetFeatureVersion();

        [DllImport("FTASecurityClient.dll", EntryPoint = "GetPerFeatureName")]
        private static extern IntPtr GetPerFeatureName();

        [DllImport("FTASecurityClient.dll", EntryPoint = "GetPerFeatureVersion")]
        private static extern IntPtr GetPerFeatureVersion();

        #endregion

        #region Properties

        /// <summary>
        /// Gets the activation feature name.
        /// </summary>
        public string ActivationFeatureName
        {
        	// PtrToStringAnsi returns null when the native call returns a zero pointer, so callers
        	// must handle a null name.
        	get { return Marshal.PtrToStringAnsi(GetFeatureName()); }
        }

        /// <summary>
        /// Gets the activation feature version.
        /// </summary>
        public string ActivationFeatureVersion
        {
            get { return Marshal.PtrToStringAnsi(GetFeatureVersion()); }

        }

        /// <summary>
        /// Gets the activation per feature name.
        /// </summary>
        public string ActivationPerFeatureName
        {
            get { return Marshal.PtrToStringAnsi(GetPerFeatureName()); }
        }

        /// <summary>
        /// Gets the activation per feature version.
        /// </summary>
        public string ActivationPerFeatureVersion
        {
            get { return Marshal.PtrToStringAnsi(GetPerFeatureVersion()); }

        }

        #endregion

        #region Constructor

        /// <summary>
        /// Nothing is loaded here, so a missing or broken FTASecurityClient.dll only shows up as an
        /// exception on the first property or edition call.
        /// </summary>
        public ActivationRecord()
        {
        }

        #endregion

        #region Methods IActivationRecord interface

        public bool IsDevEdition()
        {
            // The native result is a C-style flag: any nonzero value counts as true, not just 1.
            return IsDeveloperEdition() != 0;
        }

        public bool IsStandEdition()
        {
            // Standard and developer are asked separately, so both or neither may report true;
            // callers decide which wins.
            return IsStandardEdition() != 0;
        }

        #endregion
    }
}
