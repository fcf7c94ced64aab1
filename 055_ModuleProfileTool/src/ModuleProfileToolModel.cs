/*
 * Plain settable implementations of the ModuleProfileToolBase channel, configuration and image
 * interfaces. ModuleProfileDataModel.DeepCopy creates them to hold copied values. The default
 * configuration is kept as a byte list, which ViewDialogViewModel reads in pairs as words.
 */
using System.Collections.Generic;

namespace ModuleProfileTool
{
    public class ModuleChannel : ModuleProfileToolBase.IModuleChannel
    {
        public ushort NumOfInputs
        {
            get;
            set;
        }
        public ushort NumOfOutputs
        {
            get;
            set;
        }
    }

    public class ModuleConfigData : ModuleProfileToolBase.IModuleConfigData
    {
        public ushort MaxNumOfConfigData
        {
            get;
            set;
        }
        public List<byte> DefConfigData
        {
            get;
            set;
        }
        public bool IsConfigToolSupported
        {
            get;
            set;
        }
    }

    public class ModuleImageResources : ModuleProfileToolBase.IModuleImageResource
    {
        public string ModuleImageName
        {
            get;
            set;
        }

        public string ModuleIconName
        {
            get;
            set;
        }
    }
}//end of namespace
