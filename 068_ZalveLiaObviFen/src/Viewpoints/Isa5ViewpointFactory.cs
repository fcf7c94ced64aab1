/*
 * Maps a viewpoint Guid and a model element to the object an editor displays: a dictionary row
 * wrapper, a property-grid proxy, or a filtered list of POUs for the block selector.
 * CreateViewpoint is the entry point and dispatches to the three protected virtual builders, which
 * subclasses can override per viewpoint. Each builder tests the element's type in a fixed order
 * and returns on the first match, so the order of the checks decides which wrapper is produced.
 */
using System;
using System.Linq;
using ZalveLia.Acf;
using ZalveLia.Acf.Control;
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.Acf.DeviceManagement;
using ZalveLia.ObviFen.Control;
using ZalveLia.ObviFen.Control.Iec61131;
using ZalveLia.ObviFen.DeviceManagement;
using ZalveLia.ObviFen.Globalization;
using ZalveLia.ObviFen.Viewpoints.Dictionary;
using ZalveLia.ObviFen.Viewpoints.Dictionary.Customization.Variables;
using ZalveLia.ObviFen.Viewpoints.Properties.Converters;
using ZalveLia.ObviFen.Core.Authoring;
using ZalveLia.ObviFen.ComponentModel;

namespace ZalveLia.ObviFen.Viewpoints
{
	/// <summary>
	/// Creates viewpoints to be added to <see cref="ZalveLia.ObviFen.Control.Isa5Element" />
	/// </summary>
	public class Isa5ViewpointFactory : IIsa5ViewpointFactory
	{
		#region IAcfViewpointFactory Members

		/// <summary>
		/// Creates a new viewpoint for the given element
		/// </summary>
		public virtual object CreateViewpoint(Guid viewpoint, IAcfElement element)
		{
			// Viewpoints are compared by Guid equality. Any Guid other than these three falls
			// through to the end of the method.
			if (viewpoint == AcfViewpoint.DictionaryEditor)
			{
				return CreateDictionaryViewpoint(element);
			}
			else if (viewpoint == AcfViewpoint.PropertyEditor)
			{
				return CreatePropertyGridViewpoint(element);
			}
            else if (viewpoint == AcfViewpoint.BlockSelector)
            {
                return CreateBlockSelectorViewPoint(element);
            }

		    // For an unrecognised viewpoint, the element itself is handed back unchanged rather
		    // than null.
		    return element;
		}

		/// <summary>
		/// Creates a new viewpoint collection for the given type
		/// </summary>
        public virtual IAcfCollection CreateViewpointCollection<T>(Guid viewpoint)
            where T : IAcfCollection, new()
		{
		    // The viewpoint Guid is not consulted, so every viewpoint gets the same empty
		    // collection of type T.
		    var collection = new T();

            return collection;
		}

		#endregion

        /// <summary>
        /// Create a viewpoint for the block selector
        /// </summary>
        /// <param name="element">The element</param>
        /// <returns>The block selector viewpoint (element excluding <see cref="IAcfCorner"/>)</returns>
        protected virtual object CreateBlockSelectorViewPoint(IAcfElement element)
        {
            // The Where is deferred, so the POUs are read and filtered each time the caller
            // enumerates the result, not when this method returns.
            var items = element.GetCollectionsItems<IAcfPou>().Where(item => !(item is IAcfCorner));
            return items;
        }

		/// <summary>
		/// Creates a new viewpoint for the dictionary for the given element
		/// </summary>
		protected virtual object CreateDictionaryViewpoint(IAcfElement element)
		{
			// The checks run top to bottom and the first true one wins. Isa5ArrayField, for
			// example, is tested before Isa5DataType, so it gets DataTypeArrayField even if it
			// would also match the later test.
			if (element is Isa5Variable)
			{
                // Variables are wrapped through their proxy from GetProxy, not the raw element,
                // and the proxy is cast to IIsa5Variable for VariableField.
                return new VariableField((IIsa5Variable)((Isa5Variable)element).GetProxy());
			}
			else if (element is Isa5Library)
			{
				return new Library((IIsa5Library)element);
			}
            else if (element is Isa5Resource)
            {
                return new Resource((IIsa5Resource)element);
            }
            else if (element is Isa5ArrayField)
            {
                return new DataTypeArrayField((IIsa5ArrayField)element);
            }
            else if (element is Isa5DataType)
			{
				Isa5DataType dataType = (Isa5DataType)element;
				// A data type is split further by its standard kind: Array gives ArrayType,
				// Structure gives StructureType, and any other value gives the plain DataType
				// wrapper.
				switch (dataType.StandardDataType)
				{
				case (AcfStandardDataType.Array):
					return new ArrayType((IIsa5ArrayType)element);
				case (AcfStandardDataType.Structure):
					return new StructureType((IIsa5StructureType)element);
				default:
					return new DataType(dataType);
				}
			}
			else if (element is Isa5DefinedWord)
			{
				return new DefinedWord((IIsa5DefinedWord)element);
			}
            else if (element is Isa5FunctionBlock)
			{
				return new FunctionBlockType((IIsa5FunctionBlock)element);
			}
            else if (element is Isa5Operator)
			{
				return new Pou((IIsa5Pou)element);
			}
			else if (element is Isa5Pou)
			{
				return new Pou((IIsa5Pou)element);
			}
			else if (element is Isa5StructureField)
			{
				return new DataTypeStructureField((IIsa5StructureField)element);
			}
			else if (element is Isa5ResourceUserSystemVariable)
			{
                return new VariableField((IIsa5Variable)((Isa5ResourceUserSystemVariable)element).GetProxy());
			}
			else if (element is Isa5Tag)
			{
				return new VpGroupVariables((IAcfTag)element);
			}
			
		    // Types with no dictionary wrapper are returned as the element itself, whereas the
		    // property-grid builder returns null for unmatched types.
		    return element;
		}

		/// <summary>
		/// Creates a new property grid viewpoint for the given element
		/// </summary>
		protected virtual ITypeProxy CreatePropertyGridViewpoint(IAcfElement element)
		{
			// Most proxies here are built without the element. In CamProject the element is stored
			// only by Init, and its getters read it without a null check, so Init must run before
			// those getters are used.
			if (element is Isa5Configuration)
			{
                return new ZalveLia.ObviFen.Viewpoints.Properties.Configuration();
			}
		    if (element is Isa5Pou)
			{
				return new ZalveLia.ObviFen.Viewpoints.Properties.POU();
			}
		    if (element is Isa5Library)
			{
				return new ZalveLia.ObviFen.Viewpoints.Properties.CamProject();
			}
		    if (element is Isa5Resource)
			{
				return new ZalveLia.ObviFen.Viewpoints.Properties.Resource();
			}
		    if (element is Isa5Connection)
			{
				return new ZalveLia.ObviFen.Viewpoints.Properties.Connection();
			}
		    if (element is Isa5DPMNetwork)
			{
				return new ZalveLia.ObviFen.Viewpoints.Properties.Network();
			}
		    if (element is Isa5ExportedBindingGroup)
			{
				return new ZalveLia.ObviFen.Viewpoints.Properties.ExportedBindingGroup();
			}
		    if (element is Isa5ExportedBindingVariable)
			{
				return new ZalveLia.ObviFen.Viewpoints.Properties.ExportedBindingVariable();
			}
		    if (element is Isa5ImportedBindingGroup)
			{
				return new ZalveLia.ObviFen.Viewpoints.Properties.ImportedBindingGroup();
			}
		    if (element is Isa5ImportedBindingVariable)
			{
				return new ZalveLia.ObviFen.Viewpoints.Properties.ImportedBindingVariable();
			}
		    if (element is IIsa5Variable)
			{
				// All the bits in ReadOnlyVariableAttributes must be set to get the read-only
				// proxy. If the mask holds bits A and B and the variable has only A, the AND
				// yields A, which is not equal to the mask, so the editable Variable proxy is
				// returned.
				if ((((IIsa5Variable)element).Attributes & (Isa5AttributesUtility.ReadOnlyVariableAttributes))
					== Isa5AttributesUtility.ReadOnlyVariableAttributes)
				{
					return new ZalveLia.ObviFen.Viewpoints.Properties.VariableReadOnly();
				}
		        return new ZalveLia.ObviFen.Viewpoints.Properties.Variable();
			}
		    if (element is IIsa5LibraryReference)
			{
				return new ZalveLia.ObviFen.Viewpoints.Properties.Dependency();
			}
		    if (element is Isa5ComplexBodyValue)
			{
				return new ZalveLia.ObviFen.Viewpoints.Properties.ComplexBodyValue();
			}
		    if (element is VariableFieldModel)
			{
				return new ZalveLia.ObviFen.Viewpoints.Properties.ViewPointVariable();
			}
		    if (element is Isa5StructureField)
			{
                // Structure fields and the data-type proxies below take the element in their
                // constructor, unlike the parameterless proxies above.
                return new ZalveLia.ObviFen.Viewpoints.Properties.ViewPointStructureField((IIsa5StructureField)element);
			}
		    if (element is Isa5DataType)
			{
				Isa5DataType dataType = (Isa5DataType)element;
				switch (dataType.StandardDataType)
				{
				case (AcfStandardDataType.Array):
					return new ZalveLia.ObviFen.Viewpoints.Properties.ViewPointArray((IIsa5ArrayType)element);
				case (AcfStandardDataType.Structure):
					return new ZalveLia.ObviFen.Viewpoints.Properties.ViewPointStructure((IIsa5StructureType)element);
				default:
					return new ZalveLia.ObviFen.Viewpoints.Properties.ViewPointDataType((IAcfDataType)element);
				}
			}
		    if (element is Isa5Tag)
			{
				return new ZalveLia.ObviFen.Viewpoints.Properties.Group();
			}

		    // Null tells the caller that this element type has no property-grid proxy.
		    return null;
		}
	}
}
