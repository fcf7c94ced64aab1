/*
 * Presents one field of a structured, array or function-block variable as a variable in its own
 * right. Name, comment, status, data type and attributes come from the wrapped field, while alias
 * and access rights come from the owning variable, and names are built from the parent field's
 * name. Wiring is not stored per sub-field: reads and writes go to the parent's complex wiring at
 * this field's index. When the parent is itself a sub-field, its own Wiring does the same, so the
 * call climbs the chain. Retain state is read from and written to RetainFlags, and each change is
 * announced to every variable ancestor.
 */
namespace ZalveLia.ObviFen.Viewpoints.Dictionary
{
  using ZalveLia.Acf;
  using ZalveLia.Acf.Control;
  using ZalveLia.Acf.Control.Iec61131;
  using ZalveLia.Acf.Core.Authoring;
  using ZalveLia.ObviFen.Aam.Util;
  using ZalveLia.ObviFen.Control;
  using ZalveLia.ObviFen.Viewpoints.Dictionary.Collections;
  using System;
  using System.Collections.Generic;
  using System.ComponentModel;
  using System.Linq;

  public abstract class VariableSubFieldModelBase : VariableFieldModel, ICustomTypeDescriptor
  {
    #region Fields
    /// <summary>
    /// The wrapped field. Only the protected constructor sets it; the parameterless constructor
    /// leaves it null.
    /// </summary>
    private readonly IAcfField _field;
    #endregion

    public VariableSubFieldModelBase()
      : base()
    {
    }

    /// <summary>
    /// The field is stored before the subscription, because OnPropertyChanged filters events by
    /// comparing the sender with _field.
    /// </summary>
    protected VariableSubFieldModelBase(IIsa5Variable variable, VariableFieldModel parent, IAcfField field)
      : base(variable)
    {
      _field = field;
      this.SubscribeToListenerPropertyChanged(_field, null);
      this.InitializeParent(parent);
    }

    #region Overriden Methods

    #region VariableSubFieldModelBase

    #region AcfVariableBase
    /// <summary>
    /// Returns the field's attributes only when the field implements IAcfAttributes, otherwise 0.
    /// Assignments are discarded.
    /// </summary>
    [Browsable(false)]
    public override int Attributes
    {
      get
      {
        var attrs = _field as IAcfAttributes;
        if (attrs != null)
        {
          return attrs.Attributes;
        }

        return default(int);
      }

      set { }
    }

    /// <summary>
    /// Releases the field subscription made in the constructor before the base releases its own
    /// listeners.
    /// </summary>
    protected override void UnSubscribeFromListeners()
    {
      UnSubscribeFromListenerPropertyChanged(_field, null);
      base.UnSubscribeFromListeners();
    }

    /// <summary>
    /// A parent named "Motor" with field "Speed" gives "Motor.Speed". For array fields the two
    /// parts are joined with no dot. Renaming always throws.
    /// </summary>
    [ReadOnly(true)]
    public override string Name
    {
      get
      {
        return String.Format(IsArrayField ? "{0}{1}" : "{0}.{1}", ParentField.Name, _field.Name);
      }
      set
      {
        throw new InvalidOperationException();
      }
    }

    [Browsable(false)]
    public override string FullName
    {
      get
      {
        return String.Format(IsArrayField ? "{0}{1}" : "{0}.{1}",
               ParentField.FullName, _field.Name);
      }
    }

    /// <summary>
    /// Reads the owning variable's alias. The setter ignores the value and only raises a change
    /// notification.
    /// </summary>
    [ReadOnly(true)]
    public override string Alias
    {
      get { return _variable.Alias; }
      set { NotifyPropertyChanged("Alias"); }
    }

    [ReadOnly(true)]
    public override IAcfDataType DataType
    {
      get { return this.FieldDataType; }
      set { this.FieldDataType = value; }
    }

    /// <summary>
    /// A sub-field never reports a dimension, and setting one throws NotSupportedException.
    /// </summary>
    [ReadOnly(true)]
    public override string Dimension
    {
      get { return String.Empty; }
      set { throw new NotSupportedException(); }
    }

    [ReadOnly(true)]
    public override string TextDataType
    {
      get { return base.TextDataType; }
      set { base.TextDataType = value; }
    }

    /// <summary>
    /// The value comes from the parent's complex wiring at this field's index. A deleted sub-field
    /// reads as empty.
    /// </summary>
    public override string Wiring
    {
      get 
      {
        if (!IsDeleted())
        {
          return GetRealValue();
        }
        return string.Empty;
      }
      set
      {
        if (!IsDeleted())
        {
          // The setter returns silently in four cases: the index is -1, the core variable is not a
          // wire-complex symbol, there is no parent, or the parent has neither a dimension nor a
          // complex type. GetRealValue uses the same guards.
          int iArrayIndex = ((IAcfField)this).Index;
          if (iArrayIndex == -1)
          {
            return;
          }
          IIsa5WireComplexSymbol symbol = this.CoreVariable as IIsa5WireComplexSymbol;
          if (symbol == null || ParentField == null || !ParentField.HasDimension && !ParentField.DataType.IsComplexType)
          {
            return;
          }

          IAcfValue acfvalue = null;          
          // For a complex type, the body value is built from the new text and the data type's
          // fields. Otherwise both values are trimmed: an old " A " is unwired as "A" and a new
          // "B" is wired, and either step is skipped when its value is empty.
          if (this.DataType.IsComplexType)
          {            
            acfvalue = symbol.CreateComplexWiringBodyValue(value, ((IAcfFieldCollectionProvider)this.DataType).Fields);
          }
          else
          {
            string newVar = value.Trim();
            string oldVar = GetRealValue();
            oldVar = oldVar.Trim();
            if (!String.IsNullOrEmpty(oldVar))
            {
              symbol.UnWireComplexVar(oldVar);
            }
            if (!String.IsNullOrEmpty(newVar))
            {
              symbol.WireComplexVar(newVar);
            }
            acfvalue = symbol.CreateSimpleWiringBodyValue(value, this.DataType);
          }

          // Hands the value to the parent at this index. A sub-field parent assigns its own Wiring
          // in turn, which recurses upward until a VariableFieldBase stores it. The symbol is
          // notified only after this.
          if (ParentField is VariableFieldBase)
          {
            ((VariableFieldBase)ParentField).SetComplexWiring(iArrayIndex, acfvalue);
          }
          else if (ParentField is VariableSubFieldModelBase)
          {
            ((VariableSubFieldModelBase)ParentField).SetComplexWiring(iArrayIndex, acfvalue, symbol);
          }
          symbol.NotifyComplexWiring();
        }
      }
    }

    public override AcfReadWriteAccess Attribute
    {
      get { return _variable.AccessRights; }
      set { }
    }

    protected override string GetCommentCore()
    {
      return _field.Comment;
    }

    /// <summary>
    /// A null comment is stored as an empty string. Comments on function-block fields cannot be set
    /// and throw InvalidOperationException.
    /// </summary>
    protected override void SetCommentCore(string comment)
    {
      if (!IsFunctionBlockField)
      {
        if (comment == null)
        {
          comment = String.Empty;
        }
        _field.Comment = comment;
      }
      else
      {
        throw new InvalidOperationException();
      }
    }

    public override string StringSize
    {
      get
      {
        // Array fields whose field type is a string report that string's length. Every other case
        // falls back to GenericStringSize.
        if (IsArrayField && _field.DataType is IAcfStringType)
        {
          return ((IAcfStringType)_field.DataType).Length.ToString();
        }
        return this.GenericStringSize();
      }
      set
      {
      }
    }
    #endregion

    /// <summary>
    /// The getter starts at false and stays false when RetainFlags is null or an elementary value
    /// fails to parse as an IEC 61131 bool. For a complex value, all entries true gives true, all
    /// false gives false, and a mix gives null (indeterminate). Empty flags defer to the parent
    /// variable, which counts only if it reports true, or else to whether the core variable's
    /// modifier is Retain.
    /// </summary>
    public override bool? IsRetained
    {
      get
      {
        bool? result = default(bool?);
        result = new bool?(false);
        bool boResult = false;
        var fFlags = RetainFlags;
        if (fFlags != null)
        {
          String fFlagsString = fFlags.ToString();
          if (fFlags is IAcfComplexValue)
          {
            bool boBodyEqual = false;
            bool boBodyDiff = false;
            if (String.IsNullOrEmpty(fFlagsString) || 
              (boBodyEqual = AcfComplexBodyValue.AreAllEqual(
                              RetainFlags, true, true, StringComparison.InvariantCultureIgnoreCase)) ||
              (boBodyDiff = AcfComplexBodyValue.AreAllEqual(
                              RetainFlags, false, true, StringComparison.InvariantCultureIgnoreCase)))
            {
              if (boBodyEqual)
              {
                result = new bool?(true);
              }
              else
              {
                if (boBodyDiff)
                {
                  result = new bool?(false);
                }
                else
                {
                  VariableFieldModel parentVarField = this.Parent as VariableFieldModel;
                  if (parentVarField != null)
                  {
                    bool? aBool = parentVarField.IsRetained;
                    result = new bool?(aBool.GetValueOrDefault() == true && aBool.HasValue);
                    return result;
                  }
                  result = new bool?(CoreVariable.Modifier == AcfVariableModifier.Retain);
                }
              }
            }
            else
            {
              result = default(bool?);
            }
          }
          else
          {
            if (Iec61131Bool.TryParse(fFlagsString, out boResult))
            {
              result = new bool?(boResult);
            }
          }
        }
        return result;
      }
      set
      {
        // Does nothing without a field data type, and treats null as true. Writes happen only when
        // RetainFlags is elementary: complex bodies are changed entry by entry, while simple ones
        // get "True" or "False".
        if (this.FieldDataType == null)
        {
          return;
        }
        if (!value.HasValue)
        {
          value = new bool?(true);
        }
        var retainFlags = RetainFlags as IAcfElementaryValue;
        if (retainFlags != null)
        {
          var complexValue = retainFlags as IAcfComplexValue;
          if (complexValue != null)
          {
            AcfComplexBodyValue.ChangeAll(complexValue, value);
            SimulateNotifyPropertyChangedForFields("IsRetained");
            SimulateNotifyPropertyChangedForFields("RetainFlags");
          }
          else
          {
            retainFlags.StringValue = value.ToString();
          }

          NotifyPropertyChanged("IsRetained");
          NotifyPropertyChanged("RetainFlags");

          // Walks up the parents while each one is both an AcfNotifyChange and an IAcfVariable, so
          // aggregated retain displays refresh.
          var parent = this.Parent as AcfNotifyChange;
          while (parent != null && parent is IAcfVariable)
          {
            parent.SimulateNotifyPropertyChanged("IsRetained");
            parent.SimulateNotifyPropertyChanged("RetainFlags");
            parent = ((IAcfVariable)parent as IAcfVariable).Parent as AcfNotifyChange;
          }         

          // True always sets the core modifier to Retain. False clears it to None only when the
          // symbol's retain flags are empty or all false, so a variable stays Retain while any
          // sibling field is still retained.
          if (value == true && value.HasValue)
          {
            CoreVariable.Modifier = AcfVariableModifier.Retain;
            return;
          }

          if (value == false && value.HasValue)
          {
            var coreVarAsSymbol = this.CoreVariable as IIsa5Symbol;
            if (coreVarAsSymbol != null)
            {
              if (String.IsNullOrEmpty(coreVarAsSymbol.RetainFlags.ToString()) || AcfComplexBodyValue.AreAllEqual(coreVarAsSymbol.RetainFlags, value,
                true, StringComparison.InvariantCultureIgnoreCase))
              {
                CoreVariable.Modifier = AcfVariableModifier.None;
              }
            }
          }
        }
      }
    }
    #region VariableFieldModel
    /// <summary>
    /// A function-block field takes its kind from the matching block variable. It falls back to the
    /// parent's kind when no match is found, as do all other fields.
    /// </summary>
    public override AcfVariableKind Kind
    {
      get 
      {
        if (this.IsFunctionBlockField)
        {
          var fbVariable = GetFunctionBlockVariable();
          if (fbVariable == null)
          {
            return ParentField.Kind;
          }
          return fbVariable.Kind;
        }
        else
        {
          return ParentField.Kind;
        }        
      }
      set { }
    }
    /// <summary>
    /// Goes straight to the wrapped field, so setting DataType changes the field's type.
    /// </summary>
    protected override IAcfDataType FieldDataType
    {
      get { return _field.DataType; }
      set { _field.DataType = value; }
    }
    #endregion    
    #endregion

    #endregion

    #region New Methods
    /// <summary>
    /// Returns empty unless the data type is complex and the index is within its field count; with
    /// three fields, index 3 gives empty. The symbol extracts the entry from this sub-field's own
    /// Wiring, which itself reads from the parent.
    /// </summary>
    public string GetComplexWiring(int iIndex, IIsa5WireComplexSymbol symbol)
    {
      if (!this.DataType.IsComplexType)
      {
        return string.Empty;
      }
      var fields = ((IAcfFieldCollectionProvider)this.DataType).Fields;
      if (fields == null || iIndex < 0 || iIndex >= ((ICollection<IAcfField>)fields).Count)
      {
        return string.Empty;
      }
      return symbol.GetComplexWiring(iIndex, Wiring, fields);
    }

    /// <summary>
    /// Uses the same guards as GetComplexWiring. Assigning Wiring runs the setter above, which
    /// pushes the merged value on to this field's parent.
    /// </summary>
    public void SetComplexWiring(int iIndex, IAcfValue value, IIsa5WireComplexSymbol symbol)
    {
      if (!this.DataType.IsComplexType)
      {
        return;
      }
      var fields = ((IAcfFieldCollectionProvider)this.DataType).Fields;
      if (fields == null || iIndex < 0 || iIndex >= ((ICollection<IAcfField>)fields).Count)
      {
        return;
      }
      Wiring = symbol.SetComplexWiring(iIndex, Wiring, value, fields);
    }

    /// <summary>
    /// Each of the three flags tests the runtime type of the wrapped field.
    /// </summary>
    public bool IsArrayField
    {
      get
      {
        return (ArrayField != null);
      }
    }
    public bool IsStructureField
    {
      get
      {
        return (StructureField != null);
      }
    }

    public bool IsFunctionBlockField
    {
      get
      {
        return (FunctionBlockField != null);
      }
    }
    protected IIsa5ArrayField ArrayField
    {
      get
      {
        return _field as IIsa5ArrayField;
      }
    }
    protected IIsa5StructureField StructureField
    {
      get
      {
        return _field as IIsa5StructureField;
      }
    }
    protected IIsa5FunctionBlockField FunctionBlockField
    {
      get
      {
        return _field as IIsa5FunctionBlockField;
      }
    }
    /// <summary>
    /// The Aam viewpoint exposes the raw wrapped field instead of this model.
    /// </summary>
    protected override object GetViewpointCore(Guid viewpoint)
    {
      if (viewpoint == AcfViewpoint.Aam)
      {
        return _field;
      }

      return base.GetViewpointCore(viewpoint);
    }

    /// <summary>
    /// Looks up the variable named like the field in the parent's type. If that variable is Temp
    /// and Protected and this sub-field has no initial value of its own, the variable's initial
    /// value is used: own "" with a default of "5" gives "5", while own "3" gives "3".
    /// </summary>
    public override string TextInitialValue
    {
      get
      {
        var isFbTypeWithDefaultValue = false;
        var theInitialValue = string.Empty;
        if (this.Parent is IAcfTypedElement)
        {
          var fbType = ((IAcfTypedElement)this.Parent).DataType as IAcfVariableCollectionProvider;
          var fbVariable = fbType == null ? null : fbType.Variables.FirstOrDefault(param => param.Name == _field.Name);
          isFbTypeWithDefaultValue = fbVariable != null && fbVariable.Kind == AcfVariableKind.Temp && ((fbVariable.Status & AcfElementStatus.Protected) == AcfElementStatus.Protected);
          theInitialValue = fbVariable != null && isFbTypeWithDefaultValue != false ? fbVariable.InitialValue.ToString() : string.Empty;
        }

        var theSubFieldInitialValue = base.TextInitialValue;
        return !String.IsNullOrEmpty(theSubFieldInitialValue) || !isFbTypeWithDefaultValue ? theSubFieldInitialValue : theInitialValue;
      }

      set
      {
        base.TextInitialValue = value;
      }
    }

    /// <summary>
    /// Status comes from the wrapped field, not from the owning variable.
    /// </summary>
    protected override AcfElementStatus GetElementStatus()
    {
      return _field.Status;
    }

    /// <summary>
    /// With at least one field, protected variables of the first field's parent type are listed as
    /// "Parent.Variable". Otherwise, or when the parent is not a typed named part, the base list is
    /// used.
    /// </summary>
    protected override IEnumerable<string> GetHiddenVariables()
    {
      var fields = this.GetFields();
      if (fields.Any())
      {
        var firstField = fields.FirstOrDefault();
        var acfVariableProvider = firstField != null && firstField.Parent is IAcfTypedElement ? (((IAcfTypedElement)firstField.Parent).DataType as IAcfVariableCollectionProvider) : null;
        
        if (acfVariableProvider != null && firstField.Parent is IAcfNamedPart)
        {
          return acfVariableProvider.Variables
            .Where(variable => variable != null && (variable.Status & AcfElementStatus.Protected) == AcfElementStatus.Protected)
            .Select(variable => ((IAcfNamedPart)firstField.Parent).Name + "." + ((IAcfNamedPart)variable).Name);
        }
      }

      return base.GetHiddenVariables();
    }
    #endregion

    #region Private Methods
    /// <summary>
    /// Reads this index's entry from the parent, using the same guards as the Wiring setter. A
    /// sub-field parent recurses through its own Wiring.
    /// </summary>
    private string GetRealValue()
    {
      int iArrayIndex = ((IAcfField)this).Index;
      if (iArrayIndex == -1)
      {
        return string.Empty;
      }
      IIsa5WireComplexSymbol symbol = this.CoreVariable as IIsa5WireComplexSymbol;
      if (symbol == null || ParentField == null || !ParentField.HasDimension && !ParentField.DataType.IsComplexType)
      {
        return string.Empty;
      }

      string realValue = string.Empty;
      if (ParentField is VariableFieldBase)
      {
        realValue = ((VariableFieldBase)ParentField).GetComplexWiring(iArrayIndex);
      }
      else if (ParentField is VariableSubFieldModelBase)
      {
        realValue = ((VariableSubFieldModelBase)ParentField).GetComplexWiring(iArrayIndex, symbol);
      }
      return realValue;
    }

    private string GenericStringSize()
    {
      // Uses a direct string type, or the element type of an array of strings; any other type
      // gives empty.
      var stringType = this.DataType.StandardDataType == AcfStandardDataType.String ? this.DataType as IAcfStringType :
                       this.DataType is IAcfArrayType ? ((IAcfArrayType)this.DataType).ElementDataType as IAcfStringType : null;

      if (stringType != null)
      {
        return stringType.Length.ToString();
      }
      return String.Empty;
    }

    /// <summary>
    /// Indexes the block's variables by the field's index and accepts the result only if the names
    /// match ordinally. A stale index therefore gives null rather than the wrong variable. The
    /// field's parent must be a POU instance type, because the cast throws otherwise.
    /// </summary>
    private IAcfVariable GetFunctionBlockVariable()
    {
      if (this.IsFunctionBlockField)
      {
        if (_field.Index == -1)
        {
          return null;
        }
        
        var parent = (IAcfPouInstanceType)_field.Parent;
        if (parent == null)
        {
          return null;
        }

        var pou = (IAcfFunctionBlock)parent.Pou;
        var boolIsParent = (
          _field.Index < pou.Variables.Count
          && pou.Variables[_field.Index].Name.Equals(_field.Name, StringComparison.Ordinal)
          );
        if (boolIsParent)
        {
          return pou.Variables[_field.Index];
        }
        return null;
      }
      return null;
    }

    /// <summary>
    /// Only events raised by the wrapped field are forwarded; all others are ignored.
    /// </summary>
    protected override void OnPropertyChanged(object sender, PropertyChangedEventArgs e)
    {
      if (sender == _field)
      {
        OnHomologousPropertyChanged(sender, e);
      }
    }
    #endregion
  }
}
