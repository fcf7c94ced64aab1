using System;
using System.Collections.Generic;

using SELDALOR.MSP.ModuleProfileLoader.Base;

namespace SELDALOR.MSP.ModuleProfileLoader
{
    /// <summary>
    /// A class to include the module instance data fields 
    /// </summary>
    public class ModuleInstance
    {
        /// <summary>
        /// full constructor
        /// </summary>
        /// <param name="revision"></param>
        /// <param name="isDefRev"></param>
        /// <param name="supprtedSlots"></param>
        /// <param name="maxNumInSlots"></param>
        /// <param name="cipClass"></param>
        /// <param name="deviceImagePath"></param>
        /// <param name="iconImage"></param>
        /// <param name="targetFamilies"></param>
        /// <param name="targetExceptions"></param>
        /// <param name="uDFBLib"></param>
        /// <param name="helpTopic"></param>
        /// <param name="numOfUnusedInputs"></param>
        /// <param name="numOfUnusedOutputs"></param>
        /// <param name="numOfInputGrps"></param>
        /// <param name="numOfOutputGrps"></param>
        /// <param name="maxConfigDataLen"></param>
        /// <param name="channels"></param>
        /// <param name="defConfigData"></param>
        /// <param name="deviceImageName"></param>
        /// <param name="deviceIconName"></param>
        /// <param name="isConfigToolSupported"></param>
        /// <param name="configToolPath"></param>
        public ModuleInstance(UInt16 revision, bool isDefRev, UInt16 supprtedSlots,
            UInt16 maxNumInSlots, List<UInt16> cipClass, string deviceImagePath, string iconImage,
            List<string> targetFamilies, List<string> targetExceptions, string uDFBLib,
            string helpTopic, UInt16 numOfUnusedInputs, UInt16 numOfUnusedOutputs, UInt16 numOfInputGrps,
            UInt16 numOfOutputGrps, UInt16 maxConfigDataLen, List<IChannel> channels, List<Byte> defConfigData,
            string deviceImageName, string deviceIconName, bool isConfigToolSupported = false, string configToolPath = "")
        {
            //regular data
            Revision = revision;

            // Other code treats this instance as the default when a profile lists several
            // revisions.
            IsDefRev = isDefRev;
            // SupportAllSlot (0xFFFF) marks all slots. OriginalSupportAllSlot (0xFF) is still
            // accepted for adapter module profiles.
            SupportedSlots = supprtedSlots;
            MaxNumInSlots = maxNumInSlots;
            // The lists passed in are stored by reference and not copied.
            CipClass = cipClass;
            // DeviceImageName is taken from the deviceImagePath argument, not from
            // deviceImageName.
            DeviceImageName = deviceImagePath;
            DeviceIconName = deviceIconName;
            TargetFamilies = targetFamilies;
            TargetExceptions = targetExceptions;
            UDFBLibrary = uDFBLib;
            HelpTopic = helpTopic;
            NumOfUnusedInputs = numOfUnusedInputs;
            NumOfUnusedOutputs = numOfUnusedOutputs;
            NumOfInputGrps = numOfInputGrps;
            NumOfOutputGrps = numOfOutputGrps;
            MaxConfigDataLen = maxConfigDataLen;
            Channels = channels;
            DefConfigData = defConfigData;
            // When these optional arguments are left out, the defaults are false and an empty
            // path.
            IsConfigToolSupported = isConfigToolSupported;
            ConfigToolPath = configToolPath;
        }


        //Module Instance properties
        /// <summary>
        /// store the revision
        /// </summary>
        public UInt16 Revision
        {
            get;
            private set;
        }

        /// <summary>
        /// store weather this revision is the default one
        /// </summary>
         public bool IsDefRev
         {
             get;
             private set;
         }

        /// <summary>
        /// store the supported slots layout
        /// </summary>
        public UInt16 SupportedSlots
        {
            get;
            private set;
        }

        /// <summary>
        /// store the allowed maximum number of modules in slots
        /// </summary>
        public UInt16 MaxNumInSlots
        {
            get;
            private set;
        }

        /// <summary>
        /// strore the CIP Class
        /// </summary>
        public List<UInt16> CipClass
        {
            get;
            private set;
        }

        /// <summary>
        ///  TargetFamilies Id
        /// </summary>
        public List<string> TargetFamilies
        {
            get;
            private set;
        }

        /// <summary>
        /// TargetExceptions Id
        /// </summary>
        public List<string> TargetExceptions
        {
            get;
            private set;
        }

        /// <summary>
        /// store the number of Unused Input channel counts
        /// </summary>
        public UInt16 NumOfUnusedInputs
        {
            get;
            private set;
        }

        /// <summary>
        ///  store the number of Unused  Output channel counts
        /// </summary>
        public UInt16 NumOfUnusedOutputs
        {
            get;
            private set;
        }

        /// <summary>
        ///  store the number of Input Groups
        /// </summary>
        public UInt16 NumOfInputGrps
        {
            get;
            private set;
        }

        /// <summary>
        ///  store the number of Output Groups
        /// </summary>
        public UInt16 NumOfOutputGrps
        {
            get;
            private set;
        }

        /// <summary>
        /// store the maximum ConfigureData Length based on the current given reivision 
        /// </summary>
        public UInt16 MaxConfigDataLen
        {
            get;
            private set;
        }

        /// <summary>
        /// the User Defined Library Name
        /// </summary>
        public string UDFBLibrary
        {
            get;
            private set;
        }
        /// <summary>
        /// the help topic used for help definition (optional)
        /// </summary>
        public string HelpTopic
        {
            get;
            private set;
        }

        /// <summary>
        /// Channel list
        /// </summary>
        public List<IChannel> Channels
        {
            get;
            private set;
        }

        /// <summary>
        /// Default Configuration Data for the module
        /// </summary>
        public List<Byte> DefConfigData
        {
            get;
            private set;
        }

        /// <summary>
        /// Device Image file path
        /// </summary>
        public string DeviceImageName
        {
            get;
            private set;
        }

        /// <summary>
        /// Device Icon file path
        /// </summary>
        public string DeviceIconName
        {
            get;
            private set;
        }

        /// <summary>
        ///  Can Contain Config Tool in Feature Page, this is used to simulate IO properties for reducing Module Profile Loder
        ///  Plugin reliance
        /// </summary>
        public bool IsConfigToolSupported
        {
            get;
            private set;
        }


        /// <summary>
        ///  the Full Path for Config Tool
        /// </summary>
        public string ConfigToolPath
        {
            // This is the only public setter in this class. All other values are fixed when the
            // instance is created.
            get;
            set;
        }

    }
}
