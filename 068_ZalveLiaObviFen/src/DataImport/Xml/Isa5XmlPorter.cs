/*
 * Wraps XML elements used to export and import project content: a configuration reference, a data
 * type definition and an array definition. Each class sits on an XElement supplied by XmlBase and
 * keeps its scalar values through ReadAttribute and WriteAttribute, passing the property itself as
 * an expression. Export methods copy from model objects into the XML, and Import methods copy back
 * into existing model objects. XDataType holds one child element, chosen by Export from the type's
 * StandardDataType and recognised on reading by its element name as XArray or XStruct. XConfigRef
 * can also serialize or deserialize a whole configuration under a folder named after it when
 * Recursive is set.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;

using ZalveLia.Acf;
using ZalveLia.Acf.Core;
using ZalveLia.Acf.Core.DistributedComponents;
using ZalveLia.ObviFen.DataImport.IXml;

namespace ZalveLia.ObviFen.DataImport.Xml
{
    #region XmlElements
    /// <summary>
    /// Reference to a configuration inside the XML, holding name and GUID, with the configuration's
    /// own content serialized separately when the options are recursive.
    /// </summary>
    public class XConfigRef
        : XmlBase, IXConfigRef
    {
        #region XMLBase Overrides
        public override String ElementName
        {
            get
            {
                return "Configuration";
            }
        }                
        #endregion

        #region Properties
        public String Name
        {
            get
            {
                return ReadAttribute<String>(() => this.Name);
            }
            set
            {
                WriteAttribute<String>(() => this.Name, value);
            }
        }
        public Guid ElementGuid
        {
            get
            {
                return ReadAttribute<Guid>(() => this.ElementGuid);
            }
            set
            {
                WriteAttribute<Guid>(() => this.ElementGuid, value);
            }
        }
        public Boolean IsExcluded
        {
            get
            {
                return ReadAttribute<Boolean>(() => this.IsExcluded);
            }
            set
            {
                WriteAttribute<Boolean>(() => this.IsExcluded, value);
            }
        }
        #endregion

        #region Functions
        /// <summary>
        /// Name and GUID are written whether or not Recursive is set, so a non-recursive export
        /// keeps only the reference.
        /// </summary>
        public void Export(ZalveLia.ObviFen.Control.Iec61131.Isa5Configuration config, ExportOptions options)
        {
            this.Name = config.Name;
            this.ElementGuid = config.ElementGuid;

            if (options.Recursive)
            {
                // The nested output path is the export folder plus the configuration name, e.g.
                // FileDirectory "out" and Name "Cfg1" give out/Cfg1 with the platform separator.
                String path = Path.Combine(options.FileDirectory, config.Name);
                // The new arguments reuse the inner options; the next step copies the root-element
                // restriction minus every configuration entry before Serialize writes the
                // configuration.
                AcfCorePortArguments arguments = new AcfCorePortArguments(path, options.InnerOptions);

                // Transfer restriction
                arguments.RootElements.AddRange(options.RootElements.Where(r => !(r is ZalveLia.ObviFen.Control.Iec61131.IIsa5Configuration)));
                
                config.Serialize(arguments);
            }
        }
        /// <summary>
        /// Reads the nested file only when Recursive is set, and builds the path from the Name
        /// stored in the XML, not from config.Name.
        /// </summary>
        public virtual void Import(ZalveLia.ObviFen.Control.Iec61131.Isa5Configuration config, ImportOptions options)
        {
            if (options.Recursive)
            {
                // E.g. FileDirectory "in", Name "Cfg1" and an extension ".x" give in/Cfg1/Cfg1.x:
                // a folder named after the configuration holding a file of the same name.
                String path = Path.Combine(Path.Combine(options.FileDirectory, this.Name), this.Name + config.FileDefaultExtension);
                AcfCorePortArguments arguments = new AcfCorePortArguments(path, options.InnerOptions);
                config.Deserialize(arguments);
            }
        }        
        #endregion
    }
    /// <summary>
    /// XML form of a named data type: name, comment and access attributes plus one child element
    /// holding the array or structure definition.
    /// </summary>
    public class XDataType
        : XmlBase
    {
        #region Data Members
        /// <summary>
        /// Cached wrapper for the single child element, filled lazily by the Data getter or
        /// directly by its setter.
        /// </summary>
        protected XmlBase _data;
        #endregion

        #region XmlBase Overrides
        public override String ElementName
        {
            get
            {
                return "DataType";
            }
        }
        #endregion

        #region Properties
        public String Name
        {
            get
            {
                return ReadAttribute<String>(() => this.Name);
            }
            set
            {
                WriteAttribute<String>(() => this.Name, value);
            }
        }
        public String Comment
        {
            get
            {
                return ReadAttribute<String>(() => this.Comment);
            }
            set
            {
                WriteAttribute<String>(() => this.Comment, value);
            }
        }
        public virtual Isa5Access Access    
        { 
            get
            {
                return ReadAttribute<Isa5Access>(() => this.Access, Isa5Access.UserDefined);
            }
            set
            {
                WriteAttribute<Isa5Access>(() => this.Access, value);
            }
        }
        public virtual XmlBase Data
        {
            get
            {
                if (this._data == null)
                {
                    XElement element = Element.Elements().FirstOrDefault();

                    if (element == null)
                    {
                        // With no child element this returns null without caching, so the next
                        // read inspects the element again.
                        return this._data;
                    }

                    // Element names are matched exactly; a child named anything other than Array
                    // or Struct also yields null and is rechecked on every read.
                    if (element.Name == "Array")
                    {
                        this._data = InitElement<XArray>(ref _data);
                    }
                    else if (element.Name == "Struct")
                    {
                        this._data = InitElement<XStruct>(ref _data);
                    }
                }

                return this._data;
            }
            set
            {
                // All child nodes are removed first so the element never holds an old definition
                // next to the new one; assigning null just empties it.
                this.Element.RemoveNodes();

                this._data = value;

                if (this._data != null)
                {
                    this.Element.Add(this._data.Element);
                }
            }
        }
        #endregion

        #region Functions
        public void Export(
            ZalveLia.ObviFen.Control.Isa5DefinitionType dataType,            
            ExportOptions options)
        {
            // Name
            this.Name = dataType.Name;
            
            // Comment
            this.Comment = dataType.Comment;

            // Access
            var row = dataType.GetRow();
            // A null access column exports as UserDefined; otherwise the stored integer is cast to
            // Isa5Access as it is.
            this.Access = row.IsRefTypeAccessNull() ? Isa5Access.UserDefined : (Isa5Access)row.RefTypeAccess;

            XmlBase xdata = null;

            // Only Structure becomes XStruct; every other standard type is exported as XArray.
            if (dataType.StandardDataType == ZalveLia.Acf.Control.AcfStandardDataType.Structure)
            {
                XStruct xstruct = new XStruct();
                xstruct.Export(dataType, options);

                xdata = xstruct;
            }
            else
            {
                XArray xarray = new XArray();
                xarray.Export(dataType, options);

                xdata = xarray;
            }

            // Data
            this.Data = xdata;
        }
        /// <summary>
        /// Copies comment, access and contents into an existing data type; the name is not touched
        /// here, since CreateDataType sets it.
        /// </summary>
        public void Import(
            ZalveLia.ObviFen.Control.Iec61131.Isa5Library library,
            ZalveLia.ObviFen.Control.Isa5DefinitionType dataType,
            ImportOptions options)
        {
            // Comment
            dataType.Comment = this.Comment;

            // Access
            var row = dataType.GetRow();
            // While the array or structure contents are imported the row's access reads
            // UserDefined; the value from the XML is written only after that step, at the end of
            // the method.
            row.RefTypeAccess = (int)Isa5Access.UserDefined;

            // If Data is neither an array nor a structure, only comment and access change.
            XArray xarray = this.Data as XArray;
            XStruct xstruct = this.Data as XStruct;

            // Import
            if (xarray != null)
            {
                xarray.Import(dataType, options);
            }
            else if (xstruct != null)
            {
                xstruct.Import(library, dataType, options);
            }

            // Restore access
            row.RefTypeAccess = (int)this.Access;
        }

        /// <summary>
        /// Creates an empty array or structure type in the library, named after the XML, and adds
        /// it to library.DataTypes; comment, access and contents are left to Import. Returns null
        /// when Data is neither kind.
        /// </summary>
        public ZalveLia.ObviFen.Control.Isa5DefinitionType CreateDataType(
            ZalveLia.ObviFen.Control.Iec61131.Isa5Library library,          
            ImportOptions options)
        {
            // Create data type
            ZalveLia.ObviFen.Control.Isa5DefinitionType result = null;

            XArray xarray = this.Data as XArray;
            XStruct xstruct = this.Data as XStruct;

            if (xarray != null)
            {
                result = (ZalveLia.ObviFen.Control.Isa5DefinitionType)library.CreateArrayType();
            }
            else if (xstruct != null)
            {
                result = (ZalveLia.ObviFen.Control.Isa5DefinitionType)library.CreateStructureType();
            }

            if (result != null)
            {
                result.Name = this.Name;
                library.DataTypes.Add(result);
            }
            else
            {
                // An unrecognised definition throws nothing; the failure is only reported through
                // options.Messages.
                options.Messages.Add(String.Format("DataType {0} not created", this.Name));
            }

            return result;
        }     
        #endregion
    }
    /// <summary>
    /// XML form of an array type: order, element type name and string size as attributes, and one
    /// child element per dimension.
    /// </summary>
    public class XArray
        :XmlBase
    {
        #region Constants
        public const String ARRAY = "Array";
        #endregion

        #region Data Members
        private XmlCollection<XDimension> _dimensions;
        #endregion

        #region XmlBase Overrides
        public override string ElementName
        {
            get { return ARRAY; }
        }
        #endregion

        #region Properties
        public Int32 StringSize 
        {
            get
            {
                return ReadAttribute<Int32>(() => this.StringSize);
            }
            set
            {
                WriteAttribute<Int32>(() => this.StringSize, value);
            }
        }
        public Int32 Order
        {
            get
            {
                return ReadAttribute<Int32>(() => this.Order);
            }
            set
            {
                WriteAttribute<Int32>(() => this.Order, value);
            }
        }        
        public String DataType 
        {
            get
            {
                return ReadAttribute<String>(() => this.DataType);
            }
            set
            {
                WriteAttribute<String>(() => this.DataType, value);
            }
        }
        #endregion

        #region XArray Members
        /// <summary>
        /// Created on first use and bound to this element, so added dimensions become its children;
        /// typed as IEnumerable, which is why Export casts back to XmlCollection to add.
        /// </summary>
        public virtual IEnumerable<XDimension> Dimensions 
        {
            get
            {
                _dimensions = _dimensions ?? new XmlCollection<XDimension>(this.Element);
                return _dimensions;
            }
        }                
        #endregion

        #region Functions
        public void Export(
            ZalveLia.ObviFen.Control.Isa5DefinitionType dataType,            
            ExportOptions options)
        {
            // Export type
            this.Order = dataType.Order;
            this.DataType = ((IAcfNamedPart)dataType.ElementDataType ).Name;

            // Dimensions
            if (dataType.ArrayDimensions != null)
            {
                foreach (ZalveLia.ObviFen.Control.Isa5ArrayDimensionProxy dimension in dataType.ArrayDimensions)
                {                
                    // Create dimension
                    XDimension xdimension = new XDimension();
                    xdimension.Export(dimension, options);

                    ((XmlCollection<XDimension>)this.Dimensions).Add(xdimension);
                }
            }            

            // String Size
            this.StringSize = dataType.StringSize;
        }

        public virtual void Import(
            ZalveLia.ObviFen.Control.Isa5DefinitionType dataType,            
            ImportOptions options)
        {
            // Type Import
            var dataTypes = (ZalveLia.Acf.Control.IAcfDataTypeCollectionProvider)((AcfServiceProviderElement)dataType).GetService(
                typeof(ZalveLia.Acf.Control.IAcfDataTypeCollectionProvider));

            dataType.Order = this.Order;
            // The element type is looked up by name in the collection taken from the model's
            // service provider; an unknown name sets ElementDataType to null.
            var etype = this.GetArrayType(dataTypes);
            dataType.ElementDataType = etype;
            dataType.StringSize = this.StringSize;

            // Dimensions
            {
                // Existing dimensions are cleared so the result matches the XML exactly, with
                // nothing left from before.
                dataType.ArrayDimensions.Clear();
                
                foreach (XDimension xdimension in this.Dimensions)
                {
                    // Each new dimension is added to the data type before XDimension.Import fills
                    // it, so it is already attached while its values are set.
                    ZalveLia.ObviFen.Control.Isa5ArrayDimensionProxy idimension = (ZalveLia.ObviFen.Control.Isa5ArrayDimensionProxy)dataType.CreateArrayDimension();

                    dataType.ArrayDimensions.Add(idimension);

                    xdimension.Import(idimension, options);
                }
            }
        }

        /// <summary>
        /// Returns the first type whose name matches ignoring case, e.g. a stored "dint" finds
        /// "DINT"; null when nothing matches.
        /// </summary>
        protected virtual ZalveLia.Acf.Control.IAcfDataType GetArrayType(ZalveLia.Acf.Control.IAcfDataTypeCollectionProvider library)
        {
            // Search data type
            return
                library.DataTypes.FirstOrDefault(d => String.Equals(d.Name, this.DataType, StringComparison.InvariantCultureIgnoreCase));
        }
        #endregion

    }

    #endregion
}
