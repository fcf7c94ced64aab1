/*
 * Binds drive parameters to rows of a K3ListView and keeps the two in step. Each parameter kind
 * reads its device addresses through DeviceAccess in UpdateParameterUI. There, isFirst forces the
 * row to be redrawn, and later polls touch the row only when the shown value changed.
 * WriteParamValue parses and range-checks the user's text, writes it and reports a
 * ParamWriteResult. K3ParameterGroup owns a header row and a member list, moves member rows in and
 * out on expand and collapse, and forwards unit, scale and address calls to its members;
 * K3ParameterStatus pairs a monitor write with a status parameter read after it.
 */
using System;
using System.Text;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Resources;

using RADrvWizardControls;
using ZenmeTro;
using LibScaleUnitFormat;

namespace Kinetix3_Configuration_Wizard
{
    /// <summary>
    /// Provide a Parameter managed by a ParameterGroup class 
    /// </summary>
    public class K3ParameterGroup : K3Parameter
    {
        /// <summary>
        /// flag for if the parameter will be updated using the scale
        /// </summary>
        bool m_isUpdate;

        /// <summary>
        /// flag for if the category is expanded;
        /// </summary>
        bool m_isExpand;

        /// <summary>
        /// group name
        /// </summary>
        string m_groupName;

        /// <summary>
        /// group member
        /// </summary>
        List<K3Parameter> m_groupMembers;

        /// <summary>
        ///  flag for if the parameter will be updated using the scale
        /// </summary>
        public bool IsUpdate
        {
            get { return m_isUpdate; }
            set { m_isUpdate = value; }
        }
        /// <summary>
        /// flag for if the category is expanded;
        /// </summary>
        public bool IsExpand
        {
            get { return m_isExpand; }
            set { m_isExpand = value; }
        }
        /// <summary>
        /// group name
        /// </summary>
        public string GroupName
        {
            get { return m_groupName; }
        }
        /// <summary>
        /// group member
        /// </summary>
        public List<K3Parameter> GroupMembers
        {
            // Returns the group's own list rather than a copy, so changes made through it change
            // the group's members directly.
            get { return m_groupMembers; }
        }

        /// <summary>
        /// constructor
        /// </summary>
        public K3ParameterGroup()
        { }

        /// <summary>
        /// constructor
        /// </summary>
        /// <param name="listItem"></param>
        /// <param name="name"></param>
        public K3ParameterGroup(ref K3ListViewItem listItem, string name)
        {
            // The header row keeps a reference back to this group, so code holding only the row
            // can reach the group. A new group starts hidden and marked expanded, with m_isUpdate
            // false so that its first expansion refreshes every member from the device.
            m_groupName = name;
            m_groupMembers = new List<K3Parameter>();
            m_ListViewItem = listItem;
            m_ListViewItem.K3Param = this;

            m_isExpand = true;
            m_isHidden = true;
            m_isUpdate = false;
        }

        /// <summary>
        /// add all items in the list view.
        /// </summary>
        /// <param name="listView"></param>
        public override void AddListViewItem(ref K3ListView listView)
        {
            // Nothing is added while the group is hidden. Otherwise the header row goes first and
            // each visible member appends its own rows right after it, so members always sit under
            // their header; a nested group recurses the same way.
            if (m_isHidden == false)
            {
                listView.Items.Add(m_ListViewItem);
                for (int i = 0; i < m_groupMembers.Count; i++)
                {
                    if (false == m_groupMembers[i].IsHidden)
                    {
                        m_groupMembers[i].AddListViewItem(ref listView);
                    }
                }
            }
        }

        /// <summary>
        /// remove all member items in a list view.
        /// </summary>
        /// <param name="listView"></param>
        void RemoveMemberFromListView(ref K3ListView listView)
        {
            // In the status list hidden members were never inserted, so only visible ones are
            // removed; in any other list every member's row is removed.
            if (true == listView.IsStatusList)
            {
                for (int i = 0; i < m_groupMembers.Count; i++)
                {
                    if (false == m_groupMembers[i].IsHidden)
                    {
                        m_groupMembers[i].RemoveListViewItem(ref listView);
                    }
                }

            }
            else
            {
                for (int i = 0; i < m_groupMembers.Count; i++)
                {
                    m_groupMembers[i].RemoveListViewItem(ref listView);
                }
            }
        }

        /// <summary>
        /// insert all member items in a listview.
        /// </summary>
        /// <param name="listView"></param>
        void InsertMemberIntoListView(ref K3ListView listView)
        {
            // Members go right after the header: with the header at index 3 and two members to
            // insert, they land at 4 and 5, because cnt grows only for inserted rows. If the
            // header row is not in the list, IndexOf gives -1 and the members start at position 0.
            int index = listView.Items.IndexOf(ListItem);
            int cnt = 0;

            // As in RemoveMemberFromListView, the status list skips hidden members so they take no
            // slot, while other lists insert every member.
            if (true == listView.IsStatusList)
            {
                for (int i = 0; i < m_groupMembers.Count; i++)
                {
                    if (false == m_groupMembers[i].IsHidden)
                    {
                        m_groupMembers[i].InsertListViewItem(index + cnt + 1,
                                                                ref listView);
                        cnt++;
                    }
                }
            }
            else
            {
                for (int i = 0; i < m_groupMembers.Count; i++)
                {
                    m_groupMembers[i].InsertListViewItem(index + cnt + 1,
                                                           ref listView);
                    cnt++;
                }
            }
        }
        /// <summary>
        /// remove member items from list, or insert memebr items into list.
        /// </summary>
        /// <param name="listView"></param>
        public void ProcessExpandCollapse(ref K3ListView listView)
        {
            // Toggles between the two states: the header's Text becomes "+" when collapsed and "-"
            // when expanded, and the group name is set again in both cases.
            if (m_isExpand == true)
            {
                RemoveMemberFromListView(ref listView);
                m_isExpand = false;

                ListItem.Text = "+";
                ListItem.SetNameString(m_groupName);
            }
            else
            {
                // Members are read from the device only on the first expansion; m_isUpdate then
                // stays true, so later expansions reinsert rows without this forced refresh.
                if (false == m_isUpdate)
                {
                    UpdateParameterUI(true);
                    m_isUpdate = true;
                }
                // The refresh runs before insertion, so member rows already carry device values
                // when they appear.
                InsertMemberIntoListView(ref listView);
                m_isExpand = true;

                ListItem.Text = "-";
                ListItem.SetNameString(m_groupName);
            }
        }

        /// <summary>
        /// add param in the group member.
        /// </summary>
        /// <param name="param"></param>
        public void AddMemberItem(K3Parameter param)
        {
            // Members keep insertion order, which is the order their rows appear under the header
            // and the index SetMemberShown uses; no duplicate check is made.
            m_groupMembers.Add(param);
        }

        /// <summary>
        /// update the unit of the member..
        /// </summary>
        /// <param name="type"></param>
        /// <param name="units"></param>
        public override void UpdateParamUnit(ParamUnitType type, string units)
        {
            // The group has no unit of its own and only forwards; every member receives the call,
            // whatever its own unit type.
            for (int i = 0; i < m_groupMembers.Count; i++)
            {
                m_groupMembers[i].UpdateParamUnit(type, units);
            }
        }

        /// <summary>
        /// update the unit of the member
        /// </summary>
        /// <param name="form">the main form</param>
        public override void UpdateParamUnitScale(K3ConfigurationWizard form)
        {
            // Hidden members are updated too, so their unit text is already current when they are
            // shown later.
            for (int i = 0; i < m_groupMembers.Count; i++)
            {
                m_groupMembers[i].UpdateParamUnitScale(form);
            }
        }

        /// <summary>
        /// update the UI of the member.
        /// </summary>
        /// <param name="isFirst"></param>
        /// <returns></returns>
        public override bool UpdateParameterUI(bool isFirst)
        {
            // With isFirst set, every member is refreshed, hidden or not. Otherwise a hidden group
            // returns at once, and only visible members are refreshed, each with isFirst true so
            // its row is rewritten even when its value is unchanged. The group returns true
            // whatever its members return.
            if (true == isFirst)
            {
                for (int i = 0; i < m_groupMembers.Count; i++)
                {
                    m_groupMembers[i].UpdateParameterUI(isFirst);
                }
            }
            else
            {
                if (true == m_isHidden)
                {
                    return true;
                }
                for (int i = 0; i < m_groupMembers.Count; i++)
                {
                    if (false == m_groupMembers[i].IsHidden)
                    {
                        m_groupMembers[i].UpdateParameterUI(true);
                    }
                }

            }
            return true;
        }

        /// <summary>
        /// set all members as hidden or unhidden.
        /// </summary>
        /// <param name="isHidden"></param>
        public void SetAllMemberHidden(bool isHidden)
        {
            // The group's own flag follows its members', so hiding all members also keeps the
            // header out of AddListViewItem.
            m_isHidden = isHidden;

            for (int i = 0; i < m_groupMembers.Count; i++)
            {
                m_groupMembers[i].IsHidden = isHidden;
            }
        }

        /// <summary>
        /// set some of the member to be shown.
        /// </summary>
        /// <param name="index"></param>
        public void SetMemberShown(int index)
        {
            // The group becomes visible and only the member at index is un-hidden; the others keep
            // their current state. An index outside 0..Count-1 changes no member but still leaves
            // the group visible.
            m_isHidden = false;

            for (int i = 0; i < m_groupMembers.Count; i++)
            {
                if (i == index)
                {
                    m_groupMembers[i].IsHidden = false;
                }
            }
        }



        public override void SetParamAddress(int adr)
        {
            for (int i = 0; i < m_groupMembers.Count; i++)
            {
                // The runtime type must be exactly K3ParameterStatus; a subclass of it, or any
                // other member, keeps its address.
                if (typeof(K3ParameterStatus) == m_groupMembers[i].GetType())
                {
                    m_groupMembers[i].SetParamAddress(adr);
                }
            }
        }
    }

    /// <summary>
    /// Keeps an integer value only in m_paramIntValue; neither method here reads or writes the
    /// device.
    /// </summary>
    public class K3ParameterLocalFloat : K3ParameterFloat
    {
        /// <summary>
        /// The base receives address -1, length 1 and FixUnit, so this parameter has no device
        /// address and no scaled unit.
        /// </summary>
        public K3ParameterLocalFloat(DeviceAccess da,
                                ref K3ListViewItem listItem,
                                ParamAccessType type,
                                int defaultValue)
            :
            base(da, -1, 1, type, ref listItem, 1, ParamUnitType.FixUnit)
        {
            // The starting value comes from the caller and is shown until WriteParamValue replaces
            // it.
            m_paramIntValue = defaultValue;
        }

        public override bool UpdateParameterUI(bool isFirst)
        {
            // The value is written with plain ToString on every call, and then ProcessOpEvent is
            // called with this parameter; the method always returns true.
            ListItem.SetValueString(m_paramIntValue.ToString());

            ProcessOpEvent(this);
            return true;
        }

        /// <summary>
        /// Write a int value  as  string to the device.
        /// </summary>
        /// <param name="valueStr"></param>
        /// <returns></returns>
        public override ParamWriteResult WriteParamValue(string valueStr)
        {
            int value = 0;
            try
            {
                // int.Parse throws on empty, non-numeric or out-of-range text such as
                // "2147483648", and every such case becomes ErrorDecimalFormat.
                value = int.Parse(valueStr);
            }
            catch
            {
                return ParamWriteResult.ErrorDecimalFormat;
            }

            // ValidateParamValue reports -1 below the minimum and 1 above the maximum; any other
            // result lets the value through.
            int retVal = ValidateParamValue(value);

            if (-1 == retVal)
            {
                return ParamWriteResult.LessThanMin;
            }
            else if (1 == retVal)
            {
                return ParamWriteResult.MoreThanMax;
            }

            // The value is stored before the row is updated, and the row text uses m_formatStr.
            m_paramIntValue = value;
            m_ListViewItem.SetValueString(value.ToString(m_formatStr));

            return ParamWriteResult.Success;

        }
    }

    /// <summary>
    /// A read-only parameter whose refresh writes a fixed variable number to its address instead of
    /// reading a value; it never changes a list row itself.
    /// </summary>
    public class K3ParameterMonitor : K3ParameterFloat
    {
        /// <summary>
        /// the monitor variable number written to the parameter address
        /// </summary>
        int m_monitorVarNum;

        public K3ParameterMonitor(DeviceAccess da,
                                  int paramAdr,
                                  int monitorVarNum,
                                  ref K3ListViewItem listItem,
                                  ParamUnitType unitType)

            : base(da, paramAdr, 1, ParamAccessType.ReadOnly, ref listItem, 1, unitType)
        {
            m_monitorVarNum = monitorVarNum;
        }

        public override void SetParamAddress(int adr)
        {
            // Only the target address moves; the variable number written stays the same.
            m_paramAdr = adr;
        }

        /// <summary>
        /// write the monitor variable number to the parameter address,
        /// but not read any value from the device.
        /// </summary>
        /// <param name="isFirst"></param>
        /// <returns></returns>
        public override bool UpdateParameterUI(bool isFirst)
        {
            // A non-zero return from SetParameterValue counts as failure and gives false; isFirst
            // makes no difference here.
            if (m_deviceAccessObj.SetParameterValue(0, m_paramAdr, m_monitorVarNum) != 0)
            {
                return false;
            }

            return true;

        }
    }


    /// <summary>
    /// define the ratio parameter that may combine two other 
    /// integer parameters.
    /// </summary>
    public sealed class K3ParameterRatio : K3Parameter
    {
        /// <summary>
        /// the second Parameter Address for the ratio
        /// </summary>
        int m_secondParamAdr;


        /// <summary>
        /// The last "numerator:denominator" text shown. It is used to skip unchanged redraws and to
        /// treat re-entering the same text as a write that succeeds without touching the device.
        /// </summary>
        private string m_lastString;

        public K3ParameterRatio(DeviceAccess da,
                                int firstParamAdr,
                                int secParamAdr,
                                ParamAccessType accessType,
                                ref K3ListViewItem listItem,
                                ParamUnitType unitType)
            : base(da, firstParamAdr, 1,accessType, ref listItem, unitType)
        {
            // The first address holds the numerator and the second holds the denominator, in both
            // reads and writes.
            m_secondParamAdr = secParamAdr;
        }

        /// <summary>
        /// set the max and min value
        /// </summary>
        /// <param name="MaxValue"></param>
        /// <param name="MinValue"></param>
        public override void SetMaxMinValue(int MaxValue, int MinValue)
        {
            // The same limits apply to numerator and denominator separately, because
            // ValidateInputIntValue checks each part against them.
            m_maximumValue = MaxValue;
            m_minimumValue = MinValue;

            m_minValueStr = m_minimumValue.ToString();
            m_maxValueStr = m_maximumValue.ToString();
        }

        /// <summary>
        /// update the ratio string in the listview.
        /// </summary>
        /// <param name="isFirst"></param>
        /// <returns></returns>
        public override bool UpdateParameterUI(bool isFirst)
        {
            int numerator;

            // The numerator is read first; if either read fails, the method returns false and the
            // row keeps its old text.
            if (m_deviceAccessObj.GetParameterValue(0,
                                                    m_paramAdr,
                                                    out numerator) != 0)
            {
                return false;
            }

            int denominator;
            if (m_deviceAccessObj.GetParameterValue(0,
                                                    m_secondParamAdr,
                                                    out denominator) != 0)
            {
                return false;
            }

            // Values 3 and 4, for example, give the text "3:4".
            string valueStr = numerator.ToString();
            valueStr += ":";
            valueStr += denominator.ToString();

            // The first call always writes the row; later calls write it only when the text
            // differs, which avoids needless redraws while polling.
            if (true == isFirst)
            {
                m_lastString = valueStr;
                ListItem.SetValueString(m_lastString);

            }
            else
            {
                if (m_lastString != valueStr)
                {
                    m_lastString = valueStr;
                    ListItem.SetValueString(m_lastString);
                }

            }

            return true;
        }

        /// <summary>
        /// process the ratio string.
        /// get the numerator and the denominator.
        /// </summary>
        /// <param name="textString"></param>
        /// <param name="numeratorStr"></param>
        /// <param name="denominatorStr"></param>
        /// <returns></returns>
        private bool ProcessRatioStr(string textString,
                               ref string numeratorStr,
                               ref string denominatorStr)
        {
            // Splits at the first colon: "3:4" gives "3" and "4". Text with no colon fails, and
            // "1:2:3" fails because the denominator part still holds a colon. Empty parts such as
            // ":4" pass here and are rejected when parsed.
            int colonIndx = textString.IndexOf(":");
            if (-1 == colonIndx)
            {
                return false;
            }

            // get the denominator
            denominatorStr = textString.Substring(colonIndx + 1);

            // get the numerator
            numeratorStr = textString.Substring(0, colonIndx);

            colonIndx = denominatorStr.IndexOf(":");
            if (-1 != colonIndx)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// validate the integer value
        /// </summary>
        /// <param name="valueStr"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        private ParamWriteResult ValidateInputIntValue(string valueStr, ref int value)
        {
            try
            {
                // Any parse failure, an empty part included, is reported as ErrorRatioFormat
                // rather than as a decimal error.
                value = int.Parse(valueStr);
            }
            catch
            {
                return ParamWriteResult.ErrorRatioFormat;
            }

            int retVal = ValidateParamValue(value);

            if (-1 == retVal)
            {
                return ParamWriteResult.LessThanMin;
            }
            else if (1 == retVal)
            {
                return ParamWriteResult.MoreThanMax;
            }
            return ParamWriteResult.Success;
        }

        /// <summary>
        /// write the two integer values into the device.
        /// </summary>
        /// <param name="valueStr"></param>
        /// <returns></returns>
        /// 
        public override ParamWriteResult WriteParamValue(string valueStr)
        {
            int numerator = 0;
            int denominator = 0;
            string numeratorStr = "";
            string denominatorStr = "";

            // Text equal to the last shown value returns Success without any device write.
            if (m_lastString == valueStr)
            {
                return ParamWriteResult.Success;
            }


            if (false == ProcessRatioStr(valueStr, ref numeratorStr, ref denominatorStr))
            {
                return ParamWriteResult.ErrorRatioFormat;
            }

            // The numerator is validated first, so when both parts are bad it is the numerator's
            // error that is returned.
            ParamWriteResult ret = ValidateInputIntValue(numeratorStr, ref numerator);
            if (ret != ParamWriteResult.Success)
            {
                return ret;
            }

            ret = ValidateInputIntValue(denominatorStr, ref denominator);
            if (ret != ParamWriteResult.Success)
            {
                return ret;
            }

            // The numerator is written first, and && skips the denominator if that write fails. If
            // the numerator write succeeds and the denominator write fails, the numerator stays
            // written and Failure is returned. The row and m_lastString change only when both
            // writes succeed.
            if ((true == WriteSingleParaValue(numerator, m_paramAdr)) &&
                (true == WriteSingleParaValue(denominator, m_secondParamAdr)))
            {
                m_ListViewItem.SetValueString(valueStr);
                m_lastString = valueStr;
                return ParamWriteResult.Success;
            }
            else
		    {
			    return ParamWriteResult.Failure;
		    }
        }
    }
    
    /// <summary>
    /// Combines a monitor with a status parameter; only the status parameter's row is ever placed
    /// in a list view.
    /// </summary>
    public class K3ParameterStatus : K3Parameter
    {
        K3ParameterMonitor m_monitor;
        K3Parameter m_status;

        public K3ParameterStatus(K3ParameterMonitor monitor, K3Parameter status)
        {
            m_monitor = monitor;
            m_status = status;
            // Starts hidden, so AddListViewItem leaves it out until IsHidden is cleared, for
            // example by a group's SetMemberShown.
            m_isHidden = true;
        }

        /// <summary>
        /// add the status item in the list view.
        /// </summary>
        /// <param name="listView"></param>
        public override void AddListViewItem(ref K3ListView listView)
        {
            if (false == m_isHidden)
            {
                listView.Items.Add(m_status.ListItem);
            }
        }

        public override void RemoveListViewItem(ref K3ListView listView)
        {
            // Remove and insert act on the status row without checking m_isHidden; the owning
            // group decides which members to pass through them.
            listView.Items.Remove(m_status.ListItem);
        }

        public override void InsertListViewItem(int index, ref K3ListView listView)
        {
            listView.Items.Insert(index, m_status.ListItem);
        }

        public override bool UpdateParameterUI(bool isFirst)
        {
            // The monitor runs first, and && skips the status read when the monitor fails, so the
            // status is read only after the monitor's write succeeded.
            return m_monitor.UpdateParameterUI(isFirst) &&
                m_status.UpdateParameterUI(isFirst);
        }

        public override void UpdateParamUnitScale(K3ConfigurationWizard form)
        {
            // Scale and unit changes go only to the status parameter; the monitor does not receive
            // them.
            m_status.UpdateParamUnitScale(form);
        }

        public override void UpdateParamUnit(ParamUnitType type, string units)
        {
            m_status.UpdateParamUnit(type, units);
        }

       public override void SetParamAddress(int adr)
        {
            // The monitor gets adr itself, and the status parameter gets an address derived from
            // it. adr 1008 gives 1013 and adr 1009 gives 1015, so each step in adr moves the
            // status address by two.
            m_monitor.SetParamAddress(adr);
            m_status.SetParamAddress(
                1008 +
                (adr - 1008) * 2 + 5);
        }
    }

    /// <summary>
    /// Prover the  class of boolean  Parameter 
    /// </summary>
    public sealed class K3ParameterBool : K3Parameter
    {
        /// <summary>
        /// bit position in the int value
        /// </summary>
        int m_bitPosition;

        /// <summary>
        /// last value to avoid not necessary updating.
        /// </summary>
        bool m_lastValue;

        /// <summary>
        ///the negative flag of the value;
        /// </summary>
        bool m_negativeFlag;

        /// <summary>
        /// The row shows the OFF text until the first UpdateParameterUI, and this constructor does
        /// not invert the displayed value.
        /// </summary>
        public K3ParameterBool(DeviceAccess da,
                            int paramAdr,
                            ref K3ListViewItem listItem,
                            int bitPos)
            : base(da, paramAdr, 1, ParamAccessType.ReadOnly, ref listItem, ParamUnitType.NoUnit)
        {
            m_bitPosition = bitPos;
            m_lastValue = false;

            listItem.SetValueString(My.Resources.Resources.OFF);

            m_negativeFlag = false;
        }

        /// <summary>
        /// Works like the other constructor, except that negFlag true swaps the ON and OFF texts
        /// when the bit is displayed.
        /// </summary>
        public K3ParameterBool(DeviceAccess da,
                    int paramAdr,
                    ref K3ListViewItem listItem,
                    int bitPos,
                    bool negFlag)
            : base(da, paramAdr, 1, ParamAccessType.ReadOnly, ref listItem, ParamUnitType.NoUnit)
        {
            m_bitPosition = bitPos;
            m_lastValue = false;

            listItem.SetValueString(My.Resources.Resources.OFF);

            m_negativeFlag = negFlag;
        }

        /// <summary>
        /// read the bit from the int value..
        /// </summary>
        /// <param name="paramValue"></param>
        /// <returns></returns>
        private bool ReadBitValue(int paramValue)
        {
            // BitArray takes the four bytes from BitConverter in order, so on a little-endian
            // machine index n is bit n of the integer; for example, 65541 with bit position 16
            // yields true. A position outside 0..31 makes the indexer throw.
            BitArray bits = new BitArray(BitConverter.GetBytes(paramValue));

            return bits[m_bitPosition];
        }

        /// <summary>
        /// set the UI.
        /// </summary>
        /// <param name="value"></param>
        private void SetParamUI(bool value)
        {
            // m_lastValue holds the raw bit before negFlag is applied, so the change check in
            // UpdateParameterUI compares raw bits.
            m_lastValue = value;
            if (value == true)
            {
                if (false == m_negativeFlag)
                {
                    ListItem.SetValueString(My.Resources.Resources.ON);
                }
                else
                {
                    ListItem.SetValueString(My.Resources.Resources.OFF);
                }
            }
            else
            {
                if (false == m_negativeFlag)
                {
                    ListItem.SetValueString(My.Resources.Resources.OFF);
                }
                else
                {
                    ListItem.SetValueString(My.Resources.Resources.ON);
                }

            }
        }
        /// <summary>
        /// read the value from the low and the high parameter word.
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        private bool GetParameterValue(ref int value)
        {
            // The value spans two consecutive addresses: the low word at m_paramAdr and the high
            // word at m_paramAdr + 1. If either read fails, the method returns false.
            int paramLowU;
            if (m_deviceAccessObj.GetParameterValue(0, m_paramAdr, out paramLowU) != 0)
            {
                return false;
            }
            int paramHighU;
            if (m_deviceAccessObj.GetParameterValue(0, m_paramAdr + 1, out paramHighU) != 0)
            {
                return false;
            }

            // Low word 5 and high word 1 give 5 + 65536 = 65541. The low word is added as it is,
            // so it must lie in 0..65535 for its bits to stay clear of the high word.
            value = paramLowU + (paramHighU << 16);
            return true;
        }


        /// <summary>
        /// update the UI.
        /// </summary>
        /// <param name="isFirst"></param>
        /// <returns></returns>
        public override bool UpdateParameterUI(bool isFirst)
        {
            bool newValue = false;
            int paramValue = 0;

            if (false == GetParameterValue(ref paramValue))
            {
                return false;
            }

            newValue = ReadBitValue(paramValue);

            // The first call always draws the row; later calls redraw only when the raw bit
            // changed.
            if (true == isFirst)
            {
                SetParamUI(newValue);
            }
            else if (m_lastValue != newValue)
            {
                SetParamUI(newValue);
            }
            return true;
        }
    }

    /// <summary>
    /// define parameter as string type. using ascii and hex format of bytes
    /// </summary>
    public class K3ParameterString : K3Parameter
    {
        /// <summary>
        /// the baseAddress which is from calling CreateStrObj().
        /// 
        /// </summary>
        protected int m_beginAdr;

        /// <summary>
        /// last value to avoid not necessary updating
        /// </summary>
        protected string m_lastValueStr;

        public K3ParameterString(DeviceAccess da,
                                    int paramNum,
                                    int length,
                                    ParamAccessType accessType,
                                    ref K3ListViewItem listItem,
                                    ParamUnitType unitType)

            : base(da, paramNum, length, accessType, ref listItem, unitType)
        {
            // m_beginAdr starts at paramNum; both reading and writing start there and span
            // m_addressCount addresses.
            m_lastValueStr = "";
            m_beginAdr = paramNum;
        }

        public override bool UpdateParameterUI(bool isFirst)
        {
            string getFieldStr = "";
            // If the read fails, false is returned and the row keeps its old text.
            if (false == ProcessReadStrParam(m_beginAdr,
                                             m_addressCount,
                                             ref getFieldStr))
            {
                return false;
            }

            // The same change-only redraw as the other kinds: isFirst forces the write, and later
            // calls write only differing text.
            if (true == isFirst)
            {
                m_lastValueStr = getFieldStr;
                ListItem.SetValueString(m_lastValueStr);
            }
            else
            {
                if (m_lastValueStr != getFieldStr)
                {
                    m_lastValueStr = getFieldStr;
                    ListItem.SetValueString(m_lastValueStr);
                }
            }
            return true;
        }



        /// <summary>
        /// process the ascii string. set the  param. set the list item.
        /// String Length
        /// </summary>
        /// <param name="valueStr"></param>
        /// <returns></returns>
        public override ParamWriteResult WriteParamValue(string valueStr)
        {
            ParamWriteResult ret = ParamWriteResult.Failure;

            // Each address holds two characters, so four addresses accept at most eight
            // characters; longer text is rejected before anything is written.
            if (valueStr.Length > m_addressCount * 2)
            {
                return ParamWriteResult.ErrorStringFormat;
            }

            // The row shows the new text only after the write succeeds.
            if (true == ProcessWriteStrParam(valueStr,
                                              m_beginAdr,
                                              m_addressCount))
            {
                m_ListViewItem.SetValueString(valueStr);
                ret = ParamWriteResult.Success;
            }

            // ProcessOpEvent is called whether or not the write succeeded.
            ProcessOpEvent(this);
            return ret;
        }
    }

    /// <summary>
    /// define specif parameter get from the string parameter operation
    /// </summary>
    public sealed class K3ParameterStringFloat : K3ParameterString
    {
        /// <summary>
        /// Stores a float as eight hexadecimal characters spread over its string addresses; reads
        /// and writes go through the encoding below.
        /// </summary>
        public K3ParameterStringFloat(DeviceAccess da,
                                        int paramNum,
                                        int length,
                                        ParamAccessType accessType,
                                        ref K3ListViewItem listItem,
                                        ParamUnitType unitType)

         : base(da, paramNum, length, accessType, ref listItem, unitType)
        {
            m_lastValueStr = "";
            m_beginAdr = paramNum;

            // These strings mirror the limits enforced in WriteParamValue, so both need to change
            // together.
            m_maxValueStr = "1.0e10";
            m_minValueStr = "1.19209e-007";
        }

        /// <summary>
        ///  porcess the IEEE 754 floating-point number characters.
        /// </summary>
        /// <param name="byteAay"></param>
        /// <param name="length"></param>
        /// <returns></returns>
        private float ProcessIEEE574(byte[] byteAay, int length)
        {
            // Works in two passes. ASCII digits in the array are first turned into their values in
            // place, which changes the caller's array, and then eight of them are paired into four
            // bytes.
            byte[] floatBytes = new byte[4];

            for (int i = 0; i < length; i++)
            {
                byte data = byteAay[i];

                if ((data >= '0') && (data <= '9'))
                {
                    byteAay[i] -= (byte)'0';
                }
                else if ((data >= 'A') && (data <= 'F'))
                {
                    // '7' is 55, so 'A' (65) becomes 10 and 'F' becomes 15. Any other byte,
                    // lowercase letters included, is left unchanged.
                    byteAay[i] -= (byte)'7';
                }
            }

            for (int i = 0; i < 4; i++)
            {
                // May be we need to change the length of the parameter.
                floatBytes[i] = (byte)(byteAay[2 * i + 1] * 16 + byteAay[2 * i]);
            }

            // we convert it to a big endian format back
            return BitConverter.ToSingle(floatBytes, 0);
        }


        public bool ProcessReadFloatStr(ref string valueStr)
        {
            // Fewer than four addresses cannot hold the eight digits a float needs, so the read
            // fails without touching the device.
            if (m_addressCount < 4)
            {
                // if it is not float reture false.
                return false;
            }
            // Convert
            byte[] getBytes = new byte[m_addressCount * 2];
            int[] paramValues = new int[m_addressCount];

            // Read from the device 4 param Values
            for (int i = 0; i < m_addressCount; i++)
            {
                // Addresses are read upward from m_beginAdr, and each one's two bytes fill slots
                // from the end: with four addresses the first fills bytes 6 and 7 and the last
                // fills bytes 0 and 1. A failed read returns false at once.
                if (m_deviceAccessObj.GetParameterValue(0,
                                                        m_beginAdr + i,
                                                        out paramValues[i]) != 0)
                {
                    return false;
                }
                ConvertIntToByte(paramValues[i],
                                    out getBytes[m_addressCount * 2 - 2 - i * 2],
                                    out getBytes[m_addressCount * 2 - 1 - i * 2]);
            }

            // The float becomes text in the current culture's format, and that text is what
            // UpdateParameterUI compares and shows.
            valueStr = ProcessIEEE574(getBytes, m_addressCount * 2).ToString();
            return true;

        }

        /// <summary>
        /// update ui.
        /// </summary>
        /// <param name="isFirst"></param>
        /// <returns></returns>
        public override bool UpdateParameterUI(bool isFirst)
        {
            string getFieldStr = "";
            if (false == ProcessReadFloatStr(ref getFieldStr))
            {
                return false;
            }

            // On the first pass the text is parsed back as a check. Unparsable text shows "1" and
            // returns false, a value of zero or below shows "1", and anything else is shown as
            // read.
            if (true == isFirst)
            {
                float checkNum;
                try
                {
                    checkNum = float.Parse(getFieldStr);
                }
                catch
                {
                    m_lastValueStr = "1";
                    ListItem.SetValueString(m_lastValueStr);

                    return false;
                }
                if (checkNum <= 0)
                {
                    m_lastValueStr = "1";
                }
                else
                {
                    m_lastValueStr = getFieldStr;
                }
                ListItem.SetValueString(m_lastValueStr);
            }
            else
            {
                // Later polls compare and show the read text as it is, without the positive check
                // made on the first pass.
                if (m_lastValueStr != getFieldStr)
                {
                    m_lastValueStr = getFieldStr;
                    ListItem.SetValueString(getFieldStr);
                }
            }
            return true;
        }

        /// <summary>
        /// process the value to string for IE754.
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        private string ProcessFloatStr(byte value)
        {
            string str = "0"; ;

            // Maps 0..15 to its uppercase hex digit, and any other value to "0". WriteParamValue
            // passes only half-bytes, so from there the fallback is never reached.
            switch (value)
            {
                case 0:
                    str = "0";
                    break;
                case 1:
                    str = "1";
                    break;
                case 2:
                    str = "2";
                    break;
                case 3:
                    str = "3";
                    break;
                case 4:
                    str = "4";
                    break;
                case 5:
                    str = "5";
                    break;
                case 6:
                    str = "6";
                    break;
                case 7:
                    str = "7";
                    break;
                case 8:
                    str = "8";
                    break;
                case 9:
                    str = "9";
                    break;
                case 10:
                    str = "A";
                    break;
                case 11:
                    str = "B";
                    break;
                case 12:
                    str = "C";
                    break;
                case 13:
                    str = "D";
                    break;
                case 14:
                    str = "E";
                    break;
                case 15:
                    str = "F";
                    break;
            }

            return str;
        }

        /// <summary>
        /// process float string.
        /// </summary>
        /// <param name="valueStr"></param>
        /// <returns></returns>
        public override ParamWriteResult WriteParamValue(string valueStr)
        {
            // ret starts as Failure and becomes Success only when the device write succeeds.
            ParamWriteResult ret = ParamWriteResult.Failure;
            float floatValue;
            // the max must less than 1e10
            double maxValue = 1e10;
            // the min must more than 1.19209e-007
            double minValue = 1.19209e-07;
            try
            {
                floatValue = float.Parse(valueStr);
            }
            catch
            {
                return ParamWriteResult.ErrorDecimalFormat;
            }

            // Both bounds are inclusive, so the accepted range is 1.19209e-07 to 1e10; zero and
            // every negative value fail as LessThanMin.
            if (floatValue > maxValue)
            {
                return ParamWriteResult.MoreThanMax;
            }
            if (floatValue < minValue)
            {
                return ParamWriteResult.LessThanMin;
            }

            // BitConverter returns the bytes in machine order. On a little-endian machine index 3
            // is the most significant byte, so the loop emits it first.
            byte[] floatArray = BitConverter.GetBytes(floatValue);
            string convertStr = "";

            // ordering.
            for (int i = 3; i >= 0; i--)
            {
                byte tempByte = floatArray[i];
                // Each byte becomes two digits, high half first, so 1.0 with bytes 00 00 80 3F
                // gives "3F800000". The low half comes from a left shift by four, which the byte
                // cast truncates, followed by division by 16.
                tempByte = (byte)(floatArray[i] / 16);
                convertStr += ProcessFloatStr(tempByte);
                tempByte = (byte)(floatArray[i] << 4);
                tempByte = (byte)(tempByte / 16);
                convertStr += ProcessFloatStr(tempByte);
            }

            // The eight digits are written across m_addressCount addresses starting at m_beginAdr.
            if (true == ProcessWriteStrParam(convertStr,
                                             m_beginAdr,
                                             m_addressCount))
            {
                // The row shows the parsed float's own text, so input such as "1.50" appears as
                // "1.5".
                m_ListViewItem.SetValueString(floatValue.ToString());
                ret = ParamWriteResult.Success;
            }

            // As in the base class, ProcessOpEvent is called whether or not the write succeeded.
            ProcessOpEvent(this);
            return ret;
        }

        private string ProcessUnit(K3ConfigurationWizard form)
        {
            string unit;

            // Rotary motors get RPM for velocity and counts for position; any other motor type
            // gets MPerSec and counts. Every other unit type, acceleration included, maps to
            // RevsPerSec2 or MPerSec2 for the respective motor type.
            if (form.ScaleUnitManager.MotorType ==
                                     (int)UnitScaleFormat.MotorType.rotary)
            {
                if (ParamUnitType.VelocityUnit == m_unitType)
                {
                    unit = My.Resources.Resources.RPM;
                }
                else if (ParamUnitType.PositionUnit == m_unitType)
                {
                    unit = My.Resources.Resources.Counts;
                }
                else
                    unit = My.Resources.Resources.RevsPerSec2;
            }
            else
            {
                if (ParamUnitType.VelocityUnit == m_unitType)
                {
                    unit = My.Resources.Resources.MPerSec;
                }
                else if (ParamUnitType.PositionUnit == m_unitType)
                {
                    unit = My.Resources.Resources.Counts;
                }
                else
                    unit = My.Resources.Resources.MPerSec2;
            }
            return unit;
        }

        /// <summary>
        /// update the unit.
        /// </summary>
        /// <param name="type"></param>
        /// <param name="units"></param>
        public override void UpdateParamUnit(ParamUnitType type, string units)
        {
            // Nothing happens without a list item, or when type differs from this parameter's unit
            // type.
            if (null != ListItem)
            {
                if (m_unitType == type)
                {
                    // The form is reached through the list view that holds the row, so the row
                    // must be in a K3ListView when this runs. The unit text is the motor-based
                    // unit followed by m_Unit.
                    K3ListView listView = (K3ListView)ListItem.ListView;
                    string unitStr = ProcessUnit(listView.ParentPage.ParentWizardsForm);
                    ListItem.SetUnitString(unitStr + m_Unit);
                }
            }
        }

        /// <summary>
        /// update the UI.
        /// </summary>
        /// <param name="Unit"></param>
        public override void UpdateParamUnitScale(K3ConfigurationWizard form)
        {
            K3ScaleUnitManager formatManager = form.ScaleUnitManager;

            if (null != ListItem)
            {
                // Fixed, extended-velocity and unitless parameters keep their unit text.
                // Acceleration, velocity and position get the motor-based unit plus m_Unit, and
                // any other unit type changes nothing.
                switch (m_unitType)
                {

                    case ParamUnitType.FixUnit:
                    case ParamUnitType.VelocityExtendUnit:
                    case ParamUnitType.NoUnit:
                        {
                            return;
                        }

                    case ParamUnitType.AccelerationUnit:
                    case ParamUnitType.VelocityUnit:
                    case ParamUnitType.PositionUnit:
                        {
                            string unitStr = ProcessUnit(form);
                            ListItem.SetUnitString(unitStr + m_Unit);
                            return;
                        }
                }
            }

        }

    }

}
