using System;

namespace ZalveLia.Acf.Control
{
	/// <summary>
	/// Provides common constant values to represent the feature 
	/// supported by the control provider.
	/// </summary>
	public static class AcfControlFeatures
	{
		#region Editing Feature Identifiers

		#region Project Features

		/// <summary>
		/// Indicates editing of a Library.
		/// </summary>
		public static readonly Guid EditLibrary = new Guid(0xf2affdcf, 0xa822, 0x4fff, 0x9d, 0x9e, 0xec, 0xe0, 0xba, 0x2f, 0x87, 0x82);

		/// <summary>
		/// Indicates editing of a configuration.
		/// </summary>
		public static readonly Guid EditConfiguration = new Guid(0x366A737A, 0x4B9A, 0x4643, 0xA7, 0x63, 0x47, 0xDB, 0x84, 0xA8, 0xF3, 0x9F);

		#endregion
		#region POU Features

		/// <summary>
		/// Indicates editing of a POU.
		/// </summary>
		public static readonly Guid EditPou = new Guid(0x2f5a62d9, 0x7e80, 0x4f18, 0x99, 0x96, 0x85, 0xf8, 0x8c, 0x9b, 0xb7, 0x35);

		/// <summary>
		/// Indicates creating of new elements in a POU.
		/// </summary>
		public static readonly Guid CreatePou = new Guid(0x10280333, 0x1281, 0x4191, 0xa7, 0xa3, 0xb1, 0x69, 0xb0, 0x30, 0x0e, 0xa4);

		/// <summary>
		/// Indicates adding existing elements to a POU.
		/// </summary>
		public static readonly Guid AddPou = new Guid(0xa543609d, 0x5e26, 0x4d7f, 0x8b, 0x96, 0xa3, 0xeb, 0xb3, 0xfd, 0x83, 0x49);

		/// <summary>
		/// Indicates removing existing elements from a POU.
		/// </summary>
		public static readonly Guid RemovePou = new Guid(0x9abdde89, 0x0076, 0x43de, 0xb5, 0xd1, 0x5d, 0xda, 0xd5, 0x34, 0xd4, 0x36);

		#endregion
		#region SFC Elements Features

		/// <summary>
		/// Indicates editing of an SFC Element.
		/// </summary>
		public static readonly Guid EditSfcElement = new Guid(0x7F1AD0F5, 0x4718, 0x4855, 0xA0, 0x06, 0x33, 0x3D, 0xA5, 0x2A, 0x3F, 0x61);

		#endregion
		#region Variable Features

		/// <summary>
		/// Indicates editing of a variable.
		/// </summary>
		public static readonly Guid EditVariable = new Guid(0x3f04ea16, 0x4d46, 0x472a, 0x9a, 0x33, 0xab, 0x9e, 0x6e, 0x7a, 0x73, 0x1d);

		/// <summary>
		/// Indicates editing of a variable binding.
		/// </summary>
		public static readonly Guid EditBindingGroup = new Guid(0x76FD5E18, 0xF446, 0x4EF0, 0x85, 0xD2, 0x7A, 0x8A, 0xCB, 0x8D, 0xDD, 0x6B);

		/// <summary>
		/// Indicates creating of new elements for a variable.
		/// </summary>
		public static readonly Guid CreateVariable = new Guid(0x83dd30fb, 0x608e, 0x4eae, 0x8b, 0xa8, 0xd1, 0xe4, 0xbf, 0xa9, 0xd0, 0xaf);

		/// <summary>
		/// Indicates adding existing elements to a variable.
		/// </summary>
		public static readonly Guid AddVariable = new Guid(0x42752ba0, 0xbfe8, 0x4c25, 0x81, 0xcc, 0x0b, 0x5d, 0x49, 0x2d, 0xcd, 0xb2);

		/// <summary>
		/// Indicates removing existing elements from a variable.
		/// </summary>
		public static readonly Guid RemoveVariable = new Guid(0xc57c9903, 0xc33c, 0x4f22, 0xbb, 0x1d, 0x12, 0xc9, 0x37, 0x3a, 0x9c, 0x22);

		#endregion
		#region Data Type Features

		/// <summary>
		/// Indicates editing of a data type.
		/// </summary>
		public static readonly Guid EditDataType = new Guid(0xA06F304C, 0x4F7B, 0x4f01, 0x83, 0x43, 0xA8, 0xF7, 0x63, 0x93, 0x6C, 0xE2);

		#endregion
		#region Language Container Features

		/// <summary>
		/// Indicates editing of a language container.
		/// </summary>
		public static readonly Guid EditLanguageContainer = new Guid(0x78ad0edf, 0xe5f3, 0x40fb, 0xa1, 0xed, 0xed, 0x38, 0xc5, 0x1b, 0x66, 0x56);

		/// <summary>
		/// Indicates creating of new elements for a language container.
		/// </summary>
		public static readonly Guid CreateLanguageContainer = new Guid(0x53238252, 0xed05, 0x438d, 0x97, 0x08, 0x84, 0x48, 0xff, 0x0c, 0x54, 0xeb);

		/// <summary>
		/// Indicates adding existing elements to a language container.
		/// </summary>
		public static readonly Guid AddLanguageContainer = new Guid(0x35decb5f, 0x8656, 0x4dec, 0x93, 0xfb, 0x5c, 0x7a, 0xf2, 0x33, 0xbf, 0x72);

		/// <summary>
		/// Indicates removing existing elements from a language container.
		/// </summary>
		public static readonly Guid RemoveLanguageContainer = new Guid(0x58bb6915, 0xfe0a, 0x4578, 0xbc, 0xb6, 0x49, 0xea, 0x18, 0x45, 0xb3, 0x47);

		/// <summary>
		/// Indicates replacement of existing elements in a language container.
		/// </summary>
		public static readonly Guid ReplaceLanguageContainer = new Guid(0xb7ca65b6, 0xc93a, 0x48d2, 0xaf, 0xc6, 0x3f, 0x28, 0x52, 0x0e, 0xce, 0x2c);

		#endregion
		#region Label Features

		/// <summary>
		/// Indicates editing of a label.
		/// </summary>
		public static readonly Guid EditLabel = new Guid(0x2979fe3c, 0xfc35, 0x4928, 0xbc, 0x81, 0x49, 0x5a, 0xcf, 0x3d, 0x51, 0xb9);

		/// <summary>
		/// Indicates creation of a label.
		/// </summary>
		public static readonly Guid CreateLabel = new Guid(0x42ac5d40, 0xa867, 0x48fb, 0xb9, 0xab, 0x3c, 0x3e, 0xf6, 0xd8, 0x0f, 0x9d);

		/// <summary>
		/// Indicates adding an existing label.
		/// </summary>
		public static readonly Guid AddLabel = new Guid(0xabf73749, 0x728d, 0x4966, 0x8b, 0x4f, 0xc8, 0xb1, 0xbf, 0x47, 0x59, 0x1a);

		/// <summary>
		/// Indicates removing an existing label.
		/// </summary>
		public static readonly Guid RemoveLabel = new Guid(0xde441142, 0x6edf, 0x47a4, 0x98, 0x62, 0x63, 0x4a, 0xbd, 0x20, 0xa9, 0x66);

		#endregion
		#region Branch Features

		/// <summary>
		/// Indicates creation of a branch (that is, label or a jump).
		/// </summary>
		public static readonly Guid CreateBranch = new Guid(0x8301eb87, 0x91bb, 0x4a59, 0xa7, 0x25, 0x5d, 0x1f, 0x25, 0x37, 0xd6, 0x2c);

		/// <summary>
		/// Indicates adding an existing branch.
		/// </summary>
		public static readonly Guid AddBranch = new Guid(0xe3168283, 0x7d50, 0x43b9, 0x93, 0xf2, 0x8b, 0x5f, 0xfe, 0xb0, 0x0f, 0xb1);

		/// <summary>
		/// Indicates removing an existing branch.
		/// </summary>
		public static readonly Guid RemoveBranch = new Guid(0x722c00d0, 0xae58, 0x4640, 0xa5, 0xfc, 0xf1, 0x97, 0x91, 0xb2, 0x03, 0xb1);

		#endregion


		#endregion // editing features
	}
}
