using ZalveLia.Acf;
using ZalveLia.Acf.Control;
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.ObviFen.Aam.Util;
using ZalveLia.ObviFen.Control;
using ZalveLia.ObviFen.Control.Iec61131;
using ZalveLia.ObviFen.Globalization;
using System;
using System.Collections.Generic;
using System.Linq;

namespace ZalveLia.ObviFen.DataImport.Xml
{
    /// <summary>
    /// Provides an XML representation for the 
    /// <see cref="Isa5VariableProxy" /> class.
    /// </summary>
    public class XVariable : XmlBase
    {
        #region Members ------------------------------------------------------------

        /// <summary>
        /// Zero-based dimension collection.
        /// </summary>
        private XmlCollection<XDimension> _dimension;

        #endregion

        public override string ElementName
        {
            get { return "Variable"; }
        }

        #region XmlBase Providers --------------------------------------------------

        /// <summary>
        /// Gets a collection that contains the 
        /// array dimension providers.
        /// </summary>
        public virtual IEnumerable<XDimension> Dimensions
        {
            get
            {
                // The collection is created lazily over the current Element, so it must not be
                // read before Element is set.
                if (_dimension == null)
                {
                    _dimension = new XmlCollection<XDimension>(Element);
                }

                return _dimension;
            }
        }

        #endregion

        #region XElement Providers -------------------------------------------------

        /// <summary>
        /// Gets or sets the name of the variable.
        /// </summary>
        public virtual string Name
        {
            get
            {
                return ReadAttribute(() => Name, string.Empty);
            }
            set
            {
                WriteAttribute(() => Name, value);
            }
        }

        /// <summary>
        /// Gets or sets the value of the variable.
        /// </summary>
        public string InitialValue
        {
            get
            {
                return ReadAttribute(() => InitialValue, string.Empty);
            }
            set
            {
                WriteAttribute(() => InitialValue, value);
            }
        }

        /// <summary>
        /// Gets or sets the comment of the variable.
        /// </summary>
        public string Comment
        {
            get
            {
                return ReadAttribute(() => Comment, string.Empty);
            }
            set
            {
                WriteAttribute(() => Comment, value);
            }
        }

        /// <summary>
        /// Gets or sets the I/O address of the 
        /// variable.
        /// </summary>
        public string Address
        {
            get
            {
                return ReadAttribute(() => Address, string.Empty);
            }
            set
            {
                WriteAttribute(() => Address, value);
            }
        }

        /// <summary>
        /// Gets or sets the data type of the variable.
        /// </summary>
        public virtual string DataType
        {
            get
            {
                return ReadAttribute(() => DataType, string.Empty);
            }
            set
            {
                WriteAttribute(() => DataType, value);
            }
        }

        /// <summary>
        /// Gets or sets the persistence modifier.
        /// </summary>
        public AcfVariableModifier Modifier
        {
            get
            {
                return ReadAttribute(() => Modifier);
            }
            set
            {
                WriteAttribute(() => Modifier, value);
            }
        }

        /// <summary>
        /// Gets or sets the symantic kind.
        /// </summary>
        public virtual AcfVariableKind Kind
        {
            get
            {
                return ReadAttribute(() => Kind, 
                    AcfVariableKind.Internal);
            }
            set
            {
                WriteAttribute(() => Kind, value);
            }
        }

        /// <summary>
        /// Gets or sets the parameter direction.
        /// </summary>
        public Isa5ParameterDirection Direction
        {
            get
            {
                return ReadAttribute(() => Direction, 
                    Isa5ParameterDirection.Input);
            }
            set
            {
                WriteAttribute(() => Direction, value);
            }
        }

        /// <summary>
        /// Gets or sets the alias for the variable.
        /// </summary>
        public string Alias
        {
            get
            {
                return ReadAttribute(() => Alias, string.Empty);
            }
            set
            {
                WriteAttribute(() => Alias, value);
            }
        }

        /// <summary>
        /// Gets or sets the variable owner access 
        /// rights.
        /// </summary>
        public virtual AcfReadWriteAccess AccessRights
        {
            get
            {
                return ReadAttribute(() => AccessRights);
            }
            set
            {
                WriteAttribute(() => AccessRights, value);
            }
        }

        /// <summary>
        /// Gets the user-defined application interface user.
        /// </summary>
        public int Hook
        {
            get
            {
                return ReadAttribute(() => Hook);
            }
            set
            {
                WriteAttribute(() => Hook, value);
            }
        }

        /// <summary>
        /// Gets anf sets the string variable size.
        /// </summary>
        public int StringSize
        {
            get
            {
                return ReadAttribute(() => StringSize);
            }
            set
            {
                WriteAttribute(() => StringSize, value);
            }
        }

        /// <summary>
        /// Gets or sets the retain flags.
        /// </summary>
        public string RetainFlags
        {
            get
            {
                return ReadAttribute(() => RetainFlags, string.Empty);
            }
            set
            {
                WriteAttribute(
                    () => RetainFlags, value);
            }
        }

        /// <summary>
        /// Gets or sets the variable attributes.
        /// </summary>
        public int Attributes
        {
            get
            {
                return ReadAttribute(() => Attributes, 0);
            }
            set
            {
                WriteAttribute(() => Attributes, value);
            }
        }

        #endregion

        #region Functions ----------------------------------------------------------

        /// <summary>
        /// Exports the content of the specified 
        /// <paramref name="proxy" />. 
        /// </summary>
        /// <param name="proxy">Variable proxy.</param>
        /// <param name="options">
        /// XML representation options.
        /// </param>
        public void Export(
            Isa5VariableProxy proxy, 
            ExportOptions options)
        {
            // local variable
            Name = proxy.Name;
            // For an array variable the exported type is the element type; bounds go out
            // separately as Dimension children.
            IAcfDataType type = proxy.DataType;

            var arrdata = proxy.DataType as Isa5AnonymousArrayType;
            // A null or empty dimension list is treated as a plain type, so the proxy type itself
            // is written.
            if (arrdata != null && arrdata.ArrayDimensions != null 
                && arrdata.ArrayDimensions.Any())
            {
                type = arrdata.ElementDataType;
            }

            DataType = type.Name;
            // An undefined type has no usable name here, so the name is taken from the referenced
            // library instead.
            if (type is Isa5UndefinedDataType)
            {
                DataType = LegacyLibraryUtils
                    .GetVariableDataTypeFromReferencedLibrary(proxy);
            }

            // The initial value is dropped for an undefined type, since it cannot be parsed
            // against an unknown type on import.
            if (proxy.InitialValue != null && !(type is Isa5UndefinedDataType))
            {
                InitialValue = proxy.InitialValue.ToString();
            }
            else
            {
                InitialValue = string.Empty;
            }

            Comment = proxy.Comment;
            Address = proxy.UserAddress;
            Modifier = proxy.Modifier;
            Kind = proxy.Kind;
            Alias = proxy.Alias;
            AccessRights = proxy.AccessRights;
            // Dimensions are written even when the list is empty; that case adds nothing and keeps
            // the element free of Dimension children.
            if (arrdata != null && arrdata.ArrayDimensions != null)
            {
                foreach (Isa5ArrayDimensionProxy row in arrdata.ArrayDimensions)
                {
                    var xrow = new XDimension();
                    xrow.Export(row, options);
                    ((XmlCollection<XDimension>)Dimensions).Add(xrow);
                }
            }

            // A variable may be a symbol, a parameter or neither; each branch exports only the
            // fields that kind carries.
            var variable = proxy.GetVariable() as Isa5Symbol;
            if ((variable) != null)
            {
                StringSize = variable.StringSize;
                RetainFlags = variable.RetainFlags != null 
                    ? variable.RetainFlags.ToString() 
                    : string.Empty;
            }

            // When the variable is a parameter, its string size is written here and replaces any
            // value set in the symbol branch.
            var param = proxy.GetVariable() as Isa5Parameter;
            if (param != null)
            {
                StringSize = param.StringSize;
                Direction = (Isa5ParameterDirection)
                    param.GetRow().RefParDirection;
            }

            // Attributes are exported for every variable, whatever its kind.
            Attributes = proxy.Attributes;
        }

        #endregion

        #region Functions ----------------------------------------------------------

        /// <summary>
        /// Imports the content to the specified
        /// <paramref name="proxy" />.
        /// </summary>
        /// <param name="symbols">
        /// The symbol collection associated with the owner scope. If data type 
        /// need to be imported may updates the symbol collection with newly 
        /// imported symbols. The result collection symbol can be associated to 
        /// another scope.
        /// </param>
        /// <param name="createTable">
        /// Invoked when the symbol table need to be updated in the case of 
        /// import symbols, to re-lookup newly imported symbols from source.
        /// </param>
        /// <param name="library"> 
        /// The import target library. Data type must be imported in this.
        /// </param>
        /// <param name="resource">
        /// Used to get the associated scope type.
        /// </param>
        /// <param name="proxy">
        /// Variable proxy.
        /// </param>
        /// <param name="options">
        /// XML representation options.
        /// </param>
        public virtual void Import(
            ref IAcfSymbolicElementTable symbols,
            Func<IAcfSymbolicElementTable> createTable,
            Isa5Library library,
            Isa5Resource resource, 
            Isa5VariableProxy proxy, 
            ImportOptions options)
        {
            // These plain settings are applied first, before the type changes, because none of
            // them depend on the type.
            proxy.Comment = Comment;
            proxy.Alias = Alias;
            proxy.AccessRights = AccessRights;

            // may update proxy.DataType
            var symbol = proxy.GetVariable() as Isa5Variable;
            // The symbol table may be rebuilt during the lookup, so the caller's reference can
            // change here.
            var type = FindDataType(ref symbols, createTable, library, options);
            // The type is replaced only when the name differs, which keeps an unchanged type and
            // its existing dimensions.
            if (proxy.DataType.Name != type.Name)
            {
                try
                {
                    if (symbol != null)
                    {
                        // The importing flag is raised around the type assignment and cleared in
                        // the finally block, even if the assignment throws.
                        symbol.IsImporting = true;
                    }

                    proxy.DataType = type;

                    // force array dimension provider retrived
                    var nothing = proxy.DataType;
                    // An unresolved type is still assigned, and a message records the variable,
                    // the requested name and the fallback name.
                    if (type is Isa5UndefinedDataType)
                    {
                        var message = string.Format(
                            ImportExport.ImportedDataTypeUndefined,
                            proxy.FullName, DataType, type.Name);
                        options.Messages.Add(message);
                    }
                }
                finally
                {
                    if (symbol != null)
                    {
                        symbol.IsImporting = false;
                    }
                }
            }

            var csymbol = proxy.GetVariable() as Isa5Symbol;
            if (csymbol != null)
            {
                csymbol.GetRow().UserAddress = Address;
                csymbol.StringSize = StringSize;
                // Dimension and kind are set after the type so that ResetKind sees the new
                // dimension state.
                csymbol.HasDimension = Dimensions.Any();
                csymbol.ResetKind();
            }

            var param = proxy.GetVariable() as Isa5Parameter;
            if (param != null)
            {
                // The status is saved so that the temporary DataChanged flag can be restored once
                // the parameter is updated.
                var status = param.Status;

                param.SetStatus(status | AcfElementStatus.Modified);
                // The parameter string size is capped at 252; for example, 300 becomes 252 and 80
                // stays 80.
                param.StringSize = Math.Min(252, StringSize);
                param.HasDimension = Dimensions.Any();
                param.GetRow().RefParDirection = (int)Direction;
                param.ResetKind();
                param.SetStatus(status);
            }

            // Dimensions are only rebuilt when the XML has them, and this casts the proxy type to
            // an array type, which fails for any other type.
            if (Dimensions.Any())
            {
                var complexType = (IAcfArrayType)proxy.DataType;
                // Existing bounds are cleared so that the XML list replaces them rather than being
                // appended to them.
                complexType.ArrayDimensions.Clear();
                foreach (var item in Dimensions)
                {
                    var dimension = complexType.CreateArrayDimension();
                    // Each dimension is added before it is filled, so it already belongs to the
                    // type when it is imported.
                    complexType.ArrayDimensions.Add(dimension);
                    item.Import(dimension, options);
                }
            }

            proxy.Modifier = Modifier;
            // finish import, error - dimension or error of import library
            if (type is Isa5UndefinedDataType)
            {
                // With an undefined type, retain flags and the initial value are skipped because
                // they cannot be interpreted.
                return;
            }

            // attributes
            var attributes = proxy.RetainFlags as IAcfElementaryValue;

            // Blank retain flags in the XML leave the existing flags untouched.
            if (attributes != null && !string.IsNullOrWhiteSpace(RetainFlags))
            {
                attributes.StringValue = RetainFlags;
            }

            // initialize values
            var changed = false;
            // A missing initial value counts as empty, so an empty XML value changes nothing.
            if (proxy.InitialValue != null)
            {
                changed = InitialValue != proxy.InitialValue.ToString();
            }
            else
            {
                changed = InitialValue != string.Empty;
            }

            if (changed)
            {
                // Composite types are parsed as field bodies, elementary types as simple values,
                // and anything else falls back to an empty value.
                if (proxy.DataType is IAcfFieldCollectionProvider
                    && proxy.DataType.IsComplexType)
                {
                    // complex
                    var provider = proxy.DataType as IAcfFieldCollectionProvider;
                    proxy.InitialValue = new Isa5ComplexBodyValue(InitialValue,
                        provider.Fields, false, null, Isa5Language.IL);
                }
                else if (proxy.DataType is IIsa5DataType)
                {
                    // simple
                    proxy.InitialValue = new Isa5SimpleBodyValue(
                        InitialValue, proxy.DataType);
                }
                else
                {
                    // have to use default value
                    proxy.InitialValue = new AcfValue(string.Empty);
                }
            }
        }

        #endregion

        #region Helpers ------------------------------------------------------------

        /// <summary>
        /// Finds a <see cref="IAcfDataType" /> representation for the
        /// <see cref="XVariable.DataType" /> property.
        /// </summary>
        /// <param name="symbols">
        /// The symbol collection associated with the owner scope. If data type 
        /// need to be imported may updates the symbol collection with newly 
        /// imported symbols. The result collection symbol can be associated to 
        /// another scope.
        /// </param>
        /// <param name="createTable">
        /// Invoked when the symbol table need to be updated in the case of 
        /// import symbols, to re-lookup newly imported symbols from source.
        /// </param>
        /// <param name="options">
        /// Indicates the options to import.
        /// </param>
        /// <param name="library"> 
        /// The import target library. 
        /// </param>
        /// <returns>
        /// The <see cref="IAcfDataType" /> if exist, in other 
        /// cases - <see cref="Isa5UndefinedDataType" />.
        /// </returns>
        protected virtual IAcfDataType FindDataType(
            ref IAcfSymbolicElementTable symbols,
            Func<IAcfSymbolicElementTable> createTable,
            Isa5Library library,
            ImportOptions options)
        {
            var type = symbols.Find<IAcfDataType>(DataType);
            if (type == null && options.TryImportDataType(library))
            {
                symbols = createTable();
                type = symbols.Find<IAcfDataType>(DataType);
            }

            if (type == null)
            {
                // undefined data type
                type = new Isa5UndefinedDataType();
            }

            return type;
        }

        #endregion
    }
}
