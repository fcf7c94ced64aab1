/*
 * Wraps a root variable from the authoring model for the LCD display editor, exposing its name and
 * two settings, LCD display and communication access, each kept as a masked bit field in the
 * variable's user address. Assigning AamVariable hooks the element's PropertyChanged event and
 * recomputes cached editability flags; most later property changes refresh those flags again. Both
 * setters do nothing while the document is in Run status. When the document offers an LCD display
 * service, the LCD flag is written through it; otherwise the wrapper keeps the two bit fields
 * consistent itself and then refreshes the document's LCD display count.
 */
using ZalveLia.Acf.ComponentModel;
using ZalveLia.Acf;
using ZalveLia.Acf.Control;
using ZalveLia.ObviFen.Control.Common;
using ZalveLia.ObviFen.Control;
using ZalveLia.ObviFen.Workbench.LCDDisplay.Aam;
using ZalveLia.ObviFen.Workbench.LCDDisplay;
using ZalveLia.Workbench.Dictionary.GUI;

namespace ZalveLia.ObviFen.Workbench.LCDDisplay.Model
{
	/// <summary>
	/// Class that handles variables item
	/// </summary>
	public class VariableWrapper : VariableWrapperBase
	{
        /// <summary>
        /// These are the values written into the LcdDisplayMask field; LCDDisplay reads true only
        /// when the masked bits equal 4 or 12, and writing 0 turns it off.
        /// </summary>
        private const uint LcdNoAccessValue = 0u;
        private const uint LcdReadWriteValue = 4u;
        private const uint LcdReadOnlyValue = 12u;

        private Acf.Control.IAcfTypedElement _aamVariable;
        private Acf.Core.Authoring.IAcfCamProject _project;

        private bool _isDatatypeAllowEdit;
		private bool _isVariableReadOnly;
		private bool _isCommunicationAccessVisible;

        /// <summary>
        /// A root wrapper has no parent, so null goes to the base and Parent and Root are fixed.
        /// </summary>
        public VariableWrapper()
            : base(null)
        {

        }

		public override VariableWrapperBase Parent
		{
			get { return null; }
		}

		public override VariableWrapper Root
		{
			get { return this; }
		}

        /// <summary>
        /// The setter discards its value, so the name is always derived by GetNameCore.
        /// </summary>
        [System.ComponentModel.ReadOnly(false)]
		public override string Name
		{
			get
			{
				return GetNameCore();
			}
			set
			{
			}
		}

		/// <summary>
		/// Strips the enclosing non-variable element's full name and its dot, so program P with
		/// variable full name "P.a.b" yields "a.b", keeping nested member paths. Without a usable
		/// Viewpoint it falls back to the last dotted segment of FullName, so "P.x" gives "x".
		/// </summary>
		string GetNameCore()
		{
			// Get name of variable excluding its parent's fullname 
			var variableAccess = Viewpoint;
			if (variableAccess != null && !string.IsNullOrWhiteSpace(variableAccess.Name))
			{
				var parent = variableAccess as IAcfSymbolicElement; // Do not create issue between fullname of program and variable that have same extension.
				// Climbs past every variable ancestor, including the element itself, to reach the
				// first enclosing non-variable element.
				while (parent is IAcfVariable)
				{
					parent = parent.Parent as IAcfSymbolicElement;
				}
				if (parent != null)
				{
					var fullName = variableAccess.FullName;
                    var parentFullName = parent.FullName + ".";
					if (fullName.Length >= parentFullName.Length)
					{
						return fullName.Substring(parentFullName.Length);
					}
				}
				// Used when no such element exists or its prefix is longer than the variable's
				// full name.
				return variableAccess.Name;
			}
			else if (FullName != null)
			{
				var fullNameSplit = FullName.Split(new[] { '.' });
				if (fullNameSplit.Length > 0)
				{
					return fullNameSplit[fullNameSplit.Length - 1];
				}
			}
			return string.Empty;
		}

		public override bool LCDDisplay
		{
			get 
			{
                var v = AamVariable as IIsa5Variable;
                if (v != null)
				{
                    // Reads only the LCD bits of the user address; any value other than 4 or 12
                    // counts as off.
                    var lcdbits = v.GetMaskedUserAddress(LcdDisplayMask);
					return (lcdbits == LcdReadWriteValue) || (lcdbits == LcdReadOnlyValue);
				}
				return false;
			}

			set
			{
				if(Document.Status == OnlineStatus.Run)
				{
					return;
				}
					
				// IsLCDDisplayReadOnly applies the access and variable-kind rules before the write
				// is allowed.
				if(IsLCDDisplayReadOnly)
				{
					return;
				}

				SetLcdDisplayCore(value);
			}
		}

		/// <summary>
		/// Example with no service, dependency not overridden and access ReadOnly: value true
		/// writes 12. With the dependency overridden, true first forces ReadWrite, so 4 is written.
		/// </summary>
		void SetLcdDisplayCore(bool value)
		{
            var v = AamVariable as IIsa5Variable;
            if (v != null)
            {
                var lcdService = this.Document != null ? this.Document.LCDDisplayService : null;
                if (lcdService != null)
                {
                    lcdService.SetLCDDisplay(v, value);
                }
                else
                {
                    if (Document.IsCommunicationAccessDependencyOverriden)
                    {
                        if (value && this.CommunicationAccess != CommunicationAccessValues.ReadWrite)
                        {
                            // Goes through the CommunicationAccess setter, which also rewrites the
                            // LCD bits; the comparisons against the current access stop the two
                            // setters from calling each other again.
                            this.CommunicationAccess = CommunicationAccessValues.ReadWrite;
                        }
                        else if (!value && this.CommunicationAccess != CommunicationAccessValues.NoAccess)
                        {
                            this.CommunicationAccess = CommunicationAccessValues.NoAccess;
                        }
                    }
                    this.UpdateLCDDisplayToMatchCommunicationAccess(value);
                }
            }
			// Runs even when the variable is not an IIsa5Variable, so the count is refreshed after
			// every attempted change.
			if(Document != null)
			{
				Document.UpdateNbLCDDisplay();
			}
		}

		public override CommunicationAccessValues CommunicationAccess
		{
			get
			{
                var v = AamVariable as IIsa5Variable;
                if (v != null)
                {
                    var lcdbits = v.GetMaskedUserAddress(CommunicationAccessMask);
                    // The raw masked bits are cast directly to the enum, so the stored values must
                    // match its members.
                    return (Model.CommunicationAccessValues)lcdbits;
				}
				return CommunicationAccessValues.NoAccess;
			}
			set
			{
				if(Document.Status == OnlineStatus.Run)
				{
					return;
				}
                var v = AamVariable as IIsa5Variable;
                if (v != null)
                {
                    // With an LCD display service present, the access bits are left untouched and
                    // only the count below is refreshed.
                    if (Document == null || this.Document.LCDDisplayService == null)
                    {
                        v.SetMaskedUserAddress(CommunicationAccessMask, (uint)value);
                        if (value == Model.CommunicationAccessValues.NoAccess)
                        {
                            // Dropping to NoAccess also clears the LCD bits.
                            this.SetLcdDisplayCore(false);
                        }
                        else
                        {
                            // Re-encodes the current LCD state for the new access; an LCD on at
                            // ReadWrite (4) becomes 12 when access changes to ReadOnly.
                            this.UpdateLCDDisplayToMatchCommunicationAccess(this.LCDDisplay);
                        }
                    }
				}

				if(Document != null)
				{
					Document.UpdateNbLCDDisplay();
				}
			}
		}

        /// <summary>
        /// An LCD that is on is stored as 4 for ReadWrite, 12 for ReadOnly and 0 for any other
        /// access; an LCD that is off is always stored as 0.
        /// </summary>
        void UpdateLCDDisplayToMatchCommunicationAccess(bool isLCDDisplay)
        {
            var v = AamVariable as IIsa5Variable;
            if (v != null)
            {
                uint lcdvalue;
                if (isLCDDisplay)
                {
                    if (this.CommunicationAccess == CommunicationAccessValues.ReadWrite)
                    {
                        lcdvalue = LcdReadWriteValue;
                    }
                    else if (this.CommunicationAccess == CommunicationAccessValues.ReadOnly)
                    {
                        lcdvalue = LcdReadOnlyValue;
                    }
                    else
                    {
                        lcdvalue = LcdNoAccessValue;
                    }
                }
                else
                {
                    lcdvalue = LcdNoAccessValue;
                }
                v.SetMaskedUserAddress(LcdDisplayMask, lcdvalue);
            }
        }

		/// <summary>
		/// Locked while access is NoAccess unless the document overrides that dependency. An LCD
		/// that is already on stays editable so it can be switched off.
		/// </summary>
		public override bool IsLCDDisplayReadOnly
		{
			get
			{
				if(!Document.IsCommunicationAccessDependencyOverriden && CommunicationAccess == Model.CommunicationAccessValues.NoAccess)
				{
					return true;
				}
				else
				{
					if(LCDDisplay)
					{
						return false;
					}
					return IsVariableReadOnly();
				}
			}
		}

		public override bool IsCommunicationAccesEditable
		{
			get
			{
				return IsVariableCommunicationAccessVisible();
			}
		}

		/// <summary>
		/// Results are cached for IsLCDVisible and IsCommunicationAccessVisible. The data type
		/// check must come first, because IsVariableCommunicationAccessVisible reads it. A
		/// non-IIsa5Variable leaves the earlier values in place.
		/// </summary>
		void ResetFlags()
		{
            var var = AamVariable as IIsa5Variable;
            if (var != null)
			{
				// Axis and motion diagnostic types never get an editable communication access.
				// A missing DataType does not allow edits.
				_isDatatypeAllowEdit = AamVariable.DataType != null && !string.Equals(AamVariable.DataType.Name, "AXIS_REF", System.StringComparison.OrdinalIgnoreCase) && !string.Equals(AamVariable.DataType.Name, "MOTION_DIAG", System.StringComparison.OrdinalIgnoreCase);
				_isVariableReadOnly = IsVariableReadOnly();
				_isCommunicationAccessVisible = IsVariableCommunicationAccessVisible();
			}
		}

		/// <summary>
		/// User system variables and any kind outside the listed ones are read-only. For listed
		/// kinds, the variable is read-only when not modifiable, when it has no type or a complex
		/// type, or when it is a constant of any kind except Private.
		/// </summary>
		bool IsVariableReadOnly()
		{
			var var = AamVariable as IIsa5Variable;
			if(var != null)
			{
                if (var.Category == Isa5VariableCategories.UserSystemVariable)
                {
                    return true;
                }
				// The kinds a resource's own variables have; their read/write access is in AccessRights, not in the kind.
				switch(var.Kind)
				{
					case AcfVariableKind.Private:
					case AcfVariableKind.Var:
					case AcfVariableKind.Input:
					case AcfVariableKind.InOut:
					case AcfVariableKind.VarDirectlyRepresented:
					{
						//If Input
						if((var.Status & AcfElementStatus.Modifiable) != AcfElementStatus.Modifiable)
						{
							return true;
						}
						//Do not allow structure because structure cannot be displayed
						if(AamVariable.DataType == null || AamVariable.DataType.IsComplexType)
						{
							return true;
						}

						//Do not allow constant because no need
						var accessModifier = AcfAttributesUtility.GetElementModifier(var.Attributes);
						if(accessModifier == AcfUserAccessModifier.Constant)
						{
							if(var.Kind != AcfVariableKind.Private)
							{
								return true;
							}
						}
					} break;
					default:
						return true;
				}
			}
			return false;
		}

        /// <summary>
        /// Returns true when the element is not an IIsa5Variable. Proxies to resource interrupts
        /// and user system variables are hidden. For listed kinds, the variable must be modifiable
        /// and have a data type the cached check allows.
        /// </summary>
        public bool IsVariableCommunicationAccessVisible()
        {
            var var = AamVariable as IIsa5Variable;
            IIsa5Proxy proxy = var as IIsa5Proxy;
            if (var != null)
            {
                if (var.Category == Isa5VariableCategories.UserSystemVariable ||
                    proxy != null && proxy.Remote is IIsa5ResourceInterrupt)
                {
                    return false;
                }
                switch (var.Kind)
                {
                    case AcfVariableKind.Private:
                    case AcfVariableKind.Var:
                    case AcfVariableKind.Input:
                    case AcfVariableKind.InOut:
                    case AcfVariableKind.VarDirectlyRepresented:
                        {
                            //If Input
                            if ((var.Status & AcfElementStatus.Modifiable) != AcfElementStatus.Modifiable)
                            {
                                return false;
                            }
                            if (AamVariable.DataType == null || !_isDatatypeAllowEdit)
                            {
                                return false;
                            }
                        }
                        break;
                    default:
                        return false;
                }
            }
            return true;
        }

		/// <summary>
		/// Uses the flag cached by ResetFlags rather than recomputing it.
		/// </summary>
		public bool IsLCDVisible
		{
			get 
			{ 
				return !_isVariableReadOnly;				
			}
		}

		public bool IsCommunicationAccessVisible
		{
			get	
			{ 
				return _isCommunicationAccessVisible;				
			}
		}

        [System.ComponentModel.Browsable(false)]
        public ZalveLia.Acf.Core.Authoring.IAcfCamProject Project
        {
            get { return this._project; }
            set
            {
                this._project = value;
            }
        }

        public override Acf.Control.IAcfTypedElement AamVariable
        {
            get { return this._aamVariable; }
            set
            {
                // The reference check prevents a second subscription to the same element.
                if (!object.ReferenceEquals(this._aamVariable, value))
                {
                    if (this._aamVariable != null)
                    {
                        // Detaches from the previous element so it no longer drives this wrapper.
                        this._aamVariable.PropertyChanged -= this.AamVariable_PropertyChanged;
                    }
                    this._aamVariable = value;
                    this.ResetFlags();
                    if (this._aamVariable != null)
                    {
                        this._aamVariable.PropertyChanged += this.AamVariable_PropertyChanged;
                    }
                }
            }
        }
		private void AamVariable_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
		{
			// A type or dimension change rebuilds the child wrappers through the base's
			// ResetVariables.
			if ((e.PropertyName == "DataType") || (e.PropertyName == "Dimension"))
			{
			    this.ResetVariables(false);
			}
            if (e.PropertyName == "Parent")
            {
                // A null parent means the element was removed from its owner but not yet disposed,
                // so the wrapper collapses and releases it now.
                if (this.AamVariable != null && this.AamVariable.Parent == null)
                {
                    //_aamVariable variable will soon be disposed but has not been disposed yet. 
                    this.RaiseNeedCollapse();
                    this.Unload(true);
                    // Returning here skips ResetFlags on an element that has just been detached.
                    return;
                }
            }
            else
            {
                this.ResetFlags();
            }
		}

		/// <summary>
		/// Clearing AamVariable unsubscribes from the element's events through its setter.
		/// </summary>
		public void Unload(bool isRemoving = true)
		{
			this.Tag = null;
			this.Document = null;
			this.FreeWrappers(isRemoving);
			this.AamVariable = null;
			this.Viewpoint = null;
		}

        
        /// <summary>
        /// Returns an empty string when the element is null or not symbolic; GetNameCore then
        /// yields an empty name.
        /// </summary>
        public override string FullName
        {
			get
			{        
                var variable = AamVariable as IAcfSymbolicElement;
				if(variable != null)
				{
                    return variable.FullName; 
				}
				else
				{
					return "";
				}
			}
		}


    }
}
