/*
 * Adapts a variable to an editable field model: each property reads through _variable or
 * CoreVariable and returns empty, null, false or None once the field is deleted. Most setters
 * normalize null to empty, return early when nothing changes, and wrap the write in
 * changing/changed notifications. The constructor subscribes to the variable's property changes,
 * and InitializeTaggedParts and OnCollectionChanged keep a subscription on every tag's Name, which
 * OnPropertyChanged turns into relayed notifications. SetComplexWiring and the Wiring setter share
 * _flInternalWiring so that a composed wiring string is stored without being parsed again.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using ZalveLia.Acf;
using ZalveLia.Acf.Control;
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.ObviFen.Aam;
using ZalveLia.ObviFen.Aam.Util;
using ZalveLia.ObviFen.Control;
using ZalveLia.ObviFen.Control.Iec61131;
using ZalveLia.ObviFen.Utilities;
using ZalveLia.ObviFen.Viewpoints.Dictionary.Collections;
using ZalveLia.ObviFen.Viewpoints.Dictionary.Customization.Collections;
using ZalveLia.ObviFen.Globalization;

namespace ZalveLia.ObviFen.Viewpoints.Dictionary
{
	public abstract class VariableFieldBase : VariableFieldModel
	{
        #region Fields
        /// <summary>
        /// Set only by SetComplexWiring right before it assigns Wiring; the complex branch of the
        /// Wiring setter then stores the string directly and clears the flag.
        /// </summary>
        private bool _flInternalWiring;
        #endregion

		#region Constructors

		protected VariableFieldBase( IIsa5Variable variable )
			: base( variable )
		{
            // This virtual call runs in the base constructor, so overrides of SubscribeToListeners
            // in derived classes run before the derived constructor bodies.
            Initializer();
		}

        private void Initializer()
        {
            this.SubscribeToListeners();
        }

		#endregion

        #region Properties
        public override string Name
        {
            get
            {
                // Unlike Alias and Comment, this getter has no deleted check.
                return (_variable as IAcfNamedPart).Name;
            }
            set
            {
                // Null becomes empty before the comparison, so assigning null to an already empty
                // name is a no-op.
                if (value == null)
                    value = string.Empty;

                // Variables of kind LO cannot be renamed; the ArgumentException is thrown before
                // any notification.
                if (_variable.Kind == AcfVariableKind.LO)
                    throw new ArgumentException();

                if ((_variable as IAcfNamedPart).Name == value)
                    return;

                NotifyPropertyChanging("Name");

                (_variable as IAcfNamedPart).Name = value;

                // A WI variable is converted back to a wired symbol after the rename.
                if (_variable.Kind == AcfVariableKind.WI)
                    ((IIsa5Symbol)CoreVariable).ChangeToWiredSymbol();             

                NotifyPropertyChanged("Name");
            }
        }

        public override string Alias
        {
            get
            {
                return IsDeleted() ? string.Empty : (_variable as IAcfAlias).Alias;
            }
            set
            {
                if (value == null)
                    value = string.Empty;

                if ((_variable as IAcfAlias).Alias == value)
                    return;

                NotifyPropertyChanging("Alias");

                (_variable as IAcfAlias).Alias = value;

                NotifyPropertyChanged("Alias");
            }
        }

        public override IAcfDataType DataType
        {
            get
            {
                // For an array the element type is exposed, and Dimension carries the bounds.
                return IsDeleted() ? null :
                    this.HasDimension ?
                        ((IAcfArrayType)FieldDataType).ElementDataType :
                        FieldDataType;
            }
            set
            {
                // The comparison uses the full type, so for an array, assigning its current
                // element type still differs from the array type and rewrites the element type.
                if (FieldDataType == value)
                    return;

                this.NotifyPropertyChanging("DataType");

                if (this.HasDimension)
                    // Keep the array but change his element type.
                    ((IAcfArrayType)FieldDataType).ElementDataType = value;
                else
                    FieldDataType = value;   // Assign a new data type.

                this.NotifyPropertyChanged("DataType");

                // After the change, InitialValue is reset from the new full type when that type
                // provides initialized data, which for an array means the array type itself.
                var initializedData = FieldDataType as IAcfInitializedData;

                if (initializedData != null)
                    InitialValue = initializedData.InitialValue;
            }
        }


        public override string Dimension
		{
			get
			{
				if (this.IsDeleted())
					return string.Empty;

				return this.HasDimension ? 
                    ArrayType.FormatDimensions(FieldDataType as IAcfArrayType) : 
                    string.Empty;
			}
			set
			{
				if (value == null)
					value = string.Empty;

				// Input with or without brackets matches, so when Dimension reads "[x]", both "x"
				// and "[x]" are ignored.
				if (Dimension == value || Dimension == "[" + value + "]")
					return;

				// An empty value removes the array shape and returns without parsing.
				if (string.IsNullOrEmpty(value))
				{
					NotifyPropertyChanging("Dimension");
					HasDimension = false;
					NotifyPropertyChanged("Dimension");
					return;
				}

				var temp = value;
                List<int> lstMin; List<int> lstMax;
			    DimensionParserUtilities.ParseDimension(temp, out lstMin, out lstMax);
			    var ranges = new List<IAcfRange>();

			    // One range per min/max pair: mins {1,0} with maxes {5,3} give the ranges 1..5 and
			    // 0..3.
			    for (var i = 0; i < lstMin.Count || i < lstMax.Count; i++)
			        ranges.Add(new DimensionParserUtilities.Range(Convert.ToInt32(lstMin[i]), Convert.ToInt32(lstMax[i])));

			    // Ranges are applied only when both lists are non-empty and of equal length;
			    // otherwise the setter changes nothing and raises nothing.
			    if (lstMin != null && lstMax != null && (lstMin.Count > 0 && lstMax.Count > 0 && lstMin.Count == lstMax.Count))
				{
                    // Sub-fields are reset before the shape changes, and notifications are
                    // simulated on the source symbol rather than raised directly.
                    ResetVariableFields();
					SimulatePropertyChangingOnSourceSymbol("Dimension");
                    // True here, because the guard above requires at least one range.
                    HasDimension = ranges.Any();

				    if (HasDimension)
				        (FieldDataType as IIsa5ArrayType).UpdateDimensions(ranges.ToArray());
					SimulatePropertyChangedOnSourceSymbol("Dimension");
				}
			}
		}

        [ReadOnly(true)]
        public override string Wiring
        {
            get
            {
                if (IsDeleted())
                    return string.Empty;

                var symbol = CoreVariable as IIsa5Symbol;

                if (symbol == null)
                    return string.Empty;

                return symbol.Wiring;
            }
            set
            {
                // The setter only acts on wire-capable complex symbols with a data type; other
                // variables ignore it.
                if (IsDeleted() || DataType == null)
                    return;

                if (value == null)
                    value = string.Empty;

                var variable = CoreVariable as IIsa5WireComplexSymbol;

                if (variable == null)
                    return;

                // For a simple type the value is a direct-variable name, looked up across the IO
                // device instances of the resource that owns the variable; the first match wins,
                // and when nothing matches or the value is empty, the wiring is left as it is.
                if (!variable.DataType.IsComplexType)
                {
                    if (!string.IsNullOrEmpty(value) && !IsDeleted())
                    {
                        var resource = GetSymbolicTypedElement<IIsa5Resource>(CoreVariable);

                        if (resource != null)
                        {
                            var attrCandidate = resource.IoDeviceInstances.SelectMany(v => v.DirectVariables)
                                .Where(n => n.Name == value).FirstOrDefault();

                            if (attrCandidate != null)
                            {
                                var symbol = CoreVariable as IIsa5Symbol;

                                if (symbol != null)
                                {
                                    // A direct variable already wired elsewhere is first detached
                                    // from its previous symbolic variable, so it ends up on this
                                    // symbol only.
                                    if ((attrCandidate as IIsa5IOSymbol).IsWired)
                                        (attrCandidate as IIsa5IOSymbol).SymbolicVariable.Channel = null;

                                    symbol.Channel = attrCandidate;
                                }
                            }
                        }
                    }
                }
                else
                {
                    // For a complex type the text is split on commas and parentheses are trimmed,
                    // so "(%IX0.0,x,%QX0.1)" wires "%IX0.0" and "%QX0.1" and skips "x".
                    if (variable.Channel == null && !_flInternalWiring && !string.IsNullOrEmpty(value))
                    {
                        string[] values = value.Split(',');

                        foreach (string item in values)
                        {
                            string tempValue = item.Trim('(');
                            string resultItem = tempValue.Trim(')');

                            if (resultItem.StartsWith("%"))
                                variable.WireComplexVar(resultItem);
                        }

                        variable.Wiring = value;
                        // This path raises NotifyComplexWiring instead of a Wiring property
                        // change.
                        variable.NotifyComplexWiring();
                    }
                    else
                    {
                        // Reached for an internal write from SetComplexWiring, for a channel-wired
                        // variable, or for an empty value: the complex wiring is cleared and the
                        // text stored as given.
                        _flInternalWiring = false;
                        variable.WiringComplex = null;
                        variable.Wiring = value;

                        NotifyPropertyChanged("Wiring");
                    }
                }

            }
        }

        public override AcfReadWriteAccess Attribute
        {
            get
            {
                return IsDeleted() ? AcfReadWriteAccess.None : _variable.AccessRights;
            }
            set
            {
                if (_variable.AccessRights == value)
                    return;

                this.NotifyPropertyChanging("Attribute");

                _variable.AccessRights = value;

                this.NotifyPropertyChanged("Attribute");
            }
        }

        protected override string GetCommentCore()
        {
            return IsDeleted() ? string.Empty : (_variable as IAcfCommentedPart).Comment;
        }

        protected override void SetCommentCore(string comment)
        {
            if (comment == null)
                comment = string.Empty;

            (_variable as IAcfCommentedPart).Comment = comment;
        }

        public override AcfVariableKind Direction
        {
            get { return base.Direction; }
            set
            {
                // The kind is written without a changing notification; the fields are then reset,
                // and Attribute is raised as well as Direction.
                if (_variable.Kind == value)
                    return;

                _variable.Kind = value;
                this.ResetVariableFields();
                this.NotifyPropertyChanged("Direction");
                this.NotifyPropertyChanged("Attribute");
            }
        }

        public override bool? IsRetained
        {
            get
            {
                // A deleted field reports false rather than null.
                bool? retained = false;

                if (!IsDeleted())
                {
                    if (CoreVariable is IIsa5Symbol)
                    {
                        var localSymbol = this.CoreVariable as IIsa5Symbol;

                        retained = localSymbol.IsRetained;

                        // A retained symbol whose RetainFlags do not all equal true reports null,
                        // the mixed state.
                        if (retained.GetValueOrDefault() && !string.IsNullOrEmpty(this.RetainFlags.ToString()) && !AcfComplexBodyValue.AreAllEqual(this.RetainFlags, retained, true, StringComparison.InvariantCultureIgnoreCase))
                            retained = null;
                    }
                    else
                        retained = base.IsRetained;
                }

                return retained;
            }
            set
            {
                if (CoreVariable is IIsa5Symbol)
                {
                    // Null is treated as true, so the stored value is value after defaulting:
                    // null→true, true→true, false→false.
                    if (!value.HasValue)
                        value = new bool?(true);

                    NotifyPropertyChanging("IsRetained");
                    (CoreVariable as IIsa5Symbol).IsRetained = value.GetValueOrDefault() && value.HasValue;

                    // Sub-fields are notified for IsRetained and RetainFlags before the field's
                    // own notifications.
                    SimulateNotifyPropertyChangedForFields("IsRetained");
                    SimulateNotifyPropertyChangedForFields("RetainFlags");

                    NotifyPropertyChanged("IsRetained");
                    NotifyPropertyChanged("RetainFlags");
                }
                else
                    base.IsRetained = value;
            }
        }

        public override string StringSize
        {
            get
            {
                var stringType = DataType as IAcfStringType;

                // Non-string types show an empty size.
                return stringType != null ? stringType.Length.ToString() : string.Empty;
            }
            set
            {
                if (string.IsNullOrEmpty(value))
                    return;

                var stringType = DataType as IAcfStringType;

                if (stringType == null)
                {
                    // Assigning a size to a non-string type is rejected with a message naming that
                    // type.
                    string errMessage = string.Format(Viewpoints_Dictionary.ERROR_MESSAGE_UnsupportedFieldTypeAssignation, DataType.Name);
                    throw new ArgumentException( errMessage );
                }

                // int.Parse throws FormatException on non-numeric text, and no notification is
                // raised then.
                var newValue = int.Parse(value);

                if (newValue == stringType.Length)
                    return;

                stringType.Length = newValue;
                NotifyPropertyChanged("StringSize");
            }
        }

        [Browsable(false)]
        public override string FullName
        {
            get { return (_variable as IAcfNamedPart).FullName; }
        }

        public IAcfCollection<IAcfTag> TagReferences
        {
            // Null when the field has no tagged part.
            get { return (this.TaggedPart != null) ? this.TaggedPart.TagReferences : null; }
        }

        public override bool HasDimension
        {
            get
            {
                // Only symbols and parameters can be arrays; for other variables the getter
                // reports false and the setter does nothing.
                if (CoreVariable is IIsa5Symbol)
                    return (CoreVariable as IIsa5Symbol).HasDimension;
                else if (CoreVariable is IIsa5Parameter)
                    return (CoreVariable as IIsa5Parameter).HasDimension;
                else
                    return false;
            }
            set
            {
                if (CoreVariable is IIsa5Symbol)
                    (CoreVariable as IIsa5Symbol).HasDimension = value;
                else if (CoreVariable is IIsa5Parameter)
                    (CoreVariable as IIsa5Parameter).HasDimension = value;
            }
        }

        protected override IAcfDataType FieldDataType
        {
            get { return _variable.DataType; }
            set
            {
                // A null type is rejected, so DataType and Dimension always work on a non-null
                // type.
                if (value == null)
                    throw new ArgumentException(Validation.InvalidDataTypeException);

                _variable.DataType = value;
            }
        }

        protected override VariableFieldModel ParentField
        {
            // A top-level field is its own parent, and reassigning it is refused.
            get { return this; }
            set { throw new InvalidOperationException(); }
        }
        #endregion

        #region Aux
        protected override IAcfTaggedPart InitializeTaggedParts()
        {
            var taggedPart = base.InitializeTaggedParts();

            if (taggedPart != null)
            {
                // Subscribes to the tag collection and to each existing tag's Name, so later
                // additions reach OnCollectionChanged and renames reach OnPropertyChanged.
                this.SubscribeToListenerCollectionChanged(taggedPart.TagReferences);

                taggedPart.TagReferences.ToList().ForEach(tag =>
                {
                    this.SubscribeToListenerPropertyChanged(tag, "Name");
                });
            }

            return taggedPart;
        }

        protected override IEnumerable<string> GetHiddenVariables()
        {
            // The Hidden flag is tested as a bit, so a status that combines Hidden with other
            // flags still counts as hidden.
            return GetFields().Where(variable => variable != null && ((int)variable.Status & (int)AcfElementStatus.Hidden) == (int)AcfElementStatus.Hidden).Select(variable => variable.Name);
        }

        public string GetComplexWiring(int iIndex)
        {
            // Verify if is a complex symbol.
            if (!FieldDataType.IsComplexType)
                return string.Empty;

            var symFields = (FieldDataType as IAcfFieldCollectionProvider).Fields;

            // An index outside the type's fields, or a type without a field list, yields an empty
            // string.
            if (symFields == null || iIndex < 0 || iIndex >= symFields.Count)
                return string.Empty;

            var variable = CoreVariable as IIsa5WireComplexSymbol;

            if (variable == null)
                return string.Empty;

            // The symbol extracts the entry for this index from the current Wiring text.
            return variable.GetComplexWiring(iIndex, Wiring, symFields);
        }

        public void SetComplexWiring(int iIndex, IAcfValue value)
        {
            // Verify if is a complex symbol.
            if (!FieldDataType.IsComplexType)
                return;

            var symFields = (FieldDataType as IAcfFieldCollectionProvider).Fields;

            if (symFields == null || iIndex < 0 || iIndex >= symFields.Count)
                return;

            var variable = CoreVariable as IIsa5WireComplexSymbol;

            if (variable == null)
                return;

            // The flag must be set before the assignment so that the Wiring setter stores the
            // composed string without parsing it.
            _flInternalWiring = true;
            Wiring = variable.SetComplexWiring(iIndex, Wiring, value, symFields);
        }
        #endregion

        #region Listeners
        protected override void SubscribeToListeners()
        {
            // The variable is subscribed before the base subscriptions are made.
            this.SubscribeToListenerPropertyChanged(_variable, null);

            base.SubscribeToListeners();
        }

        protected override void UnSubscribeFromListeners()
        {
            if (_variable != null)
                this.UnSubscribeFromListenerPropertyChanged(_variable, null);

            // Mirrors InitializeTaggedParts by detaching the collection handler and every tag's
            // Name handler.
            if (TagReferences != null)
            {
                this.UnSubscribeFromListenerCollectionChanged(TagReferences);

                TagReferences.ToList().ForEach(tag =>
                {
                    this.UnSubscribeFromListenerPropertyChanged(tag, "Name");
                });
            }

            base.UnSubscribeFromListeners();
        }

        protected override void OnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // If raised over the variable raise an update over all Field properties since any change could affects the 
            // whole Field.
            if (sender == _variable)
                this.OnHomologousPropertyChanged(sender, e);

            if (sender is IAcfElementaryValue)
                this.RelayPropertyChanged(new PropertyChangedEventArgs( "InitialValue" ));

            if (sender is IAcfTag)
                this.RelayPropertyChanged(new PropertyChangedEventArgs("TagReferences"));

            // Only a Length change on a data type is relayed unchanged; other data type properties
            // go to the base handler alone.
            if (sender is IAcfDataType && e.PropertyName == "Length")
                this.RelayPropertyChanged(e);

            base.OnPropertyChanged(sender, e);
        }

        protected override void OnCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (sender is IAcfCollection<IAcfTag>)
            {
                // Update to allow compatibility for the special view (in the tag group item list box).
                this.NotifyPropertyChanged("Groups");

                // NewItems is preferred and OldItems is the fallback; Add subscribes to each tag's
                // Name, Remove and Reset unsubscribe, and other actions change no subscriptions.
                var items = e.NewItems ?? e.OldItems;

                if (items != null)
                {
                    switch (e.Action)
                    {
                        case NotifyCollectionChangedAction.Add:

                            foreach (var tag in items.OfType<INotifyPropertyChanged>())
                                this.SubscribeToListenerPropertyChanged(tag, "Name");

                            break;
                        case NotifyCollectionChangedAction.Remove:

                            foreach (var tag in items.OfType<INotifyPropertyChanged>())
                                this.UnSubscribeFromListenerPropertyChanged(tag, "Name");

                            break;
                        case NotifyCollectionChangedAction.Reset:

                            foreach (var tag in items.OfType<INotifyPropertyChanged>())
                                this.UnSubscribeFromListenerPropertyChanged(tag, "Name");

                            break;
                    }
                }
            }

            base.OnCollectionChanged(sender, e);
        }
        #endregion
	}
}
