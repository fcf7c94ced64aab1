using System;
using System.ComponentModel;
using System.Windows.Forms;
using RADrvWizardControls;

namespace Kinetix3_Configuration_Wizard
{
    public class K3PropertiesPage : K3Page
    {
        #region Param
        #region K3ListViewItem
        private void AddDriveName()
        {
            AddParamListView(ref m_driveNameViewItem, My.Resources.Resources.NameText, "", 0);
            m_driveName = new K3ParameterString(((RADrvAPIForm)ParentWizardsForm).DeviceAccessObj, 874, 16,
                ParamAccessType.Write, ref m_driveNameViewItem, ParamUnitType.NoUnit);
            K3Params.Add(m_driveName);
        }
        private void AddAcLineLossCheck()
        {
            AddParamListView(ref m_acLineLossCheckViewItem, My.Resources.Resources.AcLineLossCheck, "", 1);
            m_acLineLossCheck = new K3ParameterEnum(((RADrvAPIForm)ParentWizardsForm).DeviceAccessObj, 3, 3, 1,
                ParamAccessType.Write, ref m_acLineLossCheckViewItem, ParamUnitType.NoUnit);
            m_acLineLossCheck.AddEnumItem(My.Resources.Resources.EnableText, 0);
            m_acLineLossCheck.AddEnumItem(My.Resources.Resources.DisableText, 1);
            m_acLineLossCheck.AddEnumItem(My.Resources.Resources.SinglePhaseText, 2);
            K3Params.Add(m_acLineLossCheck);
        }
        private void AddCommandPolarity()
        {
            AddParamListView(ref m_commandPolarityViewItem, My.Resources.Resources.CommandPolarity, "", 1);
            m_commandPolarity = new K3ParameterEnum(((RADrvAPIForm)ParentWizardsForm).DeviceAccessObj, 3, 2, 1,
                ParamAccessType.Write, ref m_commandPolarityViewItem, ParamUnitType.NoUnit);
            m_commandPolarity.AddEnumItem(My.Resources.Resources.Normal, 0);
            m_commandPolarity.AddEnumItem(My.Resources.Resources.Inverted, 1);
            K3Params.Add(m_commandPolarity);
        }
        private void AddDisplayUnit()
        {
            AddParamListView(ref m_displayUnitViewItem, My.Resources.Resources.DisplayedUnits, "", 1);
            m_displayUnit = new K3ParameterEnum(((RADrvAPIForm)ParentWizardsForm).DeviceAccessObj, 958, 0, 0,
                ParamAccessType.Write, ref m_displayUnitViewItem, ParamUnitType.NoUnit);
            m_displayUnit.AddEnumItem(My.Resources.Resources.Metric, 12288);
            m_displayUnit.AddEnumItem(My.Resources.Resources.English, 12544);
            m_displayUnit.AddEnumItem(My.Resources.Resources.Userunits, 12800);
            m_displayUnit.OperationEvent += new OperationHandler(UnitDisplayOperationEvent);
            K3Params.Add(m_displayUnit);
        }
        private void AddOperationMode()
        {
            AddParamListView(ref m_operationModeViewItem, My.Resources.Resources.OperationsMode, "", 1);
            m_operationMode = new K3ParameterEnum(((RADrvAPIForm)ParentWizardsForm).DeviceAccessObj, 34, 0, 0,
                ParamAccessType.Write, ref m_operationModeViewItem, ParamUnitType.NoUnit);
            m_operationMode.AddEnumItem(My.Resources.Resources.FollowerNone, 1);
            m_operationMode.AddEnumItem(My.Resources.Resources.AnalogVelocityInputNone, 2);
            m_operationMode.AddEnumItem(My.Resources.Resources.AnalogCurrentInputNone, 3);
            m_operationMode.AddEnumItem(My.Resources.Resources.AnalogVelocityInputFollower, 4);
            m_operationMode.AddEnumItem(My.Resources.Resources.AnalogCurInFollower, 5);
            m_operationMode.AddEnumItem(My.Resources.Resources.AnalogCurInAnalogVel, 6);
            m_operationMode.AddEnumItem(My.Resources.Resources.PresetVelocityNone, 7);
            m_operationMode.AddEnumItem(My.Resources.Resources.PresetVelocityFollower, 8);
            m_operationMode.AddEnumItem(My.Resources.Resources.PresetVelAnalogVel, 9);
            m_operationMode.AddEnumItem(My.Resources.Resources.PresetVelAnalogCur, 10);
            m_operationMode.AddEnumItem(My.Resources.Resources.IndexingNone, 12);
            K3Params.Add(m_operationMode);
            m_operationMode.OperationEvent += new OperationHandler(m_operationMode_OperationEvent);
        }
        private void AddInitCurBiasde()
        {
            AddParamListView(ref m_initCurBiasdeViewItem, My.Resources.Resources.InitialCurrentBias,
                My.Resources.Resources.PercentRated, 0);
            m_initCurBiasde = new K3ParameterFloat(((RADrvAPIForm)ParentWizardsForm).DeviceAccessObj, 406, 1,
                ParamAccessType.Write, ref m_initCurBiasdeViewItem, 1, ParamUnitType.FixUnit);
            m_initCurBiasde.SetMaxMinValue(100, -100);
            K3Params.Add(m_initCurBiasde);
        }
        private void AddCommonGroup()
        {
            K3ParameterGroup K3group = CreateCollapseGroupTitle(My.Resources.Resources.VelocityLimits);
            AddVelLimitMode(K3group);
            AddManualVelLimit(K3group);
        }
        private void AddVelCommand(K3ParameterGroup group)
        {
            m_velocityCmdViewItem = new K3ListViewItem(0, My.Resources.Resources.VelocityCmd, "", false);
            m_velocityCmd = new K3ParameterFloat(((RADrvAPIForm)ParentWizardsForm).DeviceAccessObj, 201, 1,
                ParamAccessType.Write, ref m_velocityCmdViewItem, 1, ParamUnitType.VelocityUnit);
            m_velocityCmd.UpdateParamUnitScale(ParentWizardsForm);
            m_velocityCmd.SetMaxMinValue(6000, 0);
            group.AddMemberItem(m_velocityCmd);
        }
        private void AddVelCtrlGroup()
        {
            K3ParameterGroup K3group = CreateCollapseGroupTitle(My.Resources.Resources.VelocityCtrl);
            AddVelCommand(K3group);
        }
        private void AddVelLimitMode(K3ParameterGroup group)
        {
            m_velLimitModeViewItem = new K3ListViewItem(1, My.Resources.Resources.VelLimitMode, "", false);
            m_velLimitMode = new K3ParameterEnum(((RADrvAPIForm)ParentWizardsForm).DeviceAccessObj, 215, 0, 0,
                ParamAccessType.Write, ref m_velLimitModeViewItem, ParamUnitType.NoUnit);
            m_velLimitMode.AddEnumItem(My.Resources.Resources.DisableText, 0);
            m_velLimitMode.AddEnumItem(My.Resources.Resources.ManualLimit, 1);
            m_velLimitMode.AddEnumItem(My.Resources.Resources.AnalogInput, 2);
            m_velLimitMode.AddEnumItem(My.Resources.Resources.ManualAnalog, 3);
            group.AddMemberItem(m_velLimitMode);
        }
        private void AddManualVelLimit(K3ParameterGroup group)
        {
            m_manualVelLimitViewItem = new K3ListViewItem(0, My.Resources.Resources.ManualVellimit, "", false);
            m_manualVelLimit = new K3ParameterFloat(((RADrvAPIForm)ParentWizardsForm).DeviceAccessObj, 214, 1,
                ParamAccessType.Write, ref m_manualVelLimitViewItem, 1, ParamUnitType.VelocityUnit);
            m_manualVelLimit.UpdateParamUnitScale(ParentWizardsForm);
            m_manualVelLimit.SetMaxMinValue(6000, 1);
            group.AddMemberItem(m_manualVelLimit);
        }
        private void AddVelLimitGroup()
        {
            K3ParameterGroup K3group = CreateCollapseGroupTitle(My.Resources.Resources.VelocityLimits);
            AddVelLimitMode(K3group);
            AddManualVelLimit(K3group);
        }
        private void AddAccelLimits(K3ParameterGroup group)
        {
            m_accelLimitsViewItem = new K3ListViewItem(1, My.Resources.Resources.AccelerationLimits, "", false);
            m_accelLimits = new K3ParameterEnum(((RADrvAPIForm)ParentWizardsForm).DeviceAccessObj, -1, 0, 0,
                ParamAccessType.Write, ref m_accelLimitsViewItem, ParamUnitType.NoUnit);
            m_accelLimits.AddEnumItem(My.Resources.Resources.Inactive, 0);
            m_accelLimits.AddEnumItem(My.Resources.Resources.Active, 1);
            m_accelLimits.SelectIndex = 1;
            m_accelLimits.OperationEvent += new OperationHandler(ProcessAccelLimits);
            group.AddMemberItem(m_accelLimits);
        }
        private void AddAcceleration(K3ParameterGroup group)
        {
            m_accelerationViewItem = new K3ListViewItem(0, My.Resources.Resources.Acceleration, "", false);
            m_acceleration = new K3ParameterFloat(((RADrvAPIForm)ParentWizardsForm).DeviceAccessObj, 202, 2,
                ParamAccessType.Write, ref m_accelerationViewItem, 100, ParamUnitType.AccelerationUnit);
            m_acceleration.SetMaxMinValue(int.MaxValue, 1);
            m_acceleration.UpdateParamUnitScale(ParentWizardsForm);
            m_acceleration.OperationEvent += new OperationHandler(ProcessAccelTime);
            group.AddMemberItem(m_acceleration);
        }
        private void AddAccelTime(K3ParameterGroup group)
        {
            m_accelTimeViewItem = new K3ListViewItem(0, My.Resources.Resources.AccelTime, My.Resources.Resources.MilSec, false);
            m_accelTime = new K3ParameterLocalFloat(((RADrvAPIForm)ParentWizardsForm).DeviceAccessObj,
                ref m_accelTimeViewItem, ParamAccessType.ReadOnly, 0);
            m_accelTime.RelatedValueParam = m_acceleration;
            m_accelTime.OperationEvent += new OperationHandler(ProcessAcelDecelTime);
            group.AddMemberItem(m_accelTime);
        }
        private void AddDeceleration(K3ParameterGroup group)
        {
            m_decelerationViewItem = new K3ListViewItem(0, My.Resources.Resources.Deceleration, "", false);
            m_deceleration = new K3ParameterFloat(((RADrvAPIForm)ParentWizardsForm).DeviceAccessObj, 204, 2,
                ParamAccessType.Write, ref m_decelerationViewItem, 100, ParamUnitType.AccelerationUnit);
            m_deceleration.SetMaxMinValue(int.MaxValue, 1);
            m_deceleration.UpdateParamUnitScale(ParentWizardsForm);
            m_deceleration.OperationEvent += new OperationHandler(ProcessDecelTime);
            group.AddMemberItem(m_deceleration);
        }
        private void AddDecelTime(K3ParameterGroup group)
        {
            m_decelTimeViewItem = new K3ListViewItem(0, My.Resources.Resources.DecelTime, My.Resources.Resources.MilSec, false);
            m_decelTime = new K3ParameterLocalFloat(((RADrvAPIForm)ParentWizardsForm).DeviceAccessObj,
                ref m_decelTimeViewItem, ParamAccessType.ReadOnly, 0);
            m_decelTime.RelatedValueParam = m_deceleration;
            m_decelTime.OperationEvent += new OperationHandler(ProcessAcelDecelTime);
            group.AddMemberItem(m_decelTime);
        }
        private void AddSCurveTime(K3ParameterGroup group)
        {
            m_sCurveTimeViewItem = new K3ListViewItem(0, My.Resources.Resources.SCurveTime, My.Resources.Resources.MilSec, false);
            m_sCurveTime = new K3ParameterFloat(((RADrvAPIForm)ParentWizardsForm).DeviceAccessObj, 206, 1,
                ParamAccessType.Write, ref m_sCurveTimeViewItem, 1, ParamUnitType.FixUnit);
            m_sCurveTime.SetMaxMinValue(5000, 0);
            group.AddMemberItem(m_sCurveTime);
        }
        private void AddAccelLimitGroup()
        {
            K3ParameterGroup K3group = CreateCollapseGroupTitle(My.Resources.Resources.AccelerationLimits);
            AddAccelLimits(K3group);
            AddAcceleration(K3group);
            AddAccelTime(K3group);
            AddDeceleration(K3group);
            AddDecelTime(K3group);
            AddSCurveTime(K3group);
        }

        private void AddDriveAddress(K3ParameterGroup group)
        {
            m_driveAddressViewItem = new K3ListViewItem(0, My.Resources.Resources.DriveAddress, "", false);
            m_driveAddress = new K3ParameterFloat(((RADrvAPIForm)ParentWizardsForm).DeviceAccessObj, 8, 1,
                ParamAccessType.Write, ref m_driveAddressViewItem, 1, ParamUnitType.NoUnit);
            m_driveAddress.SetMaxMinValue(248, 1);
            group.AddMemberItem(m_driveAddress);
        }
        private void AddBaudRate(K3ParameterGroup group)
        {
            m_baudRateViewItem = new K3ListViewItem(1, My.Resources.Resources.Baudrate, "", false);
            m_baudRate = new K3ParameterEnum(((RADrvAPIForm)ParentWizardsForm).DeviceAccessObj, 10, 0, 1,
                ParamAccessType.Write, ref m_baudRateViewItem, ParamUnitType.NoUnit);
            m_baudRate.AddEnumItem(My.Resources.Resources.BR9600bps, 0);
            m_baudRate.AddEnumItem(My.Resources.Resources.BR14400bps, 1);
            m_baudRate.AddEnumItem(My.Resources.Resources.BR19200bps, 2);
            m_baudRate.AddEnumItem(My.Resources.Resources.BR38400bps, 3);
            m_baudRate.AddEnumItem(My.Resources.Resources.BR56000bps, 4);
            m_baudRate.AddEnumItem(My.Resources.Resources.BR57600bps, 5);
            group.AddMemberItem(m_baudRate);
        }
        private void AddFrameFormat(K3ParameterGroup group)
        {
            m_frameFormatViewItem = new K3ListViewItem(1, My.Resources.Resources.FrameFormat, "", false);
            m_frameFormat = new K3ParameterEnum(((RADrvAPIForm)ParentWizardsForm).DeviceAccessObj, 10, 1, 1,
                ParamAccessType.Write, ref m_frameFormatViewItem, ParamUnitType.NoUnit);
            m_frameFormat.AddEnumItem(My.Resources.Resources.Frame8No1, 0);
            m_frameFormat.AddEnumItem(My.Resources.Resources.Frame8Even1, 1);
            m_frameFormat.AddEnumItem(My.Resources.Resources.Frame8Odd1, 2);
            m_frameFormat.AddEnumItem(My.Resources.Resources.Frame8No2, 3);
            m_frameFormat.AddEnumItem(My.Resources.Resources.Frame8Even2, 4);
            m_frameFormat.AddEnumItem(My.Resources.Resources.Frame8Odd2, 5);
            group.AddMemberItem(m_frameFormat);
        }
        private void AddProtocol(K3ParameterGroup group)
        {
            m_protocolViewItem = new K3ListViewItem(1, My.Resources.Resources.Protocol, "", false);
            m_protocol = new K3ParameterEnum(((RADrvAPIForm)ParentWizardsForm).DeviceAccessObj, 10, 2, 1,
                ParamAccessType.Write, ref m_protocolViewItem, ParamUnitType.NoUnit);
            m_protocol.AddEnumItem(My.Resources.Resources.ASCII, 0);
            m_protocol.AddEnumItem(My.Resources.Resources.MODBUSRTU, 1);
            group.AddMemberItem(m_protocol);
        }
        private void AddComMethod(K3ParameterGroup group)
        {
            m_comMethodViewItem = new K3ListViewItem(1, My.Resources.Resources.ComMethod, "", false);
            m_comMethod = new K3ParameterEnum(((RADrvAPIForm)ParentWizardsForm).DeviceAccessObj, 10, 3, 1,
                ParamAccessType.Write, ref m_comMethodViewItem, ParamUnitType.NoUnit);
            m_comMethod.AddEnumItem(My.Resources.Resources.RS232, 0);
            m_comMethod.AddEnumItem(My.Resources.Resources.RS485, 1);
            group.AddMemberItem(m_comMethod);
        }
        private void AddModbusRunFunCtrl(K3ParameterGroup group)
        {
            m_runFunCtrlViewItem = new K3ListViewItem(1, My.Resources.Resources.MODBUSRunFunCtrl, "", false);
            m_runFunCtrl = new K3ParameterEnum(((RADrvAPIForm)ParentWizardsForm).DeviceAccessObj, 33, 1, 1,
                ParamAccessType.Write, ref m_runFunCtrlViewItem, ParamUnitType.NoUnit);
            m_runFunCtrl.AddEnumItem(My.Resources.Resources.DisableText, 0);
            m_runFunCtrl.AddEnumItem(My.Resources.Resources.EnableText, 1);
            group.AddMemberItem(m_runFunCtrl);
        }
        private void AddModbusInFunCtrl(K3ParameterGroup group)
        {
            m_inFunCtrlViewItem = new K3ListViewItem(1, My.Resources.Resources.MODBUSInFunCtrl, "", false);
            m_inFunCtrl = new K3ParameterEnum(((RADrvAPIForm)ParentWizardsForm).DeviceAccessObj, 33, 0, 1,
                ParamAccessType.Write, ref m_inFunCtrlViewItem, ParamUnitType.NoUnit);
            m_inFunCtrl.AddEnumItem(My.Resources.Resources.DisableText, 0);
            m_inFunCtrl.AddEnumItem(My.Resources.Resources.EnableText, 1);
            group.AddMemberItem(m_inFunCtrl);
        }
        private void AddCommGroup()
        {
            K3ParameterGroup K3group = CreateCollapseGroupTitle(My.Resources.Resources.Communications);
            AddDriveAddress(K3group);
            AddBaudRate(K3group);
            AddFrameFormat(K3group);
            AddProtocol(K3group);
            AddComMethod(K3group);
            AddModbusRunFunCtrl(K3group);
            AddModbusInFunCtrl(K3group);
        }

        private void AddPosInternal(K3ParameterGroup group)
        {
            m_posInternalViewItem = new K3ListViewItem(0, My.Resources.Resources.PositiveInternal,
                My.Resources.Resources.PercentRated, false);
            m_posInternal = new K3ParameterFloat(((RADrvAPIForm)ParentWizardsForm).DeviceAccessObj, 401, 1,
                ParamAccessType.Write, ref m_posInternalViewItem, 1, ParamUnitType.FixUnit);
            m_posInternal.SetMaxMinValue(500, 0);
            group.AddMemberItem(m_posInternal);
        }

        private void AddPosExternal(K3ParameterGroup group)
        {
            m_posExternalViewItem = new K3ListViewItem(0, My.Resources.Resources.PositiveExternal,
                My.Resources.Resources.PercentRated, false);
            m_posExternal = new K3ParameterFloat(((RADrvAPIForm)ParentWizardsForm).DeviceAccessObj, 403, 1,
                ParamAccessType.Write, ref m_posExternalViewItem, 1, ParamUnitType.FixUnit);
            m_posExternal.SetMaxMinValue(500, 0);
            group.AddMemberItem(m_posExternal);
        }

        private void AddNegInternal(K3ParameterGroup group)
        {
            m_negInternalViewItem = new K3ListViewItem(0, My.Resources.Resources.NegativeInternal,
                My.Resources.Resources.PercentRated, false);
            m_negInternal = new K3ParameterFloat(((RADrvAPIForm)ParentWizardsForm).DeviceAccessObj, 402, 1,
                ParamAccessType.Write, ref m_negInternalViewItem, 1, ParamUnitType.FixUnit);
            m_negInternal.SetMaxMinValue(500, 0);
            group.AddMemberItem(m_negInternal);
        }

        private void AddNegExternal(K3ParameterGroup group)
        {
            m_negExternalViewItem = new K3ListViewItem(0, My.Resources.Resources.NegativeExternal,
                My.Resources.Resources.PercentRated, false);
            m_negExternal = new K3ParameterFloat(((RADrvAPIForm)ParentWizardsForm).DeviceAccessObj, 404, 1,
                ParamAccessType.Write, ref m_negExternalViewItem, 1, ParamUnitType.FixUnit);
            m_negExternal.SetMaxMinValue(500, 0);
            group.AddMemberItem(m_negExternal);
        }
        private void AddCurLimitGroup()
        {
            K3ParameterGroup K3group = CreateCollapseGroupTitle(My.Resources.Resources.CurrentLimits);
            AddPosInternal(K3group);
            AddNegInternal(K3group);
            AddPosExternal(K3group);
            AddNegExternal(K3group);
        }

        private void AddEnableSWLimits(K3ParameterGroup group)
        {
            m_enableSWLimitsViewItem = new K3ListViewItem(1, My.Resources.Resources.EnableSWLimits, "", false);
            m_enableSWLimits = new K3ParameterEnum(((RADrvAPIForm)ParentWizardsForm).DeviceAccessObj, 5007, 0, 0,
                ParamAccessType.Write, ref m_enableSWLimitsViewItem, ParamUnitType.NoUnit);
            m_enableSWLimits.AddEnumItem(My.Resources.Resources.OFF, 0);
            m_enableSWLimits.AddEnumItem(My.Resources.Resources.ON, 1);
            group.AddMemberItem(m_enableSWLimits);
        }
        private void AddPositiveSWLimit(K3ParameterGroup group)
        {
            m_posSWLimitViewItem = new K3ListViewItem(0, My.Resources.Resources.PositiveSWLimit, My.Resources.Resources.Counts, false);
            m_posSWLimit = new K3ParameterFloat(((RADrvAPIForm)ParentWizardsForm).DeviceAccessObj, 5008, 2,
                ParamAccessType.Write, ref m_posSWLimitViewItem, 1, ParamUnitType.FixUnit);
            m_posSWLimit.SetMaxMinValue(int.MaxValue, -2147483647);
            group.AddMemberItem(m_posSWLimit);
        }
        private void AddNegativeSWLimit(K3ParameterGroup group)
        {
            m_negSWLimitViewItem = new K3ListViewItem(0, My.Resources.Resources.NegativeSWLimit, My.Resources.Resources.Counts, false);
            m_negSWLimit = new K3ParameterFloat(((RADrvAPIForm)ParentWizardsForm).DeviceAccessObj, 5010, 2,
                ParamAccessType.Write, ref m_negSWLimitViewItem, 1, ParamUnitType.FixUnit);
            m_negSWLimit.SetMaxMinValue(int.MaxValue, -2147483647);
            group.AddMemberItem(m_negSWLimit);
        }

        private void AddPosDeceDistance(K3ParameterGroup group)
        {
            m_posDeceDistanceViewItem = new K3ListViewItem(0, My.Resources.Resources.PositiveDecelDistance, My.Resources.Resources.Counts, false);
            m_posDeceDistance = new K3ParameterFloat(((RADrvAPIForm)ParentWizardsForm).DeviceAccessObj, 5003, 2,
                ParamAccessType.Write, ref m_posDeceDistanceViewItem, 1, ParamUnitType.FixUnit);
            m_posDeceDistance.SetMaxMinValue(int.MaxValue, 0);
            group.AddMemberItem(m_posDeceDistance);
        }

        private void AddNegDeceDistance(K3ParameterGroup group)
        {
            m_negDeceDistanceViewItem = new K3ListViewItem(0, My.Resources.Resources.NegDecelDistance, My.Resources.Resources.Counts, false);
            m_negDeceDistance = new K3ParameterFloat(((RADrvAPIForm)ParentWizardsForm).DeviceAccessObj, 5005, 2,
                ParamAccessType.Write, ref m_negDeceDistanceViewItem, 1, ParamUnitType.FixUnit);
            m_negDeceDistance.SetMaxMinValue(int.MaxValue, 0);
            group.AddMemberItem(m_negDeceDistance);
        }
        private void AddPosLimitGroup()
        {
            K3ParameterGroup K3group = CreateCollapseGroupTitle(My.Resources.Resources.PositionLimits);
            AddEnableSWLimits(K3group);
            AddPositiveSWLimit(K3group);
            AddNegativeSWLimit(K3group);
            AddPosDeceDistance(K3group);
            AddNegDeceDistance(K3group);
        }
        private void AddSpeedWindow(K3ParameterGroup group)
        {
            m_speedWindowViewItem = new K3ListViewItem(0, My.Resources.Resources.SpeedWindow, My.Resources.Resources.MPerSec, false);
            m_speedWindow = new K3ParameterFloat(((RADrvAPIForm)ParentWizardsForm).DeviceAccessObj, 503, 1,
                ParamAccessType.Write, ref m_speedWindowViewItem, 1, ParamUnitType.VelocityUnit);
            m_speedWindow.SetMaxMinValue(1000, 0);
            m_speedWindow.UpdateParamUnitScale(ParentWizardsForm);
            group.AddMemberItem(m_speedWindow);
        }
        private void AddUpToSpeed(K3ParameterGroup group)
        {
            m_upToSpeedViewItem = new K3ListViewItem(0, My.Resources.Resources.UptoSpeed, My.Resources.Resources.MPerSec, false);
            m_upToSpeed = new K3ParameterFloat(((RADrvAPIForm)ParentWizardsForm).DeviceAccessObj, 504, 1,
                ParamAccessType.Write, ref m_upToSpeedViewItem, 1, ParamUnitType.VelocityUnit);
            m_upToSpeed.SetMaxMinValue(5000, 1);
            m_upToSpeed.UpdateParamUnitScale(ParentWizardsForm);
            group.AddMemberItem(m_upToSpeed);
        }
        private void AddZeroClamp(K3ParameterGroup group)
        {
            m_zeroClampViewItem = new K3ListViewItem(0, My.Resources.Resources.ZeroClamp, My.Resources.Resources.MPerSec, false);
            m_zeroClamp = new K3ParameterFloat(((RADrvAPIForm)ParentWizardsForm).DeviceAccessObj, 505, 1,
                ParamAccessType.Write, ref m_zeroClampViewItem, 1, ParamUnitType.VelocityUnit);
            m_zeroClamp.SetMaxMinValue(5000, 0);
            m_zeroClamp.UpdateParamUnitScale(ParentWizardsForm);
            group.AddMemberItem(m_zeroClamp);
        }
        private void AddSpeedGroup()
        {
            K3ParameterGroup K3group = CreateCollapseGroupTitle(My.Resources.Resources.SpeedFunctions);
            AddSpeedWindow(K3group);
            AddUpToSpeed(K3group);
            AddZeroClamp(K3group);
        }
        private void AddInPositionSize(K3ParameterGroup group)
        {
            m_inPosSizeViewItem = new K3ListViewItem(0, My.Resources.Resources.InPositionSize, My.Resources.Resources.Counts, false);
            m_inPosSize = new K3ParameterFloat(((RADrvAPIForm)ParentWizardsForm).DeviceAccessObj, 500, 1,
                ParamAccessType.Write, ref m_inPosSizeViewItem, 1, ParamUnitType.PositionUnit);
            m_inPosSize.SetMaxMinValue(2500, 0);
            m_inPosSize.UpdateParamUnitScale(ParentWizardsForm);
            group.AddMemberItem(m_inPosSize);
        }
        private void AddNearPosSize(K3ParameterGroup group)
        {
            m_nearPosSizeViewItem = new K3ListViewItem(0, My.Resources.Resources.NearPositionSize, My.Resources.Resources.Counts, false);
            m_nearPosSize = new K3ParameterFloat(((RADrvAPIForm)ParentWizardsForm).DeviceAccessObj, 502, 1,
                ParamAccessType.Write, ref m_nearPosSizeViewItem, 1, ParamUnitType.PositionUnit);
            m_nearPosSize.SetMaxMinValue(2500, 0);
            m_nearPosSize.UpdateParamUnitScale(ParentWizardsForm);
            group.AddMemberItem(m_nearPosSize);
        }
        private void AddPosFunctionGroup()
        {
            K3ParameterGroup K3group = CreateCollapseGroupTitle(My.Resources.Resources.PositionFunctions);
            AddInPositionSize(K3group);
            AddNearPosSize(K3group);
        }
        private void AddFollowingErrorLimit(K3ParameterGroup group)
        {
            m_FollowingErrLimitViewItem = new K3ListViewItem(0, My.Resources.Resources.FollowingErrorLimit, "", false);
            m_FollowingErrLimit = new K3ParameterFloat(((RADrvAPIForm)ParentWizardsForm).DeviceAccessObj, 510, 2,
                ParamAccessType.Write, ref m_FollowingErrLimitViewItem, 1, ParamUnitType.PositionUnit);
            m_FollowingErrLimit.UpdateParamUnitScale(ParentWizardsForm);
            m_FollowingErrLimit.SetMaxMinValue(int.MaxValue, 0);
            group.AddMemberItem(m_FollowingErrLimit);
        }
        private void AddACLineLossDelay(K3ParameterGroup group)
        {
            m_ACLineLossDelayViewItem = new K3ListViewItem(0, My.Resources.Resources.ACLineLossFaultDelay, My.Resources.Resources.MilSec, false);
            m_ACLineLossDelay = new K3ParameterFloat(((RADrvAPIForm)ParentWizardsForm).DeviceAccessObj, 513, 1,
                ParamAccessType.Write, ref m_ACLineLossDelayViewItem, 1, ParamUnitType.FixUnit);
            m_ACLineLossDelay.UpdateParamUnitScale(ParentWizardsForm);
            m_ACLineLossDelay.SetMaxMinValue(1000, 20);
            group.AddMemberItem(m_ACLineLossDelay);
        }
        private void AddFaultConfGroup()
        {
            K3ParameterGroup K3group = CreateCollapseGroupTitle(My.Resources.Resources.FaultConfiguration);
            AddFollowingErrorLimit(K3group);
            AddACLineLossDelay(K3group);
        }

        private void AddPosScalingLabel(K3ParameterGroup group)
        {
            m_posLabelViewItem = new K3ListViewItem(0, My.Resources.Resources.PositionLabel, "", false);
            m_posLabel = new K3ParameterString(((RADrvAPIForm)ParentWizardsForm).DeviceAccessObj, 894, 8,
                ParamAccessType.Write, ref m_posLabelViewItem, ParamUnitType.NoUnit);
            m_posLabel.OperationEvent += new OperationHandler(PosLabel_OperationEvent);
            group.AddMemberItem(m_posLabel);
        }
        private void AddPosScalingData(K3ParameterGroup group)
        {
            m_posScaleViewItem = new K3ListViewItem(0, My.Resources.Resources.PositionScale, "", false);
            m_posScale = new K3ParameterStringFloat(((RADrvAPIForm)ParentWizardsForm).DeviceAccessObj, 890, 4,
                ParamAccessType.Write, ref m_posScaleViewItem, ParamUnitType.PositionUnit);
            m_posScale.Unit = My.Resources.Resources.PerUserUnit;
            m_posScale.UpdateParamUnitScale(ParentWizardsForm);
            m_posScale.OperationEvent += new OperationHandler(PosData_OperationEvent);
            group.AddMemberItem(m_posScale);
        }
        private void AddVelScalingLabel(K3ParameterGroup group)
        {
            m_velLabelViewItem = new K3ListViewItem(0, My.Resources.Resources.VelocityLabel, "", false);
            m_velLabel = new K3ParameterString(((RADrvAPIForm)ParentWizardsForm).DeviceAccessObj, 906, 8,
                ParamAccessType.Write, ref m_velLabelViewItem, ParamUnitType.NoUnit);
            m_velLabel.OperationEvent += new OperationHandler(VelLabel_OperationEvent);
            group.AddMemberItem(m_velLabel);
        }
        private void AddVelScalingData(K3ParameterGroup group)
        { 
            m_velScaleViewItem = new K3ListViewItem(0, My.Resources.Resources.VelocityScale, "", false);
            m_velScale = new K3ParameterStringFloat(((RADrvAPIForm)ParentWizardsForm).DeviceAccessObj, 902, 4,
                ParamAccessType.Write, ref m_velScaleViewItem, ParamUnitType.VelocityUnit);
            m_velScale.Unit = My.Resources.Resources.PerUserUnit;
            m_velScale.UpdateParamUnitScale(ParentWizardsForm);
            m_velScale.OperationEvent += new OperationHandler(VelData_OperationEvent);
            group.AddMemberItem(m_velScale);
        }
        private void AddAclScalingLabel(K3ParameterGroup group)
        {
            m_aclLabelViewItem = new K3ListViewItem(0, My.Resources.Resources.AccelerationLabel, "", false);
            m_aclLabel = new K3ParameterString(((RADrvAPIForm)ParentWizardsForm).DeviceAccessObj, 918, 8,
                ParamAccessType.Write, ref m_aclLabelViewItem, ParamUnitType.NoUnit);
            m_aclLabel.OperationEvent += new OperationHandler(AclLabel_OperationEvent);
            group.AddMemberItem(m_aclLabel);
        }
        private void AddAclScalingData(K3ParameterGroup group)
        {
           m_acllScaleViewItem = new K3ListViewItem(0, My.Resources.Resources.AccelerationScale, "", false);
           m_aclScale = new K3ParameterStringFloat(((RADrvAPIForm)ParentWizardsForm).DeviceAccessObj, 914, 4,
               ParamAccessType.Write, ref m_acllScaleViewItem, ParamUnitType.AccelerationUnit);
           m_aclScale.Unit = My.Resources.Resources.PerUserUnit;
           m_aclScale.UpdateParamUnitScale(ParentWizardsForm);
           m_aclScale.OperationEvent += new OperationHandler(AclData_OperationEvent);
           group.AddMemberItem(m_aclScale);
        }
        private void AddMotorEncoderGroup()
        {
            K3ParameterGroup K3group = CreateCollapseGroupTitle(My.Resources.Resources.MotorEncoderUnits);
            AddPosScalingLabel(K3group);
            AddPosScalingData(K3group);
            AddVelScalingLabel(K3group);
            AddVelScalingData(K3group);
            AddAclScalingLabel(K3group);
            AddAclScalingData(K3group);
        }



        private void AddOverTraStopMethod(K3ParameterGroup group)
        {
            m_OverTraStopMethodViewItem = new K3ListViewItem(1, My.Resources.Resources.OverTravelStopMethod, "", false);
            m_OverTraStopMethod = new K3ParameterEnum(((RADrvAPIForm)ParentWizardsForm).DeviceAccessObj, 3, 1, 1,
                ParamAccessType.Write, ref m_OverTraStopMethodViewItem, ParamUnitType.NoUnit);
            m_OverTraStopMethod.AddEnumItem(My.Resources.Resources.CurrentControl, 0);
            m_OverTraStopMethod.AddEnumItem(My.Resources.Resources.DynamicBrake, 1);
            group.AddMemberItem(m_OverTraStopMethod);
        }
        private void AddMaxStoppingCurrent(K3ParameterGroup group)
        {
            m_maxStoppingCurViewItem = new K3ListViewItem(0, My.Resources.Resources.MaxStoppingCurrent, My.Resources.Resources.PercentRated, false);
            m_maxStoppingCur = new K3ParameterFloat(((RADrvAPIForm)ParentWizardsForm).DeviceAccessObj, 405, 1,
                ParamAccessType.Write, ref m_maxStoppingCurViewItem, 1, ParamUnitType.FixUnit);
            m_maxStoppingCur.SetMaxMinValue(500, 0);
            group.AddMemberItem(m_maxStoppingCur);
        }
        private void AddFaultDisableBraking(K3ParameterGroup group)
        {
            m_FaultDisableBrakingViewItem = new K3ListViewItem(1, My.Resources.Resources.FaultDisableBraking, "", false);
            m_FaultDisableBraking = new K3ParameterEnum(((RADrvAPIForm)ParentWizardsForm).DeviceAccessObj, 3, 0, 1,
                ParamAccessType.Write, ref m_FaultDisableBrakingViewItem, ParamUnitType.NoUnit);
            m_FaultDisableBraking.AddEnumItem(My.Resources.Resources.BrakeHold, 0);
            m_FaultDisableBraking.AddEnumItem(My.Resources.Resources.BrakeRelease, 1);
            m_FaultDisableBraking.AddEnumItem(My.Resources.Resources.FreeStop, 2);
            m_FaultDisableBraking.AddEnumItem(My.Resources.Resources.FreeStopHold, 3);
            group.AddMemberItem(m_FaultDisableBraking);
        }
        private void AddDisableDelay(K3ParameterGroup group)
        {
            m_DisableDelayViewItem = new K3ListViewItem(0, My.Resources.Resources.DisableDelay, My.Resources.Resources.MilSec, false);
            m_DisableDelay = new K3ParameterFloat(((RADrvAPIForm)ParentWizardsForm).DeviceAccessObj, 507, 1,
                ParamAccessType.Write, ref m_DisableDelayViewItem, 1, ParamUnitType.FixUnit);
            m_DisableDelay.SetMaxMinValue(10000, 0);
            group.AddMemberItem(m_DisableDelay);
        }
        private void AddBrakingAppSpeed(K3ParameterGroup group)
        {
            m_BrakingAppSpeedViewItem = new K3ListViewItem(0, My.Resources.Resources.BrakingApplicationSpeed,"", false);
            m_BrakingAppSpeed = new K3ParameterFloat(((RADrvAPIForm)ParentWizardsForm).DeviceAccessObj, 509, 1,
                ParamAccessType.Write, ref m_BrakingAppSpeedViewItem, 1, ParamUnitType.VelocityUnit);
            m_BrakingAppSpeed.SetMaxMinValue(1000, 0);
            m_BrakingAppSpeed.UpdateParamUnitScale(ParentWizardsForm);
            group.AddMemberItem(m_BrakingAppSpeed);
        }

        private void AddStopGroup()
        {
            K3ParameterGroup K3group = CreateCollapseGroupTitle(My.Resources.Resources.StoppingFunctions);
            AddOverTraStopMethod(K3group);
            AddMaxStoppingCurrent(K3group);
            AddFaultDisableBraking(K3group);
            AddDisableDelay(K3group);
            AddBrakingAppSpeed(K3group);
        }
        private void AddVelocityObserver(K3ParameterGroup group)
        {
            m_VelocityObserverViewItem = new K3ListViewItem(1, My.Resources.Resources.VelocityObserver, "", false);
            m_VelocityObserver = new K3ParameterEnum(((RADrvAPIForm)ParentWizardsForm).DeviceAccessObj, 6, 1, 1,
                ParamAccessType.Write, ref m_VelocityObserverViewItem, ParamUnitType.NoUnit);
            m_VelocityObserver.AddEnumItem(My.Resources.Resources.DisableText, 0);
            m_VelocityObserver.AddEnumItem(My.Resources.Resources.EnableText, 1);
            group.AddMemberItem(m_VelocityObserver);
        }
        private void AddEmergencyStopInput(K3ParameterGroup group)
        {
            m_EmergencyStopInputViewItem = new K3ListViewItem(1, My.Resources.Resources.EmergencyStopInput, "", false);
            m_EmergencyStopInput = new K3ParameterEnum(((RADrvAPIForm)ParentWizardsForm).DeviceAccessObj, 6, 3, 1,
                ParamAccessType.Write, ref m_EmergencyStopInputViewItem, ParamUnitType.NoUnit);
            m_EmergencyStopInput.AddEnumItem(My.Resources.Resources.DisableText, 0);
            m_EmergencyStopInput.AddEnumItem(My.Resources.Resources.EnableText, 1);
            group.AddMemberItem(m_EmergencyStopInput);
        }
        private void AddAuxiliaryGroup()
        {
            K3ParameterGroup K3group = CreateCollapseGroupTitle(My.Resources.Resources.AuxiliaryFuncSelection1);
            AddVelocityObserver(K3group);
            AddEmergencyStopInput(K3group);
        }
        #endregion

        public override void AddParameters()
        {

            // add common parameters and groups
            AddDriveName();
            AddAcLineLossCheck();
            AddCommandPolarity();
            AddDisplayUnit();
            AddOperationMode();
            AddInitCurBiasde();
            
            AddVelLimitGroup();
            AddAccelLimitGroup();
            AddCommGroup();
            AddCurLimitGroup();
            AddPosLimitGroup();
            AddSpeedGroup();
            AddPosFunctionGroup();
            AddMotorEncoderGroup();
            AddStopGroup();
            AddAuxiliaryGroup();
            AddFaultConfGroup();
        }
        #endregion

        // This function will be invoked in Online mode after table is received.
        public override void SetupStatus()
        {
            DriveStatusGroup.SetMemberShown(6); // non-motion-error
            DriveStatusGroup.SetMemberShown(9); // A-B phasing
            PositionSignalsGroup.SetMemberShown(5); // encoder resolution
            PositionSignalsGroup.SetMemberShown(6); // encoder direction
        }

        // This function can add more status information after base status added.
        public override void AddStatus(int monitorAdr)
        {
            base.AddStatus(monitorAdr);
            SetupStatusHidden();
        }

        public K3PropertiesPage()
        {
            InitializeComponent();
        }

        public K3PropertiesPage(K3ConfigurationWizard parentForm)
            : base(parentForm)
        {
            // InitializeComponent before AddParameters
            InitializeComponent();

            AddParameters();
            AddStatus(1008);
            InitMonitorThread();
        }

        #region Jog Control

        private void ResetDriveBtn_Click(object sender, EventArgs e)
        {
            if (ParentWizardsForm.IsOnline)
            {
                if (DialogResult.Yes == MessageBox.Show(My.Resources.Resources.ResetQuestion,
                    My.Resources.Resources.MessageBoxTitle, MessageBoxButtons.YesNo, MessageBoxIcon.Question ))
                    ResetK3Drive();
            }
            else
            {
                MessageBox.Show(My.Resources.Resources.DriveOffline,
                My.Resources.Resources.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            } 
        }

        private void ResetFactoryBtn_Click(object sender, EventArgs e)
        {
            if (ParentWizardsForm.IsOnline)
            {
                if (DialogResult.Yes == MessageBox.Show(My.Resources.Resources.ResetFactoryText,
                   My.Resources.Resources.MessageBoxTitle, MessageBoxButtons.YesNo, MessageBoxIcon.Question))
                {
                    if (ProcessOtherFunc(OtherFunctionNumber.ResettoFactorySettings))
                    {
                        ResetK3Drive();
                    }
                    else
                    {
                        MessageBox.Show( My.Resources.Resources.ResetFactoryFail,
                            My.Resources.Resources.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
            }
            else
                MessageBox.Show(My.Resources.Resources.DriveOffline,
                My.Resources.Resources.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }

        #endregion

        #region Launch Property
        public void UpdateAccelDecelTime()
        {
            ProcessDecelTime(m_deceleration);
            ProcessAccelTime(m_acceleration);
        }
        double GetMaxMotorSpeed()
        {
            double speed = 0;
            int value;
            if (0 == ParentWizardsForm.ScaleUnitManager.MotorType)
            {
                ((RADrvAPIForm)ParentWizardsForm).DeviceAccessObj.GetParameterValue(
                    0, 815, out value);
                speed = value;
            }
            else
            {
                ((RADrvAPIForm)ParentWizardsForm).DeviceAccessObj.GetParameterValue(
                    0, 822, out value);
                speed = value / 256d;
            }
            return speed;
        }

        string GetAclTime(double Accel)
        {
            double dAccel = 0;
            string sAccel = "0";

            if (Accel != 0)
            {
                double tmpd = 1;
                tmpd /= GetMaxMotorSpeed();
                switch (ParentWizardsForm.ScaleUnitManager.DisplayType)
                {
                    case 12288:
                    case 12544:
                        if (0 == ParentWizardsForm.ScaleUnitManager.MotorType)
                        {
                            tmpd *= 60;
                        }
                        else
                        {
                            tmpd *= 0.1;
                        }
                        break;
                    case 12800:
                        if (0 == ParentWizardsForm.ScaleUnitManager.MotorType)
                        {
                            tmpd *= 60;
                        }
                        else
                        {
                            tmpd *= 0.1;
                        }
                        tmpd *= ParentWizardsForm.ScaleUnitManager.VelScale;
                        break; 
                }
                dAccel = 100000 / Accel/tmpd;
                dAccel = Math.Floor(dAccel + 0.5);
                
                sAccel = dAccel.ToString();
            }
            return sAccel;
        }

        public void ProcessAccelLimits(K3Parameter K3Param)
        {
            
            if (1 == m_accelLimits.SelectIndex)
            {
                m_acceleration.AccessCtrlType = ParamAccessType.Write;
                m_deceleration.AccessCtrlType = ParamAccessType.Write;
                m_sCurveTime.AccessCtrlType = ParamAccessType.Write;
            }
            else
            {
                m_acceleration.AccessCtrlType = ParamAccessType.ReadOnly;
                m_deceleration.AccessCtrlType = ParamAccessType.ReadOnly;
                m_sCurveTime.AccessCtrlType = ParamAccessType.ReadOnly;  
            }
        }
        #endregion

        #region "Designer generated code"
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(K3PropertiesPage));
            this.ResetDriveBtn = new System.Windows.Forms.Button();
            this.ResetFactoryBtn = new System.Windows.Forms.Button();
            this.JogForwordBtn = new System.Windows.Forms.Button();
            this.JogReverseBtn = new System.Windows.Forms.Button();
            this.JogEnableBtn = new System.Windows.Forms.Button();
            this.JogDisableBtn = new System.Windows.Forms.Button();
            this.splitContainer2.Panel1.SuspendLayout();
            this.splitContainer2.Panel2.SuspendLayout();
            this.splitContainer2.SuspendLayout();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_K3ParamListView
            // 
            resources.ApplyResources(this.m_K3ParamListView, "m_K3ParamListView");
            // 
            // m_k3StatusListView
            // 
            resources.ApplyResources(this.m_k3StatusListView, "m_k3StatusListView");
            // 
            // splitContainer2
            // 
            resources.ApplyResources(this.splitContainer2, "splitContainer2");
            // 
            // splitContainer1
            // 
            this.splitContainer1.Panel2.Controls.Add(this.JogDisableBtn);
            this.splitContainer1.Panel2.Controls.Add(this.ResetDriveBtn);
            this.splitContainer1.Panel2.Controls.Add(this.JogEnableBtn);
            this.splitContainer1.Panel2.Controls.Add(this.JogReverseBtn);
            this.splitContainer1.Panel2.Controls.Add(this.JogForwordBtn);
            this.splitContainer1.Panel2.Controls.Add(this.ResetFactoryBtn);
            resources.ApplyResources(this.splitContainer1, "splitContainer1");
            // 
            // ResetDriveBtn
            // 
            resources.ApplyResources(this.ResetDriveBtn, "ResetDriveBtn");
            this.ResetDriveBtn.Name = "ResetDriveBtn";
            this.ResetDriveBtn.UseVisualStyleBackColor = true;
            this.ResetDriveBtn.Click += new System.EventHandler(this.ResetDriveBtn_Click);
            // 
            // ResetFactoryBtn
            // 
            resources.ApplyResources(this.ResetFactoryBtn, "ResetFactoryBtn");
            this.ResetFactoryBtn.Name = "ResetFactoryBtn";
            this.ResetFactoryBtn.UseVisualStyleBackColor = true;
            this.ResetFactoryBtn.Click += new System.EventHandler(this.ResetFactoryBtn_Click);
            // 
            // JogForwordBtn
            // 
            resources.ApplyResources(this.JogForwordBtn, "JogForwordBtn");
            this.JogForwordBtn.Name = "JogForwordBtn";
            this.JogForwordBtn.UseVisualStyleBackColor = true;
            // 
            // JogReverseBtn
            // 
            resources.ApplyResources(this.JogReverseBtn, "JogReverseBtn");
            this.JogReverseBtn.Name = "JogReverseBtn";
            this.JogReverseBtn.UseVisualStyleBackColor = true;
            // 
            // JogEnableBtn
            // 
            resources.ApplyResources(this.JogEnableBtn, "JogEnableBtn");
            this.JogEnableBtn.Name = "JogEnableBtn";
            this.JogEnableBtn.UseVisualStyleBackColor = true;
            // 
            // JogDisableBtn
            // 
            resources.ApplyResources(this.JogDisableBtn, "JogDisableBtn");
            this.JogDisableBtn.Name = "JogDisableBtn";
            this.JogDisableBtn.UseVisualStyleBackColor = true;
            // 
            // K3PropertiesPage
            // 
            this.Name = "K3PropertiesPage";
            resources.ApplyResources(this, "$this");
            this.splitContainer2.Panel1.ResumeLayout(false);
            this.splitContainer2.Panel2.ResumeLayout(false);
            this.splitContainer2.ResumeLayout(false);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        #region param
        K3ListViewItem m_driveNameViewItem;
        K3ParameterString m_driveName;

        K3ListViewItem m_acLineLossCheckViewItem;
        K3ParameterEnum m_acLineLossCheck;

        K3ListViewItem m_commandPolarityViewItem;
        K3ParameterEnum m_commandPolarity;

        K3ListViewItem m_displayUnitViewItem;
        K3ParameterEnum m_displayUnit;

        K3ListViewItem m_operationModeViewItem;
        K3ParameterEnum m_operationMode;

        K3ListViewItem m_initCurBiasdeViewItem;
        K3ParameterFloat m_initCurBiasde;

        K3ListViewItem m_velocityCmdViewItem;
        K3ParameterFloat m_velocityCmd;

        K3ListViewItem m_velLimitModeViewItem;
        K3ParameterEnum m_velLimitMode;

        K3ListViewItem m_manualVelLimitViewItem;
        K3ParameterFloat m_manualVelLimit;

        K3ListViewItem m_accelLimitsViewItem;
        K3ParameterEnum m_accelLimits;

        K3ListViewItem m_accelerationViewItem;
        K3ParameterFloat m_acceleration;

        K3ListViewItem m_accelTimeViewItem;
        K3ParameterLocalFloat m_accelTime;

        K3ListViewItem m_decelerationViewItem;
        K3ParameterFloat m_deceleration;

        K3ListViewItem m_decelTimeViewItem;
        K3ParameterLocalFloat m_decelTime;

        K3ListViewItem m_sCurveTimeViewItem;
        K3ParameterFloat m_sCurveTime;

        K3ListViewItem m_driveAddressViewItem;
        K3ParameterFloat m_driveAddress;

        K3ListViewItem m_baudRateViewItem;
        K3ParameterEnum m_baudRate;

        K3ListViewItem m_frameFormatViewItem;
        K3ParameterEnum m_frameFormat;

        K3ListViewItem m_protocolViewItem;
        K3ParameterEnum m_protocol;

        K3ListViewItem m_comMethodViewItem;
        K3ParameterEnum m_comMethod;

        K3ListViewItem m_runFunCtrlViewItem;
        K3ParameterEnum m_runFunCtrl;

        K3ListViewItem m_inFunCtrlViewItem;
        K3ParameterEnum m_inFunCtrl;

        K3ListViewItem m_posInternalViewItem;
        K3ParameterFloat m_posInternal;

        K3ListViewItem m_posExternalViewItem;
        K3ParameterFloat m_posExternal;

        K3ListViewItem m_negInternalViewItem;
        K3ParameterFloat m_negInternal;

        K3ListViewItem m_negExternalViewItem;
        K3ParameterFloat m_negExternal;

        K3ListViewItem m_enableSWLimitsViewItem;
        K3ParameterEnum m_enableSWLimits;

        K3ListViewItem m_posSWLimitViewItem;
        K3ParameterFloat m_posSWLimit;

        K3ListViewItem m_negSWLimitViewItem;
        K3ParameterFloat m_negSWLimit;

        K3ListViewItem m_posDeceDistanceViewItem;
        K3ParameterFloat m_posDeceDistance;

        K3ListViewItem m_negDeceDistanceViewItem;
        K3ParameterFloat m_negDeceDistance;

        K3ListViewItem m_speedWindowViewItem;
        K3ParameterFloat m_speedWindow;

        K3ListViewItem m_upToSpeedViewItem;
        K3ParameterFloat m_upToSpeed;

        K3ListViewItem m_zeroClampViewItem;
        K3ParameterFloat m_zeroClamp;

        K3ListViewItem m_inPosSizeViewItem;
        K3ParameterFloat m_inPosSize;

        K3ListViewItem m_nearPosSizeViewItem;
        K3ParameterFloat m_nearPosSize;

        K3ListViewItem m_FollowingErrLimitViewItem;
        K3ParameterFloat m_FollowingErrLimit;

        K3ListViewItem m_ACLineLossDelayViewItem;
        K3ParameterFloat m_ACLineLossDelay;

        K3ListViewItem m_posLabelViewItem;
        K3ParameterString m_posLabel;

        K3ListViewItem m_posScaleViewItem;
        K3ParameterStringFloat m_posScale;

        K3ListViewItem m_velLabelViewItem;
        K3ParameterString m_velLabel;

        K3ListViewItem m_velScaleViewItem;
        K3ParameterStringFloat m_velScale;

        K3ListViewItem m_aclLabelViewItem;
        K3ParameterString m_aclLabel;

        K3ListViewItem m_acllScaleViewItem;
        K3ParameterStringFloat m_aclScale;

        K3ListViewItem m_OverTraStopMethodViewItem;
        K3ParameterEnum m_OverTraStopMethod;

        K3ListViewItem m_maxStoppingCurViewItem;
        K3ParameterFloat m_maxStoppingCur;

        K3ListViewItem m_FaultDisableBrakingViewItem;
        K3ParameterEnum m_FaultDisableBraking;

        K3ListViewItem m_DisableDelayViewItem;
        K3ParameterFloat m_DisableDelay;

        K3ListViewItem m_BrakingAppSpeedViewItem;
        K3ParameterFloat m_BrakingAppSpeed;

        K3ListViewItem m_VelocityObserverViewItem;
        K3ParameterEnum m_VelocityObserver;

        K3ListViewItem m_EmergencyStopInputViewItem;
        K3ParameterEnum m_EmergencyStopInput;
        #endregion

        #region callback function

        public void PosLabel_OperationEvent(K3Parameter K3Param)
        {
            ParentWizardsForm.ScaleUnitManager.UpdateUserPositionUnits(K3Param.ListItem.GetValueString());
        }
        
        public void PosData_OperationEvent(K3Parameter K3Param)
        {
            ParentWizardsForm.ScaleUnitManager.UpdateUserPosScale(K3Param.ListItem.GetValueString());
        }
        
        public void VelLabel_OperationEvent(K3Parameter K3Param)
        {
            ParentWizardsForm.ScaleUnitManager.UpdateUserVelocityUnits(K3Param.ListItem.GetValueString());
        }
            
        public void VelData_OperationEvent(K3Parameter K3Param)
        {
            ParentWizardsForm.ScaleUnitManager.UpdateUserVelocityScale(K3Param.ListItem.GetValueString());
        }
        
        public void AclLabel_OperationEvent(K3Parameter K3Param)
        {
            ParentWizardsForm.ScaleUnitManager.UpdateUserAccelUnits(K3Param.ListItem.GetValueString());
        }
        
        public void AclData_OperationEvent(K3Parameter K3Param)
        {
            ParentWizardsForm.ScaleUnitManager.UpdateUserAccelScale(K3Param.ListItem.GetValueString());
        }

        #endregion callback function

        public void ProcessAccelTime(K3Parameter K3Param)
        {
            m_accelTimeViewItem.SetValueString( GetAclTime(((K3ParameterFloat)K3Param).ParamIntValue));
        }

        public void ProcessDecelTime(K3Parameter K3Param)
        {
            m_decelTimeViewItem.SetValueString( GetAclTime(((K3ParameterFloat)K3Param).ParamIntValue));
        }

        public void ProcessAcelDecelTime(K3Parameter K3Param)
        {
            K3ParameterLocalFloat Data = (K3ParameterLocalFloat)K3Param;
            Data.ListItem.SetValueString( GetAclTime(Data.RelatedValueParam.ParamIntValue));
        }

        public void UnitDisplayOperationEvent(K3Parameter K3Param)
        {
            ParentWizardsForm.ScaleUnitManager.SetDisplayUnitType(m_displayUnit.EnumItemList[m_displayUnit.SelectIndex].EnumItemValue);
        }

        #region Fields

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Button ResetDriveBtn;
        private System.Windows.Forms.Button ResetFactoryBtn;
        private System.Windows.Forms.Button JogDisableBtn;
        private System.Windows.Forms.Button JogEnableBtn;
        private System.Windows.Forms.Button JogReverseBtn;
        private System.Windows.Forms.Button JogForwordBtn;
        #endregion

        public void m_operationMode_OperationEvent(K3Parameter K3Param)
        {
            if (ParentWizardsForm.IsOnline)
                this.ResetDriveEffect();
        }

    }
}
