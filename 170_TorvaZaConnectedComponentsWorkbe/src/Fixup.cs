/*
 * Records where sub-elements land in an output packet so their addresses can be patched in after
 * writing. A caller drops a breadcrumb with a writer index for a sub-element kind, and an
 * element's ToPacket picks it up with its start address. Fixup then hands every recorded index and
 * address pair to the writer.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TorvaZa.ConnectedComponentsWorkbench.Utilities;

namespace TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsDataModel
{
    [Serializable]
    public class Fixup
    {
        public Fixup()
        {
            Index = 0;
            Address = 0;
        }

        public Fixup(int index, UInt16 addr)
        {
            Index = index;
            Address = addr;
        }

        public int Index
        {
            get;
            set;
        }
        public UInt16 Address
        {
            get;
            set;
        }
    }

    [Serializable]
    public class FixupTable
    {
        public enum eSubElement      
        {
            StructureObj = 0,
            ConfigObj = 1,
            DataObj = 2
        };

        // add
        public void DropBreadcrumb(eSubElement el, int index)
        {
            // A second drop for the same kind replaces the first and resets its address to 0.
            fixupDict_[el] = new Fixup(index, 0);
        }

        public void PickupBreadcrumb(eSubElement el, UInt16 addr)
        {
            Fixup breadcrumb = null;
            if( fixupDict_.ContainsKey( el ) )
                breadcrumb = fixupDict_[el];

            // A pickup for a kind with no breadcrumb is ignored.
            if (breadcrumb != null)
                breadcrumb.Address = addr;
        }

        public void Fixup(OptimusWriter writer)
        {
            // Breadcrumbs that were never picked up are still passed on, with address 0.
            foreach (Fixup breadcrumb in fixupDict_.Values)
            {
                writer.Fixup(breadcrumb.Index, breadcrumb.Address);
            }
        }

        public void Clear()
        {
            fixupDict_.Clear();
        }


        private Dictionary<eSubElement, Fixup> fixupDict_ = new Dictionary<eSubElement, Fixup>();
    }
}
