/*
 * Pairs a PVcNodeHierarchy node type with a Visual Studio IVsHierarchy and an item id within it.
 * The constructor sets only the type, and the caller assigns Hierarchy and ItemId afterwards.
 */
using System;

using Microsoft.VisualStudio.Shell.Interop;
using JALROTIX.PVcPrjOrgPackage.Interfaces;

namespace JALROTIX.PVcPrjOrgPackage.Interfaces
{
    public class PVcNodeHierarchyInfo{

        private PVcNodeHierarchy _NodeType;

        private IVsHierarchy _Hierarchy;

        private UInt32 _ItemId;

        #region Properties

        public PVcNodeHierarchy NodeType{

                get { return _NodeType; }
                set { _NodeType = value; }
        }

        public IVsHierarchy Hierarchy{

                get { return _Hierarchy; }
                set { _Hierarchy = value; }
        }

        public uint ItemId{

                get { return _ItemId; }
                set { _ItemId = value; }

        }

        #endregion Properties

        public PVcNodeHierarchyInfo(PVcNodeHierarchy NodeType)
        {
            this._NodeType = NodeType;
            this._Hierarchy = null;
            // Until the caller assigns them, Hierarchy is null and ItemId is 0. Nothing ties the
            // two values together or checks them against each other.
            this._ItemId = 0;
        }
    }
}
