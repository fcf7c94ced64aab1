/*
 * Adapts a DSI device-access object to the ra acquisition interfaces. Parameters are polled on the
 * DSI node, every port with DSI control IO gets a status object, and it gets a control object
 * whenever that IO is supported. Unlike the DPI version, it does not check read-only mode or
 * online state before creating control. Its Fire methods raise events without checking IsDisposed.
 */
using ZenmeTro;
using System.Collections.Generic;
using System.Windows.Threading;

using ra = ZenmeTro;
using udc = LORLEVEX;
using term = LORLEVEX.Model.Core;
using ld = LORLEVEX.Model.StdDrive.Node;
using cd = LORLEVEX.Model.StdDrive.ControlIo;
using LORLEVEX.Model.DSI;
using LORLEVEX.Model.DSI.DeviceInfo;
using LORLEVEX.Model.DSI.ControlIo;

namespace LORLEVEX.DrvApi
{
    public class AcquisitionUpdateUdc4Dsi : ra.AcquisitionUpdate
    {
        #region Fields
        private ParametersAcqUpdateUdc4Dsi m_parametersUpdate;

        private StatusAcqCollectionUdc4Dsi m_statusUpdate;
        private ControlAcqCollectionUdc4Dsi m_controlUpdate;
        #endregion

        #region Access Properties
        protected internal DeviceAccessUdc4Dsi DeviceAccess
        {
            get { return this.DeviceAccessObj as DeviceAccessUdc4Dsi; }
        }
        #endregion

        protected internal AcquisitionUpdateUdc4Dsi(DeviceAccessUdc4Dsi deviceAccess,
                                                 ra.CommLostEventHandler commLostHandler)
            : base(deviceAccess, commLostHandler)
        {
            // Parameters
            this.m_parametersUpdate = new ParametersAcqUpdateUdc4Dsi(this, this.DeviceAccess.m_DsiNode);

            List<ra.StatusAcquisition> statusList = new List<ra.StatusAcquisition>();
            List<ra.ControlAcquisition> controlList = new List<ra.ControlAcquisition>();
            // Ports whose owner data lacks a DSI control-IO class get neither status nor control.
            foreach (var actInf in deviceAccess.m_PortDeviceInfo.Values)
            {
                IDsiControlIoClass control;
                if (actInf.Owner.Data.TryGetValue<IDsiControlIoClass>(out control))
                {
                    var status = new StatusAcqUdc4Dsi(this, actInf);
                    statusList.Add(status);

                    if (control.IsSupported)
                    {
                        // The control object receives its port's status object, as in the DPI
                        // version.
                        controlList.Add(new ControlAcqUdc4Dsi(this, actInf, status));
                    }
                }
            }
            m_statusUpdate = new StatusAcqCollectionUdc4Dsi(statusList);
            m_controlUpdate = new ControlAcqCollectionUdc4Dsi(controlList);

        }

        #region Public
        public override ra.IParametersAcquisition Parameters
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return this.m_parametersUpdate; }
        }
        public override ra.StatusAcquisitionCollection Status
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return this.m_statusUpdate; }
        }
        public override ra.ControlAcquisitionCollection Control
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return this.m_controlUpdate; }
        }
        #endregion

        #region Called Throughout class
        internal void FireCommLost(ra.CommLostEventArgs e)
        {
            this.OnCommLost(e);
        }
        internal void FireLostControl(ra.LostControlEventArgs e)
        {
            this.OnLostControl(e);
        }
        /// <summary>
        /// No IsDisposed check here, so callbacks arriving after Dispose still raise events.
        /// </summary>
        internal void FireParamUpdate(ra.Parameters_ValIDEventArgs e)
        {
            this.OnParametersUpdate(e);
        }

        internal void FireStatusFeedbackUpdate(ra.StatusFeedbackEventArgs e)
        {
            this.OnStatusFeedbackUpdate(e);
        }
        #endregion

        #region Dispose
        public bool IsDisposed { get; private set; }
        /// <summary>
        /// The base is disposed before the flag is set and the parameter and status updaters are
        /// closed. The cast holds because only StatusAcqUdc4Dsi objects are added.
        /// </summary>
        public override void Dispose()
        {
            base.Dispose();
            this.IsDisposed = true;
            this.m_parametersUpdate.Dispose();
            foreach (StatusAcqUdc4Dsi stat in this.m_statusUpdate)
            {
                stat.Dispose();
            }
        }
        #endregion
    }
}
