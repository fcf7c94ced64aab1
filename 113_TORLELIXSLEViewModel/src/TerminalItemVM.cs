/*
 * Represents one numbered I/O terminal in the safety logic editor, described by its source and pin
 * type. It counts how many times the terminal is assigned, and AssignedCount sets Available to
 * true at zero and false otherwise, with change notification for binding. DisplayText builds a
 * short label from a source prefix and the two-digit number. CategoryName builds the localized
 * group caption, reading the active plug-in configuration for plug-in and Modbus captions.
 */
using System;
using System.Windows;
using TORLELIX.SLE.Interfaces;
using TORLELIX.Utility;
using TORLELIX.SLE.Model;
using TORLELIX.SLE.Globalization;
using TORLELIX.ModuleExtensionInterface;
using TORLELIX.ModelInterface.Common;

namespace TORLELIX.SLE.ViewModel
{
    public class TerminalItemVM : VMBase
    {
        public TerminalItemVM(VMBase parent)
            : base(parent)
        {
            // Going through the setter makes Available true from the start, since the field
            // defaults to false and a zero count flips it.
            AssignedCount = 0;
        }

        /// <summary>
        /// Label prefixes used by DisplayText, chosen by source and, for embedded terminals, by pin
        /// type.
        /// </summary>
        private string prefixEmbeddedInput_ = "EI";
        private string prefixEmbeddedOutput_ = "EO";
        private string prefixMultPurpose_ = "MP";
        private string prefixModbus_ = "SP";
        private string prefixPlugin1_ = "P1";
        private string prefixPlugin2_ = "P2";
        private string prefixSOFStatus_ = "SOF";
        private string prefixSMFStatus_ = "SMF";

        private bool available_;
        /// <summary>
        /// Terminal号码。
        /// </summary>
        public byte Number { get; set; }

        /// <summary>
        /// Terminal号码的两位数字形式。
        /// </summary>
        public virtual string DisplayString
        {
            get
            {
                // Pads to at least two digits: 5 gives "05" and 12 stays "12"; a byte never needs
                // more than three.
                return String.Format("{0:D2}", Number);
            }
        }

        /// <summary>
        /// 如果被用过就是false。
        /// </summary>
        public virtual bool Available
        {
            get
            {
                return available_;
            }
            set
            {
                if (available_ != value)
                {
                    available_ = value;
                    OnPropertyChanged("Available");
                }
            }
        }
        /// <summary>
        /// 被Assigned的次数。
        /// </summary>
        protected int assignedCount_;
        public virtual int AssignedCount
        {
            get { return assignedCount_; }
            protected set
            {
                // A negative count is logged and thrown before the field changes, so decrementing
                // from zero leaves the count at zero.
                if (value < 0)
                {
                    String msg = string.Format("The AssignedCount can't be less than 0. Source:{0}, Number:{1}", Source, Number);

                    Logger.Error(msg);
                    throw new Exception(msg);
                }

                assignedCount_ = value;
                // Available is derived here: any positive count marks the terminal as used.
                if (assignedCount_ == 0)
                    Available = true;
                else
                    Available = false;
            }
        }

        /// <summary>
        /// 代表IO的端标识(embedded, modbus, plugin1, plugin2)
        /// </summary>
        public IOSource Source { get; set; }

        /// <summary>
        /// 代表IO的类型（Input, Output)。
        /// </summary>
        public IOPinType Type { get; set; }

        /// <summary>
        /// 展示端名称 : "Embedded Inputs","Embedded Output","Plug-in 1 Inputs","Plug-in 1 Outputs","Plug-in 2 Inputs","Plug-in 2 Outputs"
        /// </summary>
        public string CategoryName
        {
            get
            {
                // Multi-purpose terminals share one group caption, whatever their source.
                if (Type == IOPinType.Multi_Functional)
                    return SafetyLogicEditorVMRes.MultiPurposeIOGroupCaption;

                string category = String.Empty;
                string ioType = string.Empty;
                // Types other than Input and Output leave the I/O part of the caption empty.
                switch (Type)
                {
                    case IOPinType.Input:
                        ioType = SafetyLogicEditorVMRes.TerminalInputsGroupCaption;
                        break;
                    case IOPinType.Output:
                        ioType = SafetyLogicEditorVMRes.TerminalOutputsGroupCaption;
                        break;
                }

                switch (Source)
                {
                    // Embedded
                    case IOSource.Embedded:

                        category = String.Format(SafetyLogicEditorVMRes.EmbeddedIOGroupCaption, ioType);

                        break;

                    // Plug-in 1
                    case IOSource.Plugin_1:
                        // Plug-in 1 captions name the module in the host slot by catalogue number,
                        // and plug-in 2 captions name the module in the safety slot.
                        category = String.Format(SafetyLogicEditorVMRes.PlugInIOGroupCaption, 1, ioType, GSRActivePluginConfig.GetModule((int)PluginSlotIndex.Host).Identity.CatalogNumber);
                        break;
                    // Plug-in 2
                    case IOSource.Plugin_2:
                        category = String.Format(SafetyLogicEditorVMRes.PlugInIOGroupCaption, 2, ioType, GSRActivePluginConfig.GetModule((int)PluginSlotIndex.Safety).Identity.CatalogNumber);
                        break;

                    case IOSource.Modbus:
                        IModule plugIn1 = GSRActivePluginConfig.GetModule((int)PluginSlotIndex.Host);
                        // Modbus terminals get the communications caption only when the Ethernet
                        // feature is supported and the host-slot module reports itself as
                        // Ethernet; otherwise they get the Modbus caption.
                        if (FeatureMatrixHelper.IsEthernetFeatureSupported && plugIn1 != null && plugIn1.IsEthernetModule())
                        {
                            category = String.Format(SafetyLogicEditorVMRes.CommunicationsGroupCaption, ioType);
                        }
                        else
                        {
                            category = String.Format(SafetyLogicEditorVMRes.ModbusGroupCaption, ioType);
                        }
                        break;
                    // Status groups use fixed captions that omit the I/O type.
                    case IOSource.SOFStatus:  // SOF Status
                        category = SafetyLogicEditorVMRes.SOFStatusGroupCaption;
                        break;
                    case IOSource.SMFStatus: // SMF Status
                        category = SafetyLogicEditorVMRes.SMFStatusGroupCaption;
                        break;
                }
                // A source not handled by the switch yields an empty caption.
                return category;
            }
        }

        /// <summary>
        /// 展示端文字描述。
        /// </summary>
        public string DisplayText
        {
            get
            {
                string text = string.Empty;
                switch (Source)
                {
                    case IOSource.Embedded:
                        // Embedded terminals are the only ones whose prefix depends on the pin
                        // type.
                        if (Type == IOPinType.Input)
                            text = prefixEmbeddedInput_;
                        else if (Type == IOPinType.Multi_Functional)
                            text = prefixMultPurpose_;
                        else if (Type == IOPinType.Output)
                            text = prefixEmbeddedOutput_;
                        break;

                    case IOSource.Modbus:
                        text = prefixModbus_;
                        break;

                    case IOSource.Plugin_1:
                        text = prefixPlugin1_;
                        break;

                    case IOSource.Plugin_2:
                        text = prefixPlugin2_;
                        break;

                    case IOSource.SOFStatus:
                        text = prefixSOFStatus_;
                        break;

                    case IOSource.SMFStatus:
                        text = prefixSMFStatus_;
                        break;
                }

                // 空串返回只显示数字
                if (String.IsNullOrWhiteSpace(text))
                    return this.DisplayString;

                return String.Format("{0}_{1}", text, DisplayString);
            }
        }

        /// <summary>
        /// Goes through the AssignedCount setter so Available and its notification follow.
        /// </summary>
        public void IncreaseAssignedCount()
        {
            this.AssignedCount++;
        }

        /// <summary>
        /// At zero this throws through the setter's negative check.
        /// </summary>
        public void DecreaseAssignedCount()
        {
            this.AssignedCount--;
        }

        public override string ToString()
        {
            // Returns the same label as DisplayText, for controls that show items by ToString.
            return this.DisplayText;
        }

    }
}
