/*
 * Builds a tree of nodes for a variable's initial value, used for monitoring and editing.
 * CreateValue picks a simple, array or structure node from the variable's data type, and array
 * nodes call it again for each field to build their children. Each node listens to its
 * VariableInstance: a change to IsOnline switches the monitoring subscription on or off based on
 * online state and visibility, and any other change recomputes whether the initial value is
 * read-only from the dictionary-editor viewpoint. Nodes must be initialized after construction, as
 * the factory does, so the virtual OnSetVariable runs on a fully built object. Simple nodes expose
 * the initial value as text and pick an editor style.
 */
using System.Collections.Generic;
using System.Linq;
using ZalveLia.Acf;
using ZalveLia.Acf.Aam.Util;
using ZalveLia.Acf.Control;
using ZalveLia.Acf.Control.Imperative;
using ZalveLia.Acf.Fieldbus.Monitor;
using ZalveLia.Workbench.PluginUtilities;
using ZalveLia.Workbench.Wpf;
using System.Collections.ObjectModel;
using System.Text;
using System.Diagnostics;
using System.Windows;
using System.ComponentModel;
using System;

namespace ZalveLia.Workbench.Controls.Monitoring {
	[DebuggerDisplay("{Reference}")]
	public abstract class ValueBase : ObservableObject {

		#region Construction

		/// <summary>
		/// Only stores state here; setup that depends on the variable is deferred to Initialize.
		/// UseInitialValueComplexUI is read from the settings once, so later changes to the setting
		/// do not affect this node.
		/// </summary>
		protected ValueBase(VariableInstance instance, IAcfVariableAccess variableAccess, IAcfValue initialValue) {
			_instance = instance;
			_initialValue = initialValue;
			_variableAccess = variableAccess;

			_instance.PropertyChanged += Instance_PropertyChanged;
			UseInitialValueComplexUI = WorkbenchSettings.Current.UseInitialValueComplexUI;
		}

		/// <summary>
		/// Called once after construction; it runs the full InitVariableAccess even though the
		/// field is already set, so the change notification and OnSetVariable both take place.
		/// </summary>
		internal void Initialize() {
			InitVariableAccess(_variableAccess);
		}

		void Instance_PropertyChanged(object sender, PropertyChangedEventArgs e) {
			// Every other instance property change, not only ones about initial values, triggers a
			// recompute of the read-only state.
			if (e.PropertyName == Instance.GetPropertyName(i => i.IsOnline)) {
				CheckMonitoring();
			} else {
				RefreshEditableInitialValue();
			}
		}

		#endregion

		#region Properties

		public abstract IEnumerable<SimpleValue> SimpleValues { get; }
		public abstract IEnumerable<ValueBase> Children { get; }

		public IAcfVariable Variable { get { return VariableAccess.Variable; } }
		public string VariableDataTypeName { get { return DataTypeUtils.GetPolymorphicName(VariableAccess.Variable.DataType, false); } }
		public IAcfVariableAccess VariableAccess {
			get { return _variableAccess; }
			// Reinitializes only when the new access differs by Equals; assigning an equal access
			// skips OnSetVariable, so array children are not rebuilt.
			set {
				if (!Equals(_variableAccess, value)) {
					InitVariableAccess(value);
				}
			}
		}
		void InitVariableAccess(IAcfVariableAccess varAccess) {
			_variableAccess = varAccess;
			NotifyPropertyChanged(() => VariableAccess);

			OnSetVariable();
		}

		public string Reference { get { return VariableAccess.Reference; } }
		public virtual IAcfValue InitialValue { get { return _initialValue; } }
		/// <summary>
		/// Always the inverse of IsInitialValueReadOnly; the setter raises both notifications so
		/// bindings stay in step.
		/// </summary>
		public virtual bool IsInitialValueEnabled { get { return !_isInitialValueReadOnly; } }
		public virtual bool IsInitialValueReadOnly {
			get { return _isInitialValueReadOnly; }
			set {
				if (_isInitialValueReadOnly != value) {
					_isInitialValueReadOnly = value;
					NotifyPropertyChanged(() => IsInitialValueReadOnly);
					NotifyPropertyChanged(() => IsInitialValueEnabled);
				}
			}
		}
		public VariableInstance Instance { get { return _instance; } }

		/// <summary>
		/// Assigning a subscription does not call CheckMonitoring itself; its active state is
		/// adjusted only on the next IsVisible or IsOnline change.
		/// </summary>
		public IAcfMonitoringSubscription Subscription {
			get { return _subscription; }
			set {
				if (!ReferenceEquals(_subscription, value)) {
					_subscription = value;
					NotifyPropertyChanged(() => Subscription);
				}
			}
		}

		public bool IsSimple { get { return _isSimple; } }
		public bool UseInitialValueComplexUI { get; private set; }
		public bool IsVisible {
			get { return _isVisible; }
			set {
				if (_isVisible != value) {
					_isVisible = value;
					NotifyPropertyChanged(() => IsVisible);
					CheckMonitoring();
				}
			}
		}
		public bool IsExpanded {
			get { return _isExpanded; }
			set {
				if (_isExpanded != value) {
					_isExpanded = value;
					NotifyPropertyChanged(() => IsExpanded);
				}
			}
		}

		/// <summary>
		/// The subscription is active only when the instance is online and the node is visible, for
		/// example online but hidden means inactive. IsActive is written only when it actually
		/// differs.
		/// </summary>
		void CheckMonitoring() {
			if (Subscription == null) {
				return;
			}

			if (Instance.IsOnline && IsVisible) {
				if (!Subscription.IsActive) {
					Subscription.IsActive = true;
				}
			} else if (Subscription.IsActive) {
				Subscription.IsActive = false;
			}
		}


		#endregion

		void RefreshEditableInitialValue() {
			// Read-only when there is no access, when no IAcfVariable viewpoint was found, or when
			// validation marks the InitialValue property read-only.
			IsInitialValueReadOnly = VariableAccess == null || _viewpoint == null || Validation.IsCamPropertyReadOnly(_viewpoint, "InitialValue");
		}

		protected virtual void OnSetVariable() {
			// The `as IAcfVariable` cast leaves the viewpoint null when the returned viewpoint has
			// another type, which makes the initial value read-only.
			_viewpoint = (VariableAccess != null && VariableAccess.Variable != null ? VariableAccess.Variable.GetViewpoint(AcfViewpoint.DictionaryEditor) : null) as IAcfVariable;
			RefreshEditableInitialValue();
		}

		#region Private

		IAcfMonitoringSubscription _subscription;
		IAcfVariableAccess _variableAccess;
		readonly IAcfValue _initialValue;
		readonly VariableInstance _instance;
		IAcfVariable _viewpoint;

		bool _isInitialValueReadOnly;
		protected bool _isSimple;
		bool _isVisible;
		bool _isExpanded;

		#endregion

		#region Factory

		/// <summary>
		/// Checks run in a fixed order: polymorphic types become simple nodes even if complex.
		/// Next, complex arrays with dimensions become array nodes, taking precedence over
		/// structure, then complex structures, then dimensionless arrays. Any non-complex type
		/// becomes a simple node, and any other complex type throws NotSupportedException. Each
		/// branch calls Initialize before returning.
		/// </summary>
		public static ValueBase CreateValue(VariableInstance instance, IAcfVariableAccess variableAccess, IAcfValue initialValue) {
			SimpleValue val;
			if (DataTypeUtils.IsDataTypePolymorphic(variableAccess.DataType)) {
				val = new SimpleValue(instance, variableAccess, initialValue);
				val.Initialize();
				return val;
			}

			var structureType = variableAccess.DataType as IAcfStructureType;
			var arrayType = variableAccess.DataType as IAcfArrayType;

			//Spec. array type
			if (arrayType != null && variableAccess.DataType.IsComplexType && arrayType.ArrayDimensions.Count > 0) {
				ArrayValue arrayValue = new ArrayValue(instance, variableAccess, initialValue);
				arrayValue.Initialize();
				return arrayValue;
			}

			//Spec. structure type
			if (structureType != null && variableAccess.DataType.IsComplexType) {
				StructureValue structureValue = new StructureValue(instance, variableAccess, initialValue);
				structureValue.Initialize();
				return structureValue;
			}

			//Spec. dynamic array type
			bool isSpecDynamicArray = arrayType != null && structureType == null && variableAccess.DataType.IsComplexType && arrayType.ArrayDimensions.Count == 0;
			if (isSpecDynamicArray) {
				ArrayValue arrayValue = new ArrayValue(instance, variableAccess, initialValue);
				arrayValue.Initialize();
				return arrayValue;
			}

			if (!variableAccess.DataType.IsComplexType) {
				SimpleValue simpleValue = new SimpleValue(instance, variableAccess, initialValue);
				simpleValue.Initialize();
				return simpleValue;
			}

			throw new NotSupportedException("This data type is not supported");
		}

		#endregion Factory
	}

	public class ArrayValue : ValueBase {

		#region Construction

		public ArrayValue(VariableInstance instance, IAcfVariableAccess variableAccess, IAcfValue initialValue)
			: base(instance, variableAccess, initialValue) { }

		#endregion

		public IAcfArrayType DataType {
			get { return _dataType; }
			set {
				if (!ReferenceEquals(_dataType, value)) {
					_dataType = value;
					NotifyPropertyChanged(() => DataType);
				}
			}
		}
		public ObservableCollection<ValueBase> Items { get { return _items; } }

		/// <summary>
		/// Runs the base step first so the read-only state is refreshed. The direct cast throws if
		/// the variable's type is not an array type, and the children are then rebuilt from
		/// scratch.
		/// </summary>
		protected override void OnSetVariable() {
			base.OnSetVariable();
			DataType = (IAcfArrayType)Variable.DataType;
			InitItems();
		}

		public override IEnumerable<SimpleValue> SimpleValues { get { return Items.SelectMany(valueBase => valueBase.SimpleValues); } }
		public override IEnumerable<ValueBase> Children { get { return Items; } }

		/// <summary>
		/// For dimensions 0..3 and 1..2 this yields "[0..3,1..2]"; with no dimensions it yields
		/// "[]".
		/// </summary>
		public string Dimensions {
			get {
				StringBuilder dimensionBuilder = new StringBuilder();
				dimensionBuilder.Append("[");
				for (int i = 0; i < DataType.ArrayDimensions.Count; i++) {
					var range = DataType.ArrayDimensions[i];
					dimensionBuilder.AppendFormat("{0}..{1}", range.Lower, range.Upper);
					if (i < DataType.ArrayDimensions.Count - 1) {
						dimensionBuilder.Append(",");
					}
				}
				dimensionBuilder.Append("]");

				return dimensionBuilder.ToString();
			}
		}

		#region Private

		IAcfArrayType _dataType;
		readonly ObservableCollection<ValueBase> _items = new ObservableCollection<ValueBase>();

		/// <summary>
		/// Each child reference is Reference followed directly by the field name, with nothing
		/// inserted between them. The child's initial value is taken by field index, and a child
		/// can itself be an array, so the tree is built recursively. If the type gives no fields or
		/// the initial value gives no values, Items stays empty.
		/// </summary>
		void InitItems() {
			Items.Clear();
			IAcfFieldCollectionProvider fieldCollectionProv = DataType as IAcfFieldCollectionProvider;
			IAcfValueCollectionProvider valueCollectionProv = InitialValue as IAcfValueCollectionProvider;
			if (fieldCollectionProv != null && valueCollectionProv != null) {
				foreach (var field in fieldCollectionProv.Fields) {
					var ins = Reference + field.Name;
					var variableAccess = Instance.CreateVariableAccess(ins);
					var ret = CreateValue(Instance, variableAccess, valueCollectionProv.Values[field.Index]);
					Items.Add(ret);
				}
			}
		}

		#endregion
	}

	[DebuggerDisplay("{Reference} = {TextInitialValue}")]
	public class SimpleValue : ValueBase {

		#region Construction

		public SimpleValue(VariableInstance instance, IAcfVariableAccess variableAccess, IAcfValue initialValue)
			: base(instance, variableAccess, initialValue) {
			_isSimple = true;
			variableAccess.PropertyChanged += LogicalValue_PropertyChanged;
		}

		#endregion

		void LogicalValue_PropertyChanged(object sender, PropertyChangedEventArgs e) {
		}

		public override IEnumerable<SimpleValue> SimpleValues {
			get {
				// A leaf yields itself, so SelectMany in container nodes flattens the whole tree
				// into its simple leaves.
				yield return this;
			}
		}
		public override IEnumerable<ValueBase> Children {
			get {
				return new ValueBase[0];
			}
		}
		public SimpleDataTypeStyle DataTypeStyle {
			get {
				// With the complex initial-value UI turned off, every type is edited as plain
				// text.
				if (!UseInitialValueComplexUI) {
					return SimpleDataTypeStyle.Text;
				}
				switch (Variable.DataType.StandardDataType) {
					case AcfStandardDataType.Bit:
					case AcfStandardDataType.Boolean:
						return SimpleDataTypeStyle.Boolean;

					case AcfStandardDataType.Byte:
					case AcfStandardDataType.DWord:
					case AcfStandardDataType.DInt:
					case AcfStandardDataType.LInt:
					case AcfStandardDataType.LWord:
					case AcfStandardDataType.SInt:
					case AcfStandardDataType.UDInt:
					case AcfStandardDataType.ULInt:
					case AcfStandardDataType.UInt:
					case AcfStandardDataType.USInt:
					case AcfStandardDataType.Word:
					case AcfStandardDataType.Int:
						return SimpleDataTypeStyle.Integer;

					case AcfStandardDataType.Date:
					case AcfStandardDataType.TimeOfDay:
					case AcfStandardDataType.DateAndTime:
						return SimpleDataTypeStyle.DateTime;

					case AcfStandardDataType.Time:
					case AcfStandardDataType.LTime:
						return SimpleDataTypeStyle.TimeSpan;

					case AcfStandardDataType.Real:
					case AcfStandardDataType.LReal:
					case AcfStandardDataType.Double:
						return SimpleDataTypeStyle.Real;

					default:
						return SimpleDataTypeStyle.Text;
				}
			}
		}

		public virtual string TextInitialValue {
			get {
				if (InitialValue == null) {
					return null;
				}

				// For String, the raw StringValue is returned; the cast throws if that value is
				// not elementary. Other types use ToString.
				if (Variable.DataType.StandardDataType == AcfStandardDataType.String) {
					var strConst = (IAcfElementaryValue)InitialValue;
					return strConst.StringValue;
				}
				return InitialValue.ToString();
			}
			set {
				// A null value is stored as empty text. Values that are not elementary are ignored
				// without notice, and a notification is raised only when the text actually
				// changed.
				if (value == null) {
					value = string.Empty;
				}

				var elementaryValue = InitialValue as IAcfElementaryValue;
				if (elementaryValue == null) {
					return;
				}

				if (elementaryValue.StringValue != value) {
					elementaryValue.StringValue = value;
					NotifyPropertyChanged(() => TextInitialValue);
				}
			}
		}

		/// <summary>
		/// Yields an empty entry followed by TRUE and FALSE only in Boolean style; any other style
		/// yields no choices.
		/// </summary>
		public IEnumerable<string> BooleanChoises {
			get {
				if (DataTypeStyle == SimpleDataTypeStyle.Boolean) {
					yield return "";
					yield return "TRUE";
					yield return "FALSE";
				}
			}
		}
	}
}
