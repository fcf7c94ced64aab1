/*
 * Wraps an exported binding group for a property grid, letting the user edit its comment, group id
 * and the network it is published on. Init stores the group and builds a BindingNetworkName from
 * its network instance name. The NetworkInfo property returns that same object, and its setter
 * renames it in place and then rebinds the group through FindNetworkInfo or FindNetwork. Edits to
 * Comment and NetworkInfo only take effect while the debugger listener reports DebugMode 0.
 */
namespace ZalveLia.ObviFen.Viewpoints.Properties
{
    using ZalveLia.Acf;
    using ZalveLia.Acf.Aam.Util;
    using ZalveLia.Acf.Control.Network;
    using ZalveLia.Acf.Core.Authoring;
    using ZalveLia.Acf.VsxBase.Utility;
    using ZalveLia.ObviFen.ComponentModel;
    using ZalveLia.ObviFen.Control;
    using ZalveLia.ObviFen.Control.Iec61131;
    using ZalveLia.ObviFen.DeviceManagement;
    using ZalveLia.ObviFen.Globalization;
    using System;
    using System.ComponentModel;
    using System.Linq;
    using CategoryAttribute = ZalveLia.ObviFen.Globalization.SRIsa5.CategoryAttribute;
    using DescriptionAttribute = ZalveLia.ObviFen.Globalization.SRIsa5.DescriptionAttribute;
    using DisplayNameAttribute = ZalveLia.ObviFen.Globalization.SRIsa5.DisplayNameAttribute;

    public class ExportedBindingGroup : ITypeProxy
    {
        protected Isa5ExportedBindingGroup _group;
        /// <summary>
        /// A snapshot of the group's network instance name taken in Init; only the NetworkInfo
        /// setter updates it, and changes made to the group elsewhere do not reach it.
        /// </summary>
        private BindingNetworkName _network;

        public virtual void Init(object component)
        {
            this._group = component as Isa5ExportedBindingGroup;
            this._network = new BindingNetworkName(this._group.NetworkInstanceName);
        }

        public virtual string GetClassName()
        {
            return string.Format(Viewpoints.ClassNameExportedBinding, this._group.Name);
        }

        [Description("CommentElement"), DisplayName("Comment"), Category("CategoryProducingGroup")]
        public virtual string Comment
        {
            get
            {
                return this._group.Comment;
            }
            set
            {
                // Outside DebugMode 0 the new value is dropped silently rather than rejected.
                if (DebuggerListener.Instance.DebugMode == 0)
                {
                    if (this._group.IsFor61499)
                    {
                        throw new InvalidOperationException("It is not possible to change this property when the binding groups is auto generated ");
                    }
                    this._group.Comment = value;
                }
            }
        }

        [Category("CategoryProducingGroup"), Description("GroupIDDescription"), DisplayName("GroupID")]
        public virtual long ID
        {
            get
            {
                return this._group.GroupId;
            }
            set
            {
                this._group.GroupId = value;
            }
        }

        [Category("CategoryProducingGroup"), Description("NetworkDescription"), DisplayName("NetworkInstanceName")]
        public virtual BindingNetworkName NetworkInfo
        {
            get
            {
                return this._network;
            }
            set
            {
                // Picking the name already shown does nothing, so reselecting the same entry does
                // not mark the group modified.
                if (value.Name != this._network.Name)
                {
                    if (DebuggerListener.Instance.DebugMode == 0)
                    {
                        // If the group cannot be made modifiable, the edit is abandoned before the
                        // cached name is touched, which keeps the displayed name and the group in
                        // step.
                        if (!EditUtils.MakeModifiable(this._group, true))
                        {
                            return;
                        }
                        this._network.SetName(value);
                        // HSD is not looked up as a network instance: the group is bound to the
                        // matching network info, while any other name is resolved to a network
                        // instance.
                        if (this._network.Name == "HSD")
                        {
                            this._group.SetHSDNetwork(this.FindNetworkInfo(this._network.Name));
                        }
                        else
                        {
                            this._group.SetNetworkInstance(this.FindNetwork(this._network.Name));
                        }
                    }
                }
            }
        }

        [Category("CategoryProducingGroup"), Description("NetworkDescription"), DisplayName("Network")]
        public string Network
        {
            get
            {
                // Reads the group's current network info, unlike NetworkInfo, which shows the
                // cached name.
                return this._group.NetworkInfo.Name;
            }
        }

        private IAcfNetworkInfo FindNetworkInfo(string name)
        {
            IAcfNetworkInfoCollectionProvider provider = this._group.GetThreadElements<IAcfNetworkInfoCollectionProvider>().FirstOrDefault<IAcfNetworkInfoCollectionProvider>();
            if (provider == null)
            {
                return null;
            }
            // Names match case-insensitively; First throws InvalidOperationException if the
            // provider has no entry with that name.
            return provider.NetworksInfos.First<IAcfNetworkInfo>(info => info.Name.Equals(name, StringComparison.OrdinalIgnoreCase));
        }

        private IAcfNetwork FindNetwork(string name)
        {
            // A null name, or a group with no network collection provider among its thread
            // elements, yields null.
            if (name == null)
            {
                return null;
            }
            IAcfNetworkCollectionProvider provider = this._group.GetThreadElements<IAcfNetworkCollectionProvider>().FirstOrDefault<IAcfNetworkCollectionProvider>();
            if (provider == null)
            {
                return null;
            }
            return provider.Networks.First<IAcfNetwork>(info => info.Name.Equals(name, StringComparison.OrdinalIgnoreCase));
        }
    }
}
