/*
 * Supplies property metadata for dictionary editor grids. The two DynamicCustomTypeDescriptor
 * subclasses each return a fixed list of activator entries that pair a model property name with a
 * localized display name, hiding some with NonBrowsablePropertyDescriptor. TypeDescriptorContext
 * carries a property and instance into a converter's IsValid call, and it also offers static
 * checks of package features. BaseElementEnabledPropertyDescriptor remembers the last component
 * read while a Set command is active and derives its read-only state from that component; its
 * SetValue validates through the converter before writing.
 */
using System;
using System.ComponentModel;
using ZalveLia.Acf.Control;
using ZalveLia.ObviFen.ComponentModel;
using ZalveLia.ObviFen.ComponentModel.PropertyDescriptors;
using ZalveLia.ObviFen.Globalization;

namespace ZalveLia.ObviFen.Viewpoints.Dictionary.TypeDescriptors
{
	/// <summary>
	/// Defines the descriptor for the defined word model
	/// </summary>
	public class DefinedWordDescriptor : DynamicCustomTypeDescriptor
	{
		public DefinedWordDescriptor(ICustomTypeDescriptor parent)
			: base(parent)
		{
		}

		protected override ActivatorInfo[] GetPropertyDescriptorActivatorInfos()
		{
			// Each entry pairs the descriptor type to create with its constructor arguments: the
			// model property name, then its localized display name.
			return new[]
            {
                new ActivatorInfo(typeof(BasePropertyDescriptor), new object[]{"Word", Viewpoints_Dictionary.Word}),
				new ActivatorInfo(typeof(BasePropertyDescriptor), new object[]{"Equivalent", Viewpoints_Dictionary.Equivalent}),
				new ActivatorInfo(typeof(BasePropertyDescriptor), new object[]{"Comment", Viewpoints_Dictionary.Comment})
            };
		}
	
	}

	/// <summary>
	/// Defines the descriptor for the Data Type collections
	/// </summary>
	public class DataTypeDescriptor : DynamicCustomTypeDescriptor
	{
		public DataTypeDescriptor(ICustomTypeDescriptor parent)
			: base(parent)
		{
		}

		protected override ActivatorInfo[] GetPropertyDescriptorActivatorInfos()
		{
            // ElementType shares the DataType display name with TextElementType but is
            // non-browsable, so the grid shows only the text form; StandardDataType is likewise
            // hidden.
            return new[]
            {
                new ActivatorInfo(typeof(BasePropertyDescriptor), new object[]{"Name", Viewpoints_Dictionary.Name}),
				new ActivatorInfo(typeof(BasePropertyDescriptor), new object[]{"TextElementType", Viewpoints_Dictionary.DataType}),
				new ActivatorInfo(typeof(NonBrowsablePropertyDescriptor), new object[]{"ElementType", Viewpoints_Dictionary.DataType}),
				new ActivatorInfo(typeof(BasePropertyDescriptor), new object[]{"Dimension", Viewpoints_Dictionary.Dimension}),
				new ActivatorInfo(typeof(BasePropertyDescriptor), new object[]{"StringSize", Viewpoints_Dictionary.StringSize}),
				new ActivatorInfo(typeof(NonBrowsablePropertyDescriptor), new object[]{"StandardDataType", Viewpoints_Dictionary.StandardDataType}),
				new ActivatorInfo(typeof(BasePropertyDescriptor), new object[]{"Comment", Viewpoints_Dictionary.Comment}),
				new ActivatorInfo(typeof(BasePropertyDescriptor), new object[]{"Items", Viewpoints_Dictionary.Fields}) 
            };
		}
	}
	/// <summary>
	/// A minimal ITypeDescriptorContext that only carries a property and an instance. It has no
	/// container and no services, its change notifications do nothing, and OnComponentChanging
	/// returns false.
	/// </summary>
	public class TypeDescriptorContext : ITypeDescriptorContext
	{
		private PropertyDescriptor _curProperty;
		private Object _instance;

		public TypeDescriptorContext(PropertyDescriptor prop, Object ins)
		{
			_curProperty = prop;
			_instance = ins;
		}

		#region ITypeDescriptorContext Members

		public PropertyDescriptor PropertyDescriptor
		{
			get { return _curProperty; }
		}

		public Object Instance
		{
			get { return _instance; }
		}

		public System.ComponentModel.IContainer Container
		{
			get
			{
				return null;
			}
		}

		public bool OnComponentChanging()
		{
			return false;
		}

		public void OnComponentChanged()
		{
		   
		}

		public object GetService(Type serviceType)
		{
			return null;
		}
		#endregion

		#region IWorkbenchFeaturesProvider
				
		/// <summary>
		/// Looks up the feature matrix from the shell; without that service, the feature counts as
		/// disabled.
		/// </summary>
		public static Boolean WriteAccessIsEnabled()
		{
            ZalveLia.Acf.Core.Rights.IAcfFeatureMatrix featMatrix = Acf.Core.Shell.AcfShell.Shell.GetService(typeof(ZalveLia.Acf.Core.Rights.SAcfFeatureMatrix)) as ZalveLia.Acf.Core.Rights.IAcfFeatureMatrix;
		    if (featMatrix == null) 
				return false;
			
			var globalFeatMatrix = featMatrix.GetGlobalFeatureMatrix();
            // The inner call builds the feature for the package with the "WriteAccess Enabled"
            // name; the outer call asks for it with read-only access.
            var permission = globalFeatMatrix.New(globalFeatMatrix.New(ZalveLia.ObviFen.Core.Rights.Isa5VsxFeatureDefinition.GuidIsa5VsxPkg, "WriteAccess Enabled"), 
                                ZalveLia.Acf.Core.Rights.AcfFeaturePermissionAccess.ReadOnly);
            // Write access is reported enabled only when a permission object was created and it
            // reports itself allowed.
            return permission != null && permission.IsAllowed();
        }

        /// <summary>
        /// Runs the same check as WriteAccessIsEnabled, for the EnableCVT feature name.
        /// </summary>
        public static Boolean EnableCVTIsEnabled()
		{
            ZalveLia.Acf.Core.Rights.IAcfFeatureMatrix featMatrix = Acf.Core.Shell.AcfShell.Shell.GetService(typeof(ZalveLia.Acf.Core.Rights.SAcfFeatureMatrix)) as ZalveLia.Acf.Core.Rights.IAcfFeatureMatrix;
		    if (featMatrix == null) 
				return false;

			var globalFeatMatrix = featMatrix.GetGlobalFeatureMatrix();
            var permission = globalFeatMatrix.New(globalFeatMatrix.New(ZalveLia.ObviFen.Core.Rights.Isa5VsxFeatureDefinition.GuidIsa5VsxPkg, "EnableCVT"),
                                ZalveLia.Acf.Core.Rights.AcfFeaturePermissionAccess.ReadOnly);
            return permission != null && permission.IsAllowed();
        }
		#endregion
	}

	/// <summary>
	/// Read-only state follows the component last read through GetValue while Set mode is on. The
	/// mode and the captured instance are fields of the descriptor, so they are shared across every
	/// component it describes.
	/// </summary>
	public class BaseElementEnabledPropertyDescriptor: BasePropertyDescriptor
	{
		protected object m_instance = null;
		/// <summary>
		/// True between a Set command and a Reset command; while true, each component read is
		/// captured into m_instance.
		/// </summary>
		protected bool m_bSet = false;
		public BaseElementEnabledPropertyDescriptor(PropertyDescriptor baseDescriptor, string propertyName, string displayName, string description, string category)
			:base(baseDescriptor, propertyName, displayName, description, category)
		{
		}

		public BaseElementEnabledPropertyDescriptor(PropertyDescriptor baseDescriptor, string propertyName, string displayName, string description)
			: base(baseDescriptor, propertyName, displayName, description)
		{
		}

		public BaseElementEnabledPropertyDescriptor(PropertyDescriptor baseDescriptor, string propertyName, string displayName)
			:base(baseDescriptor, propertyName, displayName)
		{
		}
		
		public BaseElementEnabledPropertyDescriptor(PropertyDescriptor baseDescriptor, string propertyName)
			:base(baseDescriptor, propertyName)
		{
		}

		public BaseElementEnabledPropertyDescriptor(PropertyDescriptor baseDescriptor)
			:base(baseDescriptor)
		{
		}

		/// <summary>
		/// A string component is a command, not a model. Set or Reset, in any letter case, switches
		/// the mode and clears the captured instance, and any string returns null without reading a
		/// value.
		/// </summary>
		public override object GetValue(object component)
		{
			if (component is string)
			{
				string s = (component as string);
				if (string.Compare(s, "Set", true) == 0)
				{
					m_bSet = true;
					m_instance = null;
				}
				else if (string.Compare(s, "Reset", true) == 0)
				{
					m_bSet = false;
					m_instance = null;
				}
				return null;
			}
			else
			{
				// The value is read first, and the component is recorded only in Set mode. After a
				// Reset, IsReadOnly falls back to the base rule until the next Set and read.
				object o = base.GetValue(component);
				if (m_bSet)
					m_instance = component;
				return o;
			}
		}
		public override bool IsReadOnly
		{
			get
			{
                // With no captured instance, or one that is not a VariableFieldModel, the base
                // read-only flag applies.
                if ((m_instance == null) || (!(m_instance is VariableFieldModel)))
					return base.IsReadOnly;
				VariableFieldModel model = (m_instance as VariableFieldModel);

				// A variable whose category is named anything but Normal, compared ignoring case,
				// is read-only; a null category skips this test.
				if (model.Category != null && !model.Category.Name.Equals("Normal", StringComparison.InvariantCultureIgnoreCase))
					return true;


				IAcfDataType dataTypeModel = model.DataType;
				if (dataTypeModel == null)
					return base.IsReadOnly;
				// Otherwise the data type decides: a complex type is read-only and a simple one is
				// editable, while a missing data type falls back to the base flag.
				return dataTypeModel.IsComplexType;
			}
		}

		public override void SetValue(object component, object value)
		{
			// Validation runs first, with a context carrying this descriptor and the component. A
			// converter that throws, as StringToBoolConverter does for bad text, stops the value
			// from being written.
			this.Converter.IsValid(new TypeDescriptorContext(this, component), value);
			base.SetValue(component, value);
		}
	}
}
