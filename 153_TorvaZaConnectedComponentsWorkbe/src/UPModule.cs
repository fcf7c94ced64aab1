/*
 * Plain data classes for modules: UPModule holds the shared identity and revision values,
 * UPIOModule adds channel counts and default configuration bytes, and UPTrimPot adds only an input
 * channel count. All members are auto-properties with no checks; InitDefConfData is the only
 * logic.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using TorvaZa.ConnectedComponentsWorkbench.Utilities;
using TorvaZa.ConnectedComponentsWorkbench.InfoModelBase;

namespace TorvaZa.ConnectedComponentsWorkbench.InfoModelBase
{
    public class UPModule : IUPModule
    {
        #region IUPModule Members

        public string Name
        {
            get;
            set;
        }

        public int VendorID
        {
            get;
            set;
        }
        public int ProductType
        {
            get;
            set;
        }
        public int ProductCode
        {
            get;
            set;
        }
        public int ModuleRev
        {
            get;
            set;
        }
        public int PhysicalID
        {
            get;
            set;
        }
        public bool IsOptionalModule
        {
            get;
            set;
        }

        public MajorMinorRevision FWOSRevision
        {
            get;
            set;
        }

        public string Description
        {
            get;
            set;
        }

        public UPModule()
        {
        }
        #endregion
    }
    public class UPIOModule: UPModule, IUPIOModule
    {
        #region IUPIOModule Members

        public int NumInputChan
        {
            get;
            set;
        }

        public int NumOutputChan
        {
            get;
            set;
        }

        public int NumInputConfigChan
        {
            get;
            set;
        }

        public int NumOutputConfigChan
        {
            get;
            set;
        }

        public int NumOfConfigByte
        {
            get;
            set;
        }

        public int UISupport
        {
            get;
            set;
        }

        /// <summary>
        /// Null until InitDefConfData or a setter assigns it.
        /// </summary>
        public List<byte> DefConfData
        {
            get;
            set;
        }

        public UPModuleProductType Type
        {
            get;
            set;
        }

        /// <summary>
        /// NumOfConfigByte must be set first, since it fixes how many items are parsed and the list
        /// length. Extra items are ignored, too few throw IndexOutOfRangeException, and a negative
        /// count throws OverflowException. E.g. NumOfConfigByte 3 with a string giving four items
        /// keeps the first three parsed bytes.
        /// </summary>
        public void InitDefConfData(string strNum)
        {
            string[] defCfgByteString = Utility.CSVArray(strNum);
            byte[] defConfgData = new byte[NumOfConfigByte];
            for (int i = 0; i < NumOfConfigByte; i++)
            {
                Utility.StringToNumber(defCfgByteString[i], out defConfgData[i]);
            }
            DefConfData = new List<byte>(defConfgData);
        }
        #endregion

    }


    /// <summary>
    /// Declares its own NumInputChan; it does not derive from UPIOModule.
    /// </summary>
    public class UPTrimPot: UPModule, IUPTrimPot
    {
        #region IUPTrimPot Members

        public int NumInputChan
        {
            get;
            set;
        }

        #endregion
    }
}
