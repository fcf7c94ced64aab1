/*
 * Gives ISA5 data types a shared base that computes a CRC from a text source built for each kind
 * of type. The result is cached through virtual storage hooks and reset to a "not computed" marker
 * when a property or list change is raised. The checksum is built lazily, either when CRC is read
 * or when the parent is about to save. Save notifications are moved to each new parent and
 * re-raised to this type's own listeners. Equality and the hash code both rest on the CRC, and
 * MakeCRCSource refuses to re-enter itself on the same instance while a derived kind builds its
 * source.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

using ZalveLia.Acf;
using ZalveLia.Acf.Control;
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.Acf.Core.Rights;
using ZalveLia.ObviFen.ComponentModel;
using ZalveLia.ObviFen.Utilities;
using ZalveLia.ObviFen.Control.Iec61131;


namespace ZalveLia.ObviFen.Control
{
    /// <summary>
    /// Base class for a data type as used in data type declarations and variable declarations.
    /// </summary>
    /// <seealso cref="Isa5ArrayType"/>
    /// <seealso cref="Isa5StructureType"/>
    /// <seealso cref="Isa5PouInstanceType"/>
    /// <seealso cref="Isa5Variable"/>
    /// <seealso cref="Isa5FunctionBlockVariable"/>
    public abstract class Isa5DataType : AcfDataType, IIsa5DataType, IAcfNotifyDocumentChange, IIsa5CRC, IEquatable<Isa5DataType>
    {
        /// <summary>
        /// Holds this instance while it builds its CRC source. The stack is created on the first
        /// push and set back to null when the last entry pops, so it is non-null only inside
        /// MakeCRCSource. Only this instance is ever pushed, so it detects a nested call on the
        /// same object, such as a derived source builder reaching this type again through its own
        /// members.
        /// </summary>
        Stack<IAcfDataType> _makingDataTypeCRCSource;

        #region Private & Protected Fields
        /// <summary>
        /// Set by CreateFactoryCore, which disposes any earlier factory before replacing it;
        /// Dispose releases it as well.
        /// </summary>
        protected AcfPartFactory _factory;
        #endregion
        //----------------------------------------------------------------------

        #region Construction/Destruction
        protected Isa5DataType()
        {
            // Initialize
            PropertyChanged += new PropertyChangedEventHandler(OnDataTypePropertyChanged);
            // With the property handler, this routes every raised property or list change to
            // InvalidateCRC, so the stored checksum is reset after any edit.
            ListChanged += new ListChangedEventHandler(OnDataTypeListChanged);
        }

        protected override void Dispose(bool disposing)
        {
            // Only explicit disposal releases the factory and clears both event lists, so
            // listeners no longer hold or get called through this type.
            if (disposing)
            {
                Isa5Element.DisposePart(_factory);
                _factory = null;
                DocumentSaving = null;
                DocumentSaved = null;
            }
            base.Dispose(disposing);
        }
        #endregion
        //----------------------------------------------------------------------

        #region IAcfElement
        protected override void SetParentCore(IAcfElement newParent)
        {
            // The old parent is unsubscribed before base.SetParentCore replaces Parent, so a
            // former parent's save no longer triggers CRC work here.
            if (Parent != null)
            {
                UnsubscribeFromParentNotifications(Parent);
            }

            if (newParent != null)
            {
                SubscribeToParentNotifications(newParent);
            }

            base.SetParentCore(newParent);
        }

        /// <summary>
        /// The previous factory is disposed first, so repeated calls leave a single live factory,
        /// owned through _factory.
        /// </summary>
        protected override IAcfPartFactory CreateFactoryCore()
        {
            Isa5Element.DisposePart(_factory);
            return _factory = new Isa5LibraryFactory(this);
        }
        #endregion
        //----------------------------------------------------------------------

        #region IAcfViewpointProvider
        protected override object GetViewpointCore(Guid viewpoint)
        {
            return Isa5Utility.GetViewpointFromFactory(this, viewpoint);
        }

        protected override bool HasViewpointCore(Guid viewpoint)
        {
            // The dictionary and property editors are always available for data types; other
            // viewpoints are left to the base class.
            if (viewpoint == AcfViewpoint.DictionaryEditor)
                return true;

            if (viewpoint == AcfViewpoint.PropertyEditor)
                return true;

            return base.HasViewpointCore(viewpoint);
        }
        #endregion
        //----------------------------------------------------------------------

        #region IAcfSymbolicElementTable
        public override IAcfSymbolicElementTable CreateSymbolicElementTable()
        {
            return new Isa5SymbolicElementTable(this);
        }
        #endregion

        #region IAcfSecurable Implementation
        protected override bool DemandFeature(Guid featureId, IAcfFeatureArgs args)
        {
            // When AcfFeatureArgs.IsNullOrEmpty reports no usable arguments, an argument naming
            // this element is supplied, so the feature check always has an element to test.
            return Isa5Element.ProcessDemandFeature(featureId, AcfFeatureArgs.IsNullOrEmpty(args) ? new AcfElementFeatureArg(this) : args);
        }
        #endregion
        //----------------------------------------------------------------------

        #region Private Helper Members

        private void SubscribeToParentNotifications(IAcfElement parent)
        {
            // remove subscription if already subscribed
            UnsubscribeFromParentNotifications(parent);

            // subscribe it now ...
            IAcfNotifyDocumentChange parentAsNotifier = parent as IAcfNotifyDocumentChange;
            // Because the helper first unsubscribes, calling it twice for one parent leaves one
            // handler of each kind; removing a delegate with the same target and method cancels an
            // earlier one. A parent that is not a notifier gets no subscription, and the CRC is
            // then computed only when read.
            if (parentAsNotifier != null)
            {
                parentAsNotifier.DocumentSaving += new EventHandler<AcfDocumentSavingEventArgs>(OnParentElementSaving);
                parentAsNotifier.DocumentSaved += new EventHandler<AcfDocumentSavedEventArgs>(OnParentElementSaved);
            }
        }

        private void UnsubscribeFromParentNotifications(IAcfElement parent)
        {
            IAcfNotifyDocumentChange parentAsNotifier = parent as IAcfNotifyDocumentChange;
            if (parentAsNotifier != null)
            {
                parentAsNotifier.DocumentSaving -= new EventHandler<AcfDocumentSavingEventArgs>(OnParentElementSaving);
                parentAsNotifier.DocumentSaved -= new EventHandler<AcfDocumentSavedEventArgs>(OnParentElementSaved);
            }
        }

        private void MakeCRCSourcePush()
        {
            if (_makingDataTypeCRCSource == null)
            {
                _makingDataTypeCRCSource = new Stack<IAcfDataType>();
            }

            // Entering MakeCRCSource pushes this instance, so a nested call on it finds itself on
            // the stack.
            _makingDataTypeCRCSource.Push(this);
        }

        private void MakeCRCSourcePop()
        {
            // MakeCRCSource calls this from its finally block, so the stack is popped even when a
            // source builder throws.
            _makingDataTypeCRCSource.Pop();
            if (!_makingDataTypeCRCSource.Any())
            {
                _makingDataTypeCRCSource = null;
            }
        }

        private bool MakeCRCSourceIsRecursive()
        {
            if (_makingDataTypeCRCSource == null)
            {
                return false;
            }

            return _makingDataTypeCRCSource.Contains(this);
        }

        protected override IAcfValue GetInitialValueCore()
        {
            // Only a type that reports IsComplexType and also provides a field collection gets a
            // complex body value built from its fields; every other type gets a simple body value.
            var providerOfFields = this as IAcfFieldCollectionProvider;
            return IsComplexType && providerOfFields != null
                ? (IAcfValue)new Isa5ComplexBodyValue(null, providerOfFields.Fields, false, null, default(Isa5Language))
                : new Isa5SimpleBodyValue(null);
        }
        #endregion

        #region Public IIsa5CRC Properties

        public virtual string HelpLink
        {
            get
            {
                // Without a help-link provider service, or when the provider returns a null link,
                // the result is an empty string. The upper-cased type name is the lookup key.
                IAcfHelpLinkProvider provider = (IAcfHelpLinkProvider)GetService(typeof(IAcfHelpLinkProvider));
                if (provider == null)
                    return String.Empty;

                string helpLink = provider.GetHelpLink(this.GetType(), this.Name.ToUpper()).HelpLink;
                return helpLink ?? String.Empty;
            }
        }

        public virtual AcfHelpLinkFormat HelpLinkFormat
        {
            // The base class always reports URL.
            get { return AcfHelpLinkFormat.URL; }
        }

        public int CRC
        {
            get
            {
                // The marker means the checksum is not computed. In this base class GetCRCCore
                // always returns the marker, so each read recomputes unless a derived class stores
                // the value through SetCRC(int).
                lock (SyncRoot)
                {
                    if (GetCRCCore() == Isa5CRC32.ToInt(uint.MaxValue))
                    {
                        SetCRC();
                    }
                    return GetCRCCore();
                }
            }
        }
        #endregion
        //----------------------------------------------------------------------

        #region Maker CRC methods
        /// <summary>
        /// Provides the CRC source of this data type.
        /// </summary>
        /// <returns>Source to make CRC.</returns>
        public string MakeCRCSource()
        {
            // C# locks are re-entrant on one thread, so a nested call from a source builder passes
            // this lock and is caught by the recursion check instead.
            lock (SyncRoot)
            {
                if (MakeCRCSourceIsRecursive())
                {
                    // The nested call adds nothing to the source, and the outer call finishes
                    // normally.
                    return string.Empty; // infinite loop 
                }

                try
                {
                    MakeCRCSourcePush();

                    // Structure, POU instance and array types each have their own source builder;
                    // every other standard type falls through to the name-based source.
                    switch (StandardDataType)
                    {
                        case AcfStandardDataType.Structure:
                            return MakeStructureTypeCRCSource();
                        case AcfStandardDataType.AnyPouInstance:
                            return MakePouInstanceTypeCRCSource();
                        case AcfStandardDataType.Array:
                            return MakeArrayTypeCRCSource();
                        default:
                            return MakeAnyTypeCRCSource();
                    }
                }
                finally
                {
                    MakeCRCSourcePop();
                }
            }
        }

        /// <summary>
        /// Provides the CRC source of this structure data type.
        /// </summary>
        /// <returns>Source to make CRC.</returns>
        protected virtual string MakeStructureTypeCRCSource()
        {
            // These kind-specific builders return empty in the base class and are meant to be
            // overridden by the matching derived type.
            return string.Empty;
        }

        /// <summary>
        /// Provides the CRC source of this POU instance data type.
        /// </summary>
        /// <returns>Source to make CRC.</returns>
        protected virtual string MakePouInstanceTypeCRCSource()
        {
            return string.Empty;
        }

        /// <summary>
        /// Provides the CRC source this array data type.
        /// </summary>
        /// <returns>Source to make CRC.</returns>
        protected virtual string MakeArrayTypeCRCSource()
        {
            return string.Empty;
        }

        /// <summary>
        /// Provides the CRC source this data type.
        /// </summary>
        /// <returns>Source to make CRC.</returns>
        protected virtual string MakeAnyTypeCRCSource()
        {
            // A type named INT yields "(INT)".
            return string.Format("({0})", Name);
        }

        protected void SetCRC()
        {
            string source = MakeCRCSource();
            // One outer pair of parentheses is removed before hashing, so "(INT)" is hashed as
            // "INT". A source of exactly "()" becomes empty, and sources shorter than two
            // characters are left as they are.
            if (source.Length >= 2 && source[0] == '(' && source[source.Length - 1] == ')')
            {
                source = source.Substring(1, source.Length - 2);
            }

            // The source is stored before the checksum, which matches the reverse of
            // InvalidateCRC, where the source is cleared first.
            int crc = Isa5CRC32.ToInt(Isa5CRC32.MakeCRC(source));
            SetCRCSource(source);
            SetCRC(crc);
        }

        /// <summary>
        /// This storage hook and the one for the source do nothing here, so the base class keeps no
        /// checksum between reads.
        /// </summary>
        protected virtual void SetCRC(int crc)
        {
        }

        protected virtual void SetCRCSource(string source)
        {
        }

        protected virtual int GetCRCCore()
        {
            return Isa5CRC32.ToInt(uint.MaxValue);
        }

        protected void InvalidateCRC()
        {
            // A stored checksum is reset to the "not computed" marker whenever the type changes; a
            // type with no parent and no checksum stored (the marker, or 0 as read from a deleted,
            // detached or unset row) has nothing to reset.
            if (Parent == null && (GetCRCCore() == Isa5CRC32.ToInt(uint.MaxValue) || GetCRCCore() == 0))
            {
                return;
            }

            SetCRCSource(String.Empty);
            SetCRC(Isa5CRC32.ToInt(uint.MaxValue));
        }
        #endregion
        //----------------------------------------------------------------------

        #region IAcfNotifyDocumentChange Members
        public event EventHandler<AcfDocumentSavingEventArgs> DocumentSaving;
        public event EventHandler<AcfDocumentSavedEventArgs> DocumentSaved;
        #endregion
        //----------------------------------------------------------------------

        #region Private Event Handlers
        private void OnDataTypeListChanged(object sender, ListChangedEventArgs e)
        {
            InvalidateCRC();
        }

        private void OnDataTypePropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            InvalidateCRC();
        }

        private void OnParentElementSaving(object sender, AcfDocumentSavingEventArgs e)
        {
            // The checksum is computed before the save is forwarded, so a derived type that stores
            // it has a current value when the parent is written.
            if (GetCRCCore() == Isa5CRC32.ToInt(uint.MaxValue))
            {
                SetCRC();
            }

            // The parent's sender and arguments are passed through unchanged, so listeners see the
            // original save source.
            NotifyDataTypeSaving(sender, e);
        }

        private void OnParentElementSaved(object sender, AcfDocumentSavedEventArgs e)
        {
            NotifyDataTypeSaved(sender, e);
        }

        private void NotifyDataTypeSaving(object sender, AcfDocumentSavingEventArgs e)
        {
            if (DocumentSaving != null)
                DocumentSaving(sender, e);
        }

        private void NotifyDataTypeSaved(object sender, AcfDocumentSavedEventArgs e)
        {
            if (DocumentSaved != null)
                DocumentSaved(sender, e);
        }
        #endregion
        //----------------------------------------------------------------------

        #region Object Equality (according Single Type Equality)
        public override bool Equals(object obj)
        {
            // Any object that is not an Isa5DataType converts to null and compares unequal.
            return Equals(obj as Isa5DataType);
        }

        public override int GetHashCode()
        {
            // The hash code follows CRC, so it changes whenever an edit invalidates and rebuilds
            // the checksum.
            return CRC;
        }

        public bool Equals(Isa5DataType other)
        {
            if (object.ReferenceEquals(other, null))
            {
                return false;
            }

            if (object.ReferenceEquals(this, other))
            {
                return true;
            }

            // 类型检查
            if (this.GetType() != other.GetType())
            {
                return false;
            }

            // Comparing hash codes compares CRCs, which may build them on both types.
            if (GetHashCode() != other.GetHashCode())
            {
                return false;
            }

            if (this.StandardDataType == other.StandardDataType)
            {
                // Two string types of equal CRC are still unequal if their memory lengths differ.
                if (this.StandardDataType == AcfStandardDataType.String)
                {
                    if (this.MemoryLength != other.MemoryLength)
                    {
                        return false;
                    }
                }
            }

            // A zero CRC never counts as a match, even for two zero values, so a type whose stored
            // checksum reads as 0 equals nothing but itself.
            if (this.CRC == 0 || other.CRC == 0 || this.CRC != other.CRC)
            {
                return false;
            }

            // Besides the same runtime type and checksum, equal types must also have the same
            // name.
            if (this.Name != other.Name)
            {
                return false;
            }
            return true;
        }

        public static bool operator ==(Isa5DataType type1, Isa5DataType type2)
        {
            // Two null references are equal and a null on one side only is unequal; otherwise the
            // typed Equals decides.
            if (object.ReferenceEquals(type1, null))
            {
                if (object.ReferenceEquals(type2, null))
                {
                    return true;
                }

                return false;
            }

            return type1.Equals(type2);
        }

        public static bool operator !=(Isa5DataType type1, Isa5DataType type2)
        {
            return !(type1 == type2);
        }

        #endregion
    }
}
