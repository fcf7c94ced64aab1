using ZalveLia.Acf;
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.Acf.Control;
using ZalveLia.ObviFen.Core.Authoring;
using ZalveLia.ObviFen.Utilities;
using System;
using System.Resources;
using System.Text;
using System.Windows.Markup;
using ZalveLia.ObviFen.FeatureMatrix;
using ZalveLia.ObviFen.ComponentModel;

namespace ZalveLia.ObviFen.Control {
	#region class Isa5StringType
	/// <summary>
	/// Represents an ZalveLia string data type.
	/// </summary>
	/// <seealso cref="ZalveLia.ObviFen.Control.Isa5DataType" />
	/// <seealso cref="ZalveLia.Acf.Control.IAcfStringType" />
	/// <seealso cref="ZalveLia.Acf.Core.Authoring.IAcfHelpLinkedPart" />
	public class Isa5StringType : Isa5DataType, IAcfStringType, IAcfHelpLinkedPart {
		/// <summary>
		/// Starts at the enum's default value until it is set; the setter does no validation or
		/// change notification.
		/// </summary>
		private AcfCharEncoding _encoding;
		private IAcfDataType _equivalentStringType;
		/// <summary>
		/// New instances start at DefaultSize (80) until Length or SetInitialLength changes it.
		/// </summary>
		private int _stringLength = Isa5StringType.DefaultSize;
		
		/// <summary>
		/// Specifies the default size for ZalveLia string types.
		/// </summary>
		public const int DefaultSize = 80;

		/// <summary>
		/// Initializes a new instance of the <see cref="T:ZalveLia.ObviFen.Control.Isa5StringType">Isa5StringType</see> class.
		/// </summary>
		public Isa5StringType() {
		}

		/// <summary>
		/// Gets or sets the ZalveLia equivalent string data type.
		/// </summary>
		/// <value>
		/// The equivalent string data type.
		/// </value>
		/// <seealso cref="ZalveLia.ObviFen.Control.Isa5EnumeratedDataTypeProxy" />
		/// <seealso cref="ZalveLia.ObviFen.Control.Isa5ArrayTypeProxy" />
		/// <seealso cref="ZalveLia.ObviFen.Control.Isa5StructureType" />
		public IAcfDataType EquivalentStringType {
			get {
				return _equivalentStringType;
			}
			set {
				_equivalentStringType = value;
			}
		}

		/// <summary>
		/// Specifies the standard data type corresponding to the current ZalveLia component.
		/// </summary>
		/// <value>A standard data type.
		/// </value>
		/// <exception cref="InvalidOperationException">Thrown when the set operation is not allowed on property.
		/// </exception>
		/// <seealso cref="P:ZalveLia.ObviFen.Control.Isa5StringType.StandardDataType" />
		public override AcfStandardDataType StandardDataType {
			get {
				return AcfStandardDataType.String;
			}
			set { throw new InvalidOperationException(); }
		}

		/// <summary>
		/// Gets the memory length of this component.
		/// </summary>
		/// <returns>The memory length of this component.
		/// </returns>
		public override int MemoryLength {
			get {
				// The memory size equals the character count, so the encoding plays no part in
				// this value.
				return this.Length;
			}
		}

		/// <summary>
		/// Releases unmanaged and - optionally - managed resources by calling the <see cref="M:ZalveLia.ObviFen.Control.Isa5CommonDataType.Dispose(System.Boolean)" /> method declared in the <see cref="T:ZalveLia.ObviFen.ComponentModel.Isa5CommonComponent" /> class.
		/// </summary>
		/// <param name="disposing"><see langword="true" /> to release both unmanaged and managed resources; <see langword="false" /> to release only unmanaged resources.
		/// </param>
		protected override void Dispose(bool disposing) {
			// Dropping the equivalent type also makes Name and CRC unusable after disposal,
			// because GetNameCore dereferences it.
			_equivalentStringType = null;
			base.Dispose(disposing);
		}

		/// <summary>
		/// Returns the name.
		/// </summary>
		/// <returns>The name.
		/// </returns>
		protected override string GetNameCore() {
			// The name always comes from the equivalent type. If that type was never set, reading
			// the name throws NullReferenceException.
			return _equivalentStringType.Name;
		}

		/// <summary>
		/// Sets the specified name.
		/// </summary>
		/// <param name="newName">The new name.
		/// </param>
		protected override void SetNameCore(string newName) {
			// Cannot change name - do nothing.
		}

		/// <summary>
		/// Gets the CRC regarding the meaningful facets.
		/// </summary>
		/// <value>
		/// The CRC value.
		/// </value>
		protected override int GetCRCCore() {
			// The equivalent type's CRC is used only when it is an IIsa5DataType; otherwise the
			// base calculation applies.
			if (this.EquivalentStringType is IIsa5DataType) {
				return (this.EquivalentStringType as IIsa5DataType).CRC;
			}
			return base.GetCRCCore();
		}

		/// <summary>
		/// Sets the length with no validation and no change notification, for loading an initial
		/// value.
		/// </summary>
		internal void SetInitialLength(int length) {
			if (_stringLength == length) {
				return;
			}

			_stringLength = length;
		}

		/// <summary>
		/// Gets or sets this string data type's length.
		/// </summary>
		/// <value>The length.
		/// </value>
		public int Length {
			get { return _stringLength; }
			set {
				if (_stringLength == value) {
					return;
				}

				// Listeners are told of the change before validation runs, so a rejected size
				// still raises the changing notification.
				NotifyPropertyChanging("Length");

				// Validation runs before the field changes, so an invalid size leaves the old
				// length in place.
				Isa5StringTypeValidator.ValidateStringSize(this, value);
				int oldStringLength = _stringLength;
				try {
					_stringLength = value;
					NotifyPropertyChanged("Length");
				}
				catch (ZalveLia.ObviFen.Core.Authoring.Isa5PasswordPromptCanceledByUserException) {
					// If a password prompt is cancelled while listeners handle the change, the old
					// length is restored. The exception is rethrown only when the warning helper
					// returns true; otherwise it is swallowed.
					_stringLength = oldStringLength;
					if (Isa5Utility.WarningOnPasswordCancelationFromPropertyWindow(this.Parent as IAcfServiceProviderElement)) {
						throw;
					}
				}
			}
		}


		/// <summary>
		/// Gets or sets this instance's char encoding.
		/// </summary>
		/// <value>
		/// The encoding.
		/// </value>
		public AcfCharEncoding Encoding {
			get {
				return _encoding;
			}
			set {
				_encoding = value;
			}
		}

		/// <summary>
		/// Fixed help topic key for all string types, in the TeleHelp format given below.
		/// </summary>
		string IAcfHelpLinkedPart.HelpLink {
			get { return "Coll_ISa5_acf.lrf_ISa5.string_data_type"; }
		}

		AcfHelpLinkFormat IAcfHelpLinkedPart.HelpLinkFormat {
			get { return AcfHelpLinkFormat.Topic; }
		}
	}
	#endregion class Isa5StringType
} // namespace ZalveLia.ObviFen.Control
