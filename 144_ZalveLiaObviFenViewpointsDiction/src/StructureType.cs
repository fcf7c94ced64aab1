/*
 * Data type element of the dictionary view for a structure type, wrapping an IIsa5StructureType.
 * Its element type is the structure itself and its fields are the structure's fields, and neither
 * its element type nor its dimension can be changed through it. When its parent and the structure
 * sit under different Aam roots, it reports status Informed and read-only access.
 */
using System.Linq;
using ZalveLia.Acf;
using ZalveLia.Acf.Control;
using ZalveLia.Acf.Core.Authoring;

namespace ZalveLia.ObviFen.Viewpoints.Dictionary
{
    public class StructureType : DataType
    {
        /// <summary>
        /// The wrapped structure, set by both Init paths and read by the overrides below.
        /// </summary>
        private IAcfStructureType _struct;

        /// <summary>
        /// A component that is null or not an IIsa5StructureType is rejected with
        /// ArgumentNullException. base.Init runs before the structure is stored.
        /// </summary>
        public override void Init(object component)
        {
            var structureType = component as ZalveLia.ObviFen.Control.IIsa5StructureType;
            if (structureType == null)
            {
                throw new System.ArgumentNullException("component");
            }

            base.Init(component);
            Init(structureType);
        }

        public StructureType(ZalveLia.ObviFen.Control.IIsa5StructureType structureType)
            : base(structureType)
        {
            Init(structureType);
        }

        private void Init(ZalveLia.ObviFen.Control.IIsa5StructureType structureType)
        {
            _struct = structureType;
        }

         public override string TextElementType
        {
            get
            {
                return _struct.Name;
            }
            set
            {
                // A changed name is looked up by name among the data types of the structure's
                // parent. The match, or null when no name matches, is passed to the ElementType
                // setter.
                if (_struct.Name != value)
                {
                    IAcfDataType ElementTypeAcf = null;
                    var DataTypesList = (_struct.Parent as IAcfDataTypeCollectionProvider);
                    var dataTypesListName = DataTypesList.DataTypes.Select(datatypes => datatypes.Name);
                    if (dataTypesListName.Contains(value))
                    {
                        var dtList = dataTypesListName.ToList();
                        // Example: for the names BOOL, Point, Point, the value "Point" resolves to
                        // index 1, the first match.
                        var index = dtList.IndexOf(value);
                        ElementTypeAcf = DataTypesList.DataTypes[index];
                    }
                    ElementType = ElementTypeAcf;
                }
            }
        }

        /// <summary>
        /// The element type is the wrapped structure itself, and assigning one throws
        /// NotSupportedException.
        /// </summary>
        [System.ComponentModel.ReadOnly(true)]
        public override IAcfDataType ElementType
        {
            get
            {
                return this._struct;
            }
            set
            {
                throw new System.NotSupportedException();
            }
        }

        [System.ComponentModel.ReadOnly(true)]
        public override string Dimension
        {
            get
            {
                return base.Dimension;
            }
            set
            {
                // Assigning the current dimension again is a no-op; any other value throws.
                if (this.Dimension != value)
                {
                    throw new System.NotSupportedException();
                }
            }
        }

        protected override ZalveLia.Acf.IAcfCollection<IAcfField> GetHomologousFieldCollection()
        {
            return this._struct.Fields;
        }

        /// <summary>
        /// Compares the root of the parent's Aam element with the root of this element's Aam
        /// element. Different roots give Informed; otherwise, or when either element is missing,
        /// the base status applies.
        /// </summary>
        protected override AcfElementStatus GetStatusCore() 
        {
            var tp = this.Parent != null ? ((IAcfViewpointProvider)this.Parent).GetViewpoint(AcfViewpoint.Aam) as IAcfElement : null;
            var owner = this.GetViewpoint(AcfViewpoint.Aam) as IAcfElement; 

            if (tp != null && owner != null && tp.Root != owner.Root)
            {
                return AcfElementStatus.Informed;
            }
            else
            {
                return base.GetStatusCore();
            }
        }

        public override AcfReadWriteAccess AccessRights
        {
            get
            {
                // Uses the same root test as GetStatusCore: under different roots the type is
                // read-only, otherwise the base rights apply.
                var tp = this.Parent != null ? ((IAcfViewpointProvider)this.Parent).GetViewpoint(AcfViewpoint.Aam) as IAcfElement : null;
                var owner = this.GetViewpoint(AcfViewpoint.Aam) as IAcfElement;

                if (tp != null && owner != null && tp.Root != owner.Root)
                {
                    return AcfReadWriteAccess.Read;
                }
                else
                {
                    return base.AccessRights;
                }
            }
        }
    }
}
