using System;
using System.Diagnostics;
using System.Security;
using System.Security.Permissions;
using ZalveLia.Acf;

namespace ZalveLia.Acf.Core.Rights
{
    /// <summary>
    /// Access level for one feature. An instance is either final (FinalPermission is itself and it
    /// owns the event) or local (bound to a final permission that holds the effective value).
    /// </summary>
    [DebuggerDisplay("{Id} - {FeaturePermissionAccess}")]
    [Serializable]
    sealed class AcfFeaturePermission : IAcfFeaturePermission, INotifyFeaturePermissionAccessChanged
    {
        #region Private Fields
        
        /// <summary>
        /// Effective access level. Intersect, Union and IsSubsetOf compare it as an int, so enum
        /// order must run from least to most access.
        /// </summary>
        private AcfFeaturePermissionAccess _flags;
        /// <summary>
        /// Set when the value came from PermissionState.Unrestricted or an Unrestricted XML
        /// attribute; it makes ToXml write Unrestricted instead of Flags.
        /// </summary>
        private bool _specifiedAsUnrestricted;

        //this is used to persist the permission in order to allow and deny
        //if the method is used outside the permissionadapter the security runtime 
        //never calls demand on this permissions and if the user wants to manually call this
        //permission then this permissions are the ones needed to be managed by him.
        private readonly PermissionSet _seDeny;
        private readonly PermissionSet _seDemanded;

        #endregion

        #region Constructors

        /// <summary>
        /// Both permission sets are filled before the state is applied, because the setter may
        /// raise a SecurityException that uses them.
        /// </summary>
        internal AcfFeaturePermission(PermissionState state)
        {
            _seDeny = new PermissionSet(PermissionState.None);
            _seDemanded = new PermissionSet(PermissionState.Unrestricted);
            // Here Parent and FinalPermission are still null, so IsFinal is false and the setter
            // only stores the value locally. With no final permission, a change is not passed on.
            FeaturePermissionState = state;
        }

        internal AcfFeaturePermission(AcfFeaturePermissionAccess state)
        {
            _seDeny = new PermissionSet(PermissionState.None);
            _seDemanded = new PermissionSet(PermissionState.Unrestricted);
            FeaturePermissionAccess = state;
        }

        /// <summary>
        /// Local permission: the effective value and the event live on finalPermission, and Parent
        /// handles notification.
        /// </summary>
        internal AcfFeaturePermission(IAcfId id, AcfGlobalFeatureMatrixImplementation parent, IAcfFeaturePermission finalPermission)
        {
            _seDeny = new PermissionSet(PermissionState.None);
            _seDemanded = new PermissionSet(PermissionState.Unrestricted);

            Id = id;
            Parent = parent;
            FinalPermission = finalPermission;
        }

        /// <summary>
        /// Final permission: it points to itself, so setting access goes through
        /// Parent.ComputeFinalPermission and it raises the change event itself.
        /// </summary>
        internal AcfFeaturePermission(IAcfId id, AcfGlobalFeatureMatrixImplementation parent)
        {
            _seDeny = new PermissionSet(PermissionState.None);
            _seDemanded = new PermissionSet(PermissionState.Unrestricted);

            Id = id;
            Parent = parent;
            FinalPermission = this;
        }

        /// <summary>
        /// Without a Parent this can never be final unless finalPermission is itself, since the
        /// final path calls Parent.
        /// </summary>
        internal AcfFeaturePermission(IAcfId id, IAcfFeaturePermission finalPermission)
        {
            _seDeny = new PermissionSet(PermissionState.None);
            _seDemanded = new PermissionSet(PermissionState.Unrestricted);

            Id = id;
            Parent = null;
            FinalPermission = finalPermission;
        }

        #endregion

        #region IPermission Members

        /// <summary>
        /// Indicates whether the permission is unrestricted.
        /// </summary>
        /// <returns>
        /// true if the state of the permission is unrestricted; otherwise, false.
        /// </returns>
        public bool IsUnrestricted()
        {
            // Unrestricted means ReadWrite access, whether or not it was declared as unrestricted.
            return FeaturePermissionAccess == AcfFeaturePermissionAccess.ReadWrite;
        }

        /// <summary>
        /// Creates and returns an identical copy of the current permission.
        /// </summary>
        /// <returns>
        /// A copy of the current permission.
        /// </returns>
        public object Clone()
        {
            // Shallow copy: the copy shares Id, Parent, FinalPermission and the two permission
            // sets. Event handlers are copied as well.
            object result = MemberwiseClone();
            return result;
        }

        /// <summary>
        /// Creates a permission that is the intersection of the current permission and the specified permission.
        /// </summary>
        /// <param name="target">A permission to intersect with the current permission. It must be of the same type as the current permission.</param>
        /// <returns>
        /// A new permission that represents the intersection of the current permission and the specified permission; otherwise, null.
        /// </returns>
        public System.Security.IPermission Intersect(System.Security.IPermission target)
        {
            if (target == null)
            {
                return null;
            }

            var targetAndCheck = VerifyTypeMatch(target);
            // Both sides must be declared unrestricted. A single unrestricted side falls through
            // to the flag minimum, which gives the other side's level.
            if (_specifiedAsUnrestricted && targetAndCheck._specifiedAsUnrestricted)
            {
                return Clone(true, AcfFeaturePermissionAccess.ReadWrite);
            }

            // Take intersection based on the least powerful stream flags.
            var result = (AcfFeaturePermissionAccess)Math.Min((int)_flags, (int)targetAndCheck._flags);

            // Reset _specifiedAsUnrestricted here to avoid Clone call getting ignored and incurring 
            // additional cost of creating a new object
            return Clone(false, result);
        }

        /// <summary>
        /// Determines whether the current permission is a subset of the specified permission.
        /// </summary>
        /// <param name="target">A permission that is to be tested for the subset relationship. This permission must be of the same type as the current permission.</param>
        /// <returns>
        /// true if the current permission is a subset of the specified permission; otherwise, false.
        /// </returns>
        public bool IsSubsetOf(System.Security.IPermission target)
        {
            if (target == null)
            {
                // With a null target only NoAccess counts as a subset.
                return _flags == AcfFeaturePermissionAccess.NoAccess;
            }

            AcfFeaturePermission targetAndCheck = VerifyTypeMatch(target);
            // Example: Read (lower) against ReadWrite gives true. The order of the enum values
            // decides the result.
            return (int)_flags <= (int)targetAndCheck._flags;
        }

        /// <summary>
        ///Makes a copy of the actual permission.
        /// </summary>
        /// <returns>
        /// A copy of the current permission.
        /// </returns>
        public System.Security.IPermission Copy()
        {
            return Clone() as System.Security.IPermission;
        }


        /// <summary>
        /// Creates a new permission that is the union of the current permission and the specified permission.
        /// </summary>
        /// <param name="target">A permission to combine with the current permission. It must be of the same type as the current permission.</param>
        /// <returns>
        /// A new permission that represents the union of the current permission and the specified permission.
        /// </returns>
        /// <exception cref="T:System.ArgumentException">
        /// The <paramref name="target"/> parameter is not null and is not the same type as the current permission.
        /// </exception>
        public System.Security.IPermission Union(System.Security.IPermission target)
        {
            if (target == null)
            {
                return Copy();
            }

            AcfFeaturePermission targetAndCheck = VerifyTypeMatch(target);
            // Unlike Intersect, one unrestricted side is enough to make the union unrestricted.
            if (_specifiedAsUnrestricted || targetAndCheck._specifiedAsUnrestricted)
            {
                return Clone(true, AcfFeaturePermissionAccess.ReadWrite);
            }

            // Take combination based on more powerful stream flags.
            return Clone(false, (AcfFeaturePermissionAccess)Math.Max((int)_flags, (int)targetAndCheck._flags));
        }

        /// <summary>
        /// Determines at run time whether all callers higher in the call stack have been granted the current permission.
        /// </summary>
        /// <exception cref="T:System.Security.SecurityException">
        /// A caller higher in the call stack does not have the permission to access the feature. 
        /// </exception>
        public void Demand()
        {
            // Passes while the local level is at most the final level, for example a local None
            // against a final Read. The two sets are handed to the exception only for reporting.
            if (!IsSubsetOf(FinalPermission))
            {
                throw new SecurityException(Globalization.Rights.SecurityException,
                    _seDeny, null, typeof(AcfFeaturePermission).GetMethod("Demand"), _seDemanded, this);
            }
        }

        /// <summary>
        /// Reconstructs a permission state with a specified XML encoding.
        /// </summary>
        /// <param name="securityElement">The XML encoding to use to reconstruct the permission state.</param>
        /// <exception cref="T:System.ArgumentNullException">
        /// The <paramref name="securityElement"/> parameter is null. 
        /// </exception>
        /// <exception cref="T:System.ArgumentException">
        /// The <paramref name="securityElement"/> parameter is not a valid permission element. -or-. The <paramref name="securityElement"/> parameter's version number is not supported. 
        /// </exception>
        public void FromXml(SecurityElement securityElement)
        {
            if (securityElement == null)
            {
                throw new ArgumentNullException("securityElement");
            }

            // Always revert the permission at start of FromXml.
            InternalRevertPermission();

            // Unrestricted is read before Flags. When it is true, Flags is ignored even if
            // present.
            try
            {
                string unrestricted = (string)securityElement.Attributes["Unrestricted"];
                if (unrestricted != null)
                {
                    _specifiedAsUnrestricted = Convert.ToBoolean(unrestricted);
                    if (_specifiedAsUnrestricted)
                    {
                        _flags = AcfFeaturePermissionAccess.ReadWrite;
                    }
                }

                if (!_specifiedAsUnrestricted)
                {
                    string flags = (string)securityElement.Attributes["Flags"];
                    if (flags != null)
                    {
                        // Flags may be a name or a number and is matched case-insensitively. An
                        // unknown name makes Enum.Parse throw ArgumentException, which is not
                        // caught here.
                        _flags = (AcfFeaturePermissionAccess)(Convert.ToInt32(Enum.Parse(typeof(AcfFeaturePermissionAccess), flags, true)));
                    }
                }
            }
            catch (InvalidCastException exc)
            {
                throw new ArgumentException("Invalid attribute in parameter securityElement. " + exc.Message);
            }
        }

        /// <summary>
        /// Creates an XML encoding of the permission and its current state.
        /// </summary>
        /// <returns>
        /// A security element containing the encoded state of the permission, along with all the information necessary to reconstruct the permission.
        /// </returns>
        public SecurityElement ToXml()
        {
            SecurityElement element = null;

            // Any failure while building is swallowed, and a placeholder "N/A" element is returned
            // rather than null.
            try
            {
                // Create the element with the type name
                element = new SecurityElement("IPermission");

                // Add the required class attribute
                element.AddAttribute("class", GetType().AssemblyQualifiedName.Replace('"', '\''));

                // Add the required version attribute
                element.AddAttribute("version", "1");

                // Check if permission is unrestricted or not.
                if (!_specifiedAsUnrestricted)
                {
                    // Add the feature flags attribute.
                    element.AddAttribute("Flags", Enum.Format(typeof(AcfFeaturePermissionAccess), _flags, "G"));
                }
                else
                {
                    // Add the unrestricted state attribute.
                    element.AddAttribute("Unrestricted", "true");
                }
            }
            catch (System.ArgumentNullException) { }
            catch (System.ArgumentException) { }
            catch (System.FormatException) { }

            return element ?? new SecurityElement("N/A");
        }
        #endregion

        #region IAcfFeaturePermission Members

        public AcfFeaturePermissionAccess FeaturePermissionAccess
        {
            get { return _flags; }
            set 
            {
                // The old value is kept so that a setter with no real change raises no event.
                AcfFeaturePermissionAccess oldFeaturePermissionAccess = _flags;

                // Validate enum values.
                if (!Enum.IsDefined(typeof(AcfFeaturePermissionAccess), value))
                {
                    // An undefined numeric cast is rejected. Only single defined enum values are
                    // accepted here.
                    throw new ArgumentException(Globalization.Rights.InvalidAcfFeaturePermissionAccess);
                }

                // Apply new values.
                if (IsFinal)
                {
                    // A final permission does not take value directly; Parent recomputes _flags
                    // from what it knows, so the stored level can differ from value.
                    Parent.ComputeFinalPermission(this);
                }
                else
                {
                    _specifiedAsUnrestricted = false;
                    _flags = value;
                }

                // No change, leave.
                if (oldFeaturePermissionAccess == _flags)
                {
                    return;
                }

                // Check if there is a change with this new value.
                if (IsFinal)
                {
                    RaiseFeaturePermissionChanged();
                }
                else if (FinalPermission != null)
                {
                    // A local change is passed on to the final permission, which then recomputes
                    // and raises the event itself.
                    FinalPermission.FeaturePermissionAccess = value;
                }
            }
        }

        public PermissionState FeaturePermissionState
        {
            set 
            {
                // The flag is set before assigning access, but the non-final branch of that setter
                // resets it to false. Only a final permission keeps it true.
                _specifiedAsUnrestricted = (value == PermissionState.Unrestricted);

                if (_specifiedAsUnrestricted)
                {
                    FeaturePermissionAccess = AcfFeaturePermissionAccess.ReadWrite;
                }
                else
                {
                    FeaturePermissionAccess = AcfFeaturePermissionAccess.NoAccess;
                }
            }
        }

        /// <summary>
        /// Gets the id of the associated feature.
        /// </summary>
        public IAcfId Id { get; private set; }

        /// <summary>
        /// Determine if the element is allowed to be used.
        /// </summary>
        /// <value>True if FeaturePermissionAccess is inferior or equal to allowed value.</value>
        public bool IsAllowed()
        {
            // True when this local level does not exceed the effective final level.
            return IsSubsetOf(FinalPermission);
        }

        /// <summary>
        /// Get the maximal value that should be assigned to FeaturePermissionAccess.
        /// </summary>
        /// <seealso cref="IsAllowed"/>
        /// <value>Value of Final feature access this instance applies to.</value>
        public AcfFeaturePermissionAccess AllowedPermissionAccess
        {
            get { return FinalPermission.FeaturePermissionAccess; }
        }

        /// <summary>
        /// Get limitation information.
        /// </summary>
        /// <remarks>At this stage, limitations are not implemented. The value returned is always null.</remarks>
        /// <value>The limitation instance or null if not applicable.</value>
        public IAcfLimit Limitations { get; private set; }

        /// <summary>
        /// Revert permission to its default value (Revert all permissions).
        /// </summary>
        public void RevertPermission()
        {
            FeaturePermissionAccess = AcfFeaturePermissionAccess.NoAccess;
        }

        #endregion

        #region INotifyFeaturePermission Members

        /// <summary>
        /// Notify interested clients a permission is changed.
        /// </summary>
        public event EventHandler<FeaturePermissionAccessEventArgs> FeaturePermissionAccessChanged
        {
            add 
            {
                if (IsFinal)
                {
                    FinalFeaturePermissionAccessChanged += value;
                }
                else
                {
                    (FinalPermission as INotifyFeaturePermissionAccessChanged).FeaturePermissionAccessChanged += value;
                }
            }
            remove 
            {
                if (IsFinal)
                {
                    FinalFeaturePermissionAccessChanged -= value;
                }
                else
                {
                    (FinalPermission as INotifyFeaturePermissionAccessChanged).FeaturePermissionAccessChanged -= value;
                }
            }
        }

        private event EventHandler<FeaturePermissionAccessEventArgs> FinalFeaturePermissionAccessChanged;

        #endregion

        #region Debug

        /// <summary>
        /// Returns a string that represents the current object.
        /// </summary>
        /// <returns>
        /// A string that represents the current object.
        /// </returns>
        public override string ToString()
        {
            return ToXml().ToString();
        }
        #endregion

        #region Internal Implementations

        #region Internal Members

        #region Internal Properties

        /// <summary>
        /// Sets the value without validation, recomputation or events. Used when the owner writes a
        /// computed result.
        /// </summary>
        internal AcfFeaturePermissionAccess InternalFeaturePermissionAccess
        {
            set 
            {
                _flags = value;
                _specifiedAsUnrestricted = false;
            }
        }

        #endregion

        #region Internal Methods

        /// <summary>
        /// Resets the value silently, with no notification, unlike RevertPermission.
        /// </summary>
        internal void InternalRevertPermission()
        {
            _flags = AcfFeaturePermissionAccess.NoAccess;
            _specifiedAsUnrestricted = false;
        }

        /// <summary>
        /// Parent is notified first, then this instance's own subscribers. The sender is Parent,
        /// not this permission.
        /// </summary>
        internal void RaiseFeaturePermissionChanged()
        {
            // Let owner (the feature matrix) notify in case it is for a global version
            // of the permission.
            Parent.RaiseFeaturePermissionChanged(this);

            // Then expedite notification for this objet that this permission has changed.
            if (FinalFeaturePermissionAccessChanged != null)
            {
                var args = new FeaturePermissionAccessEventArgs(Parent, Id, FeaturePermissionAccess);
                FinalFeaturePermissionAccessChanged(Parent, args);
            }
        }

        #endregion

        #endregion

        #region Private Members

        #region Private Properties

        /// <summary>
        /// Determine if this instance is the final one used.
        /// </summary>
        /// <value><c>True</c> if this instance is the final effective value.</value>
        private bool IsFinal { get { return FinalPermission == (IAcfFeaturePermission)this; } }

        /// <summary>
        /// Get the global feature matrix this instance is added to.
        /// </summary>
        private AcfGlobalFeatureMatrixImplementation Parent { get; set; }

        /// <summary>
        /// Gets the final permission applied for this instance.
        /// </summary>
        /// <value> Indicates if the permission is the actual instance or not.</value>
        private IAcfFeaturePermission FinalPermission { get; set; }
        #endregion

        #region Private Methods

        private AcfFeaturePermission VerifyTypeMatch(System.Security.IPermission target)
        {
            // Only allow permissions of the same type
            if (GetType() != target.GetType())
            {
                throw new ArgumentException(string.Format(Globalization.Rights.InvalidTargetType, GetType().FullName));
            }

            return target as AcfFeaturePermission;
        }

        /// <summary>
        /// Builds a new result through a shallow copy. Unrestricted always forces ReadWrite,
        /// whatever flags says.
        /// </summary>
        private System.Security.IPermission Clone(bool specifiedAsUnrestricted, AcfFeaturePermissionAccess flags)
        {
            var n = Clone() as AcfFeaturePermission;
            n._specifiedAsUnrestricted = specifiedAsUnrestricted;
            n._flags = specifiedAsUnrestricted ? AcfFeaturePermissionAccess.ReadWrite : flags;

            return n;
        }

        #endregion

        #endregion

        #endregion
    }
}
