/*
 * Holds a catalog entry's display data for a host application: a name, an optional icon and a
 * multi-drive flag. Every setter goes through FailIfImmutable, so an instance can only be changed
 * until it is frozen. CloneUnfrozen gives a changeable copy.
 */
using System;
using System.Drawing;

using LORLEVEX.Model.Core;
using LORLEVEX.Utilities;

namespace LORLEVEX.Model.DSI.HostInfo {
    public class AppCatalogData : FreezableBase 
    {
        private String m_name = string.Empty;
        private Image m_icon = null;
        private bool m_isMultidrive = false;

        public AppCatalogData()
        {
            // Setting through the properties keeps Name non-null from the start.
            this.Name = string.Empty;
            this.IsMultidrive = false;
            this.Icon = null;
        }

        public String Name 
        {
            get { return m_name; }
            // Null names are rejected, so Name is never null. An empty string is allowed.
            set { Guard.ArgumentNotNull(value, "value"); 
                    FailIfImmutable(); m_name = value;
            }
        }

        public Image Icon
        {
            get { return m_icon; }
            set { FailIfImmutable(); m_icon = value; }
        }
        
        public bool IsMultidrive
        {
            get { return m_isMultidrive; }
            set { FailIfImmutable(); m_isMultidrive = value; }
        }

        /// <summary>
        /// Creates a new instance with the same values that is mutable.
        /// </summary>
        public override IFreezable CloneUnfrozen()
        {
            AppCatalogData catalog = new AppCatalogData();
            catalog.IsMultidrive = this.IsMultidrive;
            catalog.Name = this.Name;
            if (this.Icon.IsNotNull())
            {
                // The icon is cloned, so the copy and the original never share one Image object.
                catalog.Icon = (Image)this.Icon.Clone();
            }
            return catalog;
        }


    }
}
