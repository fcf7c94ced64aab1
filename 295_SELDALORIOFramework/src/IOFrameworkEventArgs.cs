/*
 * Base event data for module events. The constructor copies the module's identity fields into
 * properties once, so later changes to the module do not show here, while Module still returns the
 * live object.
 */
using System;
using SELDALOR.DataAccessor;

namespace SELDALOR.IOFramework
{
    public class IOFrameworkEventArgs : EventArgs
    {
        /// <summary>
        /// Protected so subclasses can read the live module for values they compute on each access.
        /// </summary>
        protected IIOModule module_ = null;
        public ModuleType type;
        public IIOModule Module { get { return this.module_; } }

        public virtual Nullable<UInt16> UpModuleID { get; private set; }
        public virtual Boolean IsOptionalModule { get; private set; }
        public virtual UInt16 VendorID { get; private set; }
        public virtual UInt16 ProdType { get; private set; }
        public virtual UInt16 ProdCode { get; private set; }
        /// <summary>
        /// Virtual so a subclass can report another value; ModuleSelectedEventArgs overrides
        /// Revision this way.
        /// </summary>
        public virtual UInt16 Revision { get; private set; }
        public virtual String CatalogName { get; private set; }
        public virtual IConfigDataAccessor DataAccessor { get; private set; }
        public IOFrameworkEventArgs(IIOModule module)
        {
            this.module_ = module;
            // With a null module every property stays at its default: null, false or 0, and type
            // at its zero value.
            if (module != null)
            {
                this.type = (ModuleType)(module.ModuleType);
                this.UpModuleID = module.UpModuleID;
                this.IsOptionalModule = module.IsOptionalModule;
                this.VendorID = module.VendorID;
                this.ProdType = module.ProductType;
                this.ProdCode = module.ProductCode;
                this.Revision = module.ModuleRevision;
                this.CatalogName = module.CatalogName;
                this.DataAccessor = module.DataAccessor;
            }
        }
    }
}
