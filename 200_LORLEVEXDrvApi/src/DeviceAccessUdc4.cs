/*
 * Common base for device access objects built over a device model module. A static factory picks
 * the DSI or DPI implementation from the module's node type, and the constructors keep the module
 * and its node for shared members. The inherited port-number APIs are sealed here and forward to
 * richer overloads: they type parameters as real parameters, pass false as an extra flag, or use
 * port 0 where the caller gives no port. The members that answer without forwarding are
 * IsDeviceOnline, GetImage, IsDeviceReadOnly and FastOfflineLaunch.
 */
using System;
using LORLEVEX.Model.DPI.Node;
using LORLEVEX.Model.DSI.Node;
using LORLEVEX.Model.Core;
using ZenmeTro;
using LORLEVEX.DrvApi;
using LORLEVEX.Model.DSI.Parameters;
using LORLEVEX.Utilities.Message;
using LORLEVEX.Utilities;


namespace LORLEVEX.DrvApi {
    /// <summary>
    /// Base for model-backed device access: the port/number overloads are sealed and all route
    /// through ParameterID-based overloads with ParameterType.RealParameter.
    /// </summary>
    public abstract class DeviceAccessUdc4 : DeviceAccess {

        /// <summary>
        /// The base node used for the node properties.
        /// </summary>
        protected INode m_BaseNode;

        /// <summary>
        /// Tha base node module
        /// </summary>
        protected IModule m_BaseModule;

        /// <summary>
        /// Commonly used return code (0 indicates success)
        /// </summary>
        public const int RADSDK_SUCCESS = 0;

        /// <summary>
        /// Returns null for a null module, for a node that is neither DSI nor DPI, and when a
        /// constructor throws; in that last case the exception is only written to the trace output.
        /// </summary>
        public static DeviceAccessUdc4 CreateInstance(IModule idfModule, eClientApp New_eClientApp) {
            if (idfModule == null) {
                return null;
            }
            try {
                // DSI is checked first, so a node implementing both node interfaces gets DSI
                // access.
                if (IsModuleTypeDSI(idfModule)) {
                    return new DeviceAccessUdc4Dsi(idfModule, New_eClientApp);
                }
                if (IsModuleTypeDPI(idfModule)) {
                    return new DeviceAccessUdc4Dpi(idfModule, New_eClientApp);
                }
            } catch (Exception e) {
                System.Diagnostics.Trace.WriteLine(e.ToString());
            }
            return null;
        }
          

        private static bool IsModuleTypeDSI(IModule idfModule) {
            // A null Node fails the type test and yields false rather than throwing.
            return idfModule.Node is IDsiNode;
        }

        private static bool IsModuleTypeDPI(IModule idfModule) {
            return idfModule.Node is IDpiNode;
        }

        /// <summary>
        /// Leaves m_BaseModule and m_BaseNode null, so a subclass using this constructor must set
        /// them before GetImage or IsDeviceOnline run.
        /// </summary>
        protected DeviceAccessUdc4() {
            // Set in both constructors, so every instance starts at the highest access level.
            AccessLevelSetToHighest = true;
        }

        /// <summary>
        /// Keeps the module and its node for shared members such as GetImage and IsDeviceOnline.
        /// </summary>
        protected DeviceAccessUdc4(IModule idfModule, eClientApp New_eClientApp) : base(New_eClientApp) {
            this.m_BaseModule = idfModule;
            this.m_BaseNode = idfModule.Node;
            AccessLevelSetToHighest = true;
        }


        /// <summary>
        /// Defaults to writable; subclasses may override.
        /// </summary>
        public virtual bool IsDeviceReadOnly() {
            return false;
        }
        /// <copydoc cref="ConvertParameterInternalValueToEngineer()"/>
        public sealed override int ConvertParameterInternalValueToEngineer(int nPortValue, int nParameterNumber, int nParameterValue, out string strParameterEngineerValue) {
            // For example, port 0 and parameter 5 are passed on as ParameterID(0, 5,
            // RealParameter), with the value and out argument unchanged.
            return ConvertParameterInternalValueToEngineer(new ParameterID(nPortValue, nParameterNumber, ParameterType.RealParameter), nParameterValue, out strParameterEngineerValue);
        }
        /// <copydoc cref="GetImage()" />
        public override System.Drawing.Image GetImage(int nPortValue) {
            // The port is ignored: every port gets the node's large image.
            return this.m_BaseNode.LargeImage;
        }
        /// <copydoc cref="ConvertParameterEngineerValueStringToInternal()"/>
        public sealed override int ConvertParameterEngineerValueStringToInternal(int nPortValue, int nParameterNumber, string strParameterEngineerValue, out int nParameterValue) {
            return ConvertParameterEngineerValueStringToInternal(new ParameterID(nPortValue, nParameterNumber, ParameterType.RealParameter), strParameterEngineerValue, out nParameterValue);
        }

        /// <copydoc cref="GetParameterValue"/>
        public sealed override int GetParameterValue(int nPortValue, int nParameterNumber, out int nParameterValue) {
            return GetParameterValue(new ParameterID(nPortValue, nParameterNumber, ParameterType.RealParameter), out nParameterValue);
        }

        /// <copydoc cref="SetParameterValue"/>
        public sealed override int SetParameterValue(int nPortValue, int nParameterNumber, int nParameterValue) {
            return SetParameterValue(new ParameterID(nPortValue, nParameterNumber, ParameterType.RealParameter), nParameterValue);
        }

        /// <copydoc cref="GetParameterEngineerValueString"/>
        public sealed override int GetParameterEngineerValueString(int nPortValue, int nParameterNumber, out string strParameterEngineerValue) {
            return GetParameterEngineerValueString(new ParameterID(nPortValue, nParameterNumber, ParameterType.RealParameter), out strParameterEngineerValue);
        }

        /// <copydoc cref="SetParameterEngineerValueString"/>
        public sealed override int SetParameterEngineerValueString(int nPortValue, int nParameterNumber, string strParameterEngineerValue) {
            return SetParameterEngineerValueString(new ParameterID(nPortValue, nParameterNumber, ParameterType.RealParameter), strParameterEngineerValue);
        }

        /// <copydoc cref="SendGeneric"/>
        public sealed override int SendGeneric(int nPortValue, int nService, int nClass, int nInstance, int nAttribute, ref byte[] DataArray, ref int nDataSize) {
            // Forwards with false inserted after the port; the other arguments, including the ref
            // buffer and size, pass through unchanged.
            return SendGeneric(nPortValue, false, nService, nClass, nInstance, nAttribute, ref DataArray, ref nDataSize);
        }

        /// <copydoc cref="GetEnumText"/>
        public sealed override int GetEnumText(int nPortValue, int nParameterNumber, int nEnumValue, out string strEnumText) {
            // The enum value is passed through unchanged; only port and parameter number are
            // wrapped.
            return GetEnumText(new ParameterID(nPortValue, nParameterNumber, ParameterType.RealParameter), nEnumValue, out strEnumText);
        }

        /// <copydoc cref="GetFileCount"/>
        public sealed override int GetFileCount(int nPortValue, out int nFileCount) {
            // File and group queries forward port and number arguments with RealParameter as a
            // separate argument, not wrapped in a ParameterID.
            return GetFileCount(nPortValue, ParameterType.RealParameter, out nFileCount);
        }

        /// <copydoc cref="GetFileName"/>
        public sealed override int GetFileName(int nPortValue, int nFileNumber, out string strFileName) {
            return GetFileName(nPortValue, ParameterType.RealParameter, nFileNumber, out strFileName);
        }

        /// <copydoc cref="GetFullParameterDescription"/>
        public sealed override int GetFullParameterDescription(int nPortValue, int nParameterNumber, out structFullParameterInfo structFullParameter) {
            return GetFullParameterDescription(new ParameterID(nPortValue, nParameterNumber, ParameterType.RealParameter), out structFullParameter);
        }

        /// <copydoc cref="GetGroupCount"/>
        public sealed override int GetGroupCount(int nPortValue, int nFileNumber, out int nGroupCount) {
            return GetGroupCount(nPortValue, ParameterType.RealParameter, nFileNumber, out nGroupCount);
        }

        /// <copydoc cref="GetGroupName"/>
        public sealed override int GetGroupName(int nPortValue, int nFileNumber, int nGroupNumber, out string strGroupName) {
            return GetGroupName(nPortValue, ParameterType.RealParameter, nFileNumber, nGroupNumber, out strGroupName);
        }

        /// <copydoc cref="GetLastParameterNumber"/>
        public sealed override int GetLastParameterNumber(int nPortValue, out int nParameterNumber) {
            // Only the Number of the returned ID is exposed; its port and type are dropped. rc is
            // returned whether or not the lookup succeeded, so check rc before trusting the
            // number.
            ParameterID id;
            var rc = GetLastParameterNumber(nPortValue, ParameterType.RealParameter, out id);
            nParameterNumber = id.Number;
            return rc;
        }

        /// <copydoc cref="GetLogicStatusAndFeedBack()"/>
        public sealed override int GetLogicStatusAndFeedBack(out int nLogicStatusValue, out float fFeedBackValue) {
            // Portless overloads query port 0.
            return GetLogicStatusAndFeedBack(0, out nLogicStatusValue, out fFeedBackValue);
        }

        /// <copydoc cref="GetLogicStatusAndFeedBack()"/>
        public sealed override int GetLogicStatusAndFeedBack(out int nLogicStatusValue, out int nFeedBackValue) {
            // Same as the float overload but with integer feedback, also on port 0.
            return GetLogicStatusAndFeedBack(0, out nLogicStatusValue, out nFeedBackValue);
        }

        /// <copydoc cref="GetParameterFormulaLinks"/>
        public sealed override int GetParameterFormulaLinks(int nPortValue, int nParameterNumber, out int nMultiplierLink, out int nDivisorLink, out int nBaseLink, out int nOffsetLink) {
            // All four link outputs are assigned by the ParameterID overload; this wrapper sets
            // none of them itself.
            return GetParameterFormulaLinks(new ParameterID(nPortValue, nParameterNumber, ParameterType.RealParameter), out nMultiplierLink, out nDivisorLink, out nBaseLink, out nOffsetLink);
        }

        /// <copydoc cref="GetParameterLinkValue"/>
        public sealed override int GetParameterLinkValue(int nPortValue, int nParameterNumber, out int nLinkValue) {
            return GetParameterLinkValue(new ParameterID(nPortValue, nParameterNumber, ParameterType.RealParameter), out nLinkValue);
        }
        /// <copydoc cref="GetPortDeviceExtendedSupportBits"/>
        public sealed override int GetPortDeviceExtendedSupportBits(int nPortValue, out ExtendedProductOptionSupportBits extendedSupportBits) {
            // Support-bit queries forward with false inserted after the port.
            return GetPortDeviceExtendedSupportBits(nPortValue, false, out extendedSupportBits);
        }
        /// <copydoc cref="GetPortDeviceSupportBits"/>
        public sealed override int GetPortDeviceSupportBits(int nPortValue, out ProductOptionSupportBits supportBits) {
            return GetPortDeviceSupportBits(nPortValue, false, out supportBits);
        }

        /// <copydoc cref="GetReferenceOrFeedBackInfo()"/>
        public sealed override int GetReferenceOrFeedBackInfo(out StructReferenceOrFeedBackInfo structRefenceFeedBackInfo) {
            // Portless; uses port 0 like GetLogicStatusAndFeedBack.
            return GetReferenceOrFeedBackInfo(0, out structRefenceFeedBackInfo);
        }

        /// <copydoc cref="IsDeviceOnline"/>
        public sealed override int IsDeviceOnline(out bool bDeviceIsOnline) {
            // Online means the node's connection is not offline. The call always returns
            // RADSDK_SUCCESS, so the answer is only in the out value.
            bDeviceIsOnline = !m_BaseNode.Connection.IsOffline();
            return RADSDK_SUCCESS;
        }

        /// <copydoc cref="SetParameterLinkValue"/>
        public sealed override int SetParameterLinkValue(int nPortValue, int nParameterNumber, int nSinkValue) {
            return SetParameterLinkValue(new ParameterID(nPortValue, nParameterNumber, ParameterType.RealParameter), nSinkValue);
        }

        /// <summary>
        /// Constant true, whatever the device or connection state.
        /// </summary>
        public override bool FastOfflineLaunch {
            get {
                return true;
            }
        }
    }
}
