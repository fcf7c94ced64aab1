namespace ZalveLia.ObviFen.DeviceManagement
{
	using System;
	using System.IO;

	using ZalveLia.Acf;
	using ZalveLia.Acf.Control;
	using ZalveLia.Acf.Control.Network;
	using ZalveLia.ObviFen.Control;

	/// <summary>
	/// Defines the target object.
	/// </summary>
	/// <remarks>
	/// It is a named object with a documentation block. It contains a collection of pous,
	/// user types, network, device, languages, custom fields, features, user system variables 
	/// and interrupts.
	/// </remarks>
	public interface IIsa5Target :

		// IAcfDeviceInfo already implicitly derives from IAcfNamedPart and
		// IAcfDocumentedPart, so they don't need to be redundantly listed here.

		IAcfDeviceInfo,
		IAcfCollectionProvider, IAcfPouCollectionProvider, IAcfDataTypeCollectionProvider,
		IAcfConnectionInfoCollectionProvider, IIsa5CodeTypeCollectionProvider,
		IIsa5IODeviceCollectionProvider, IIsa5ResourceTargetParameterCollectionProvider
	{
		#region - Target Capabilities -

		#region - Memory model -

		/// <summary>
		/// Gets a value indicating whether target memory model is large.
		/// </summary>
		bool IsLargeMemoryModel
		{
			// Only a getter is declared, so callers read the memory model from the target and
			// cannot switch it through this interface.
			get;
		}

		/// <summary>
		/// Gets the size in bytes of the buffer used to exchange data between the plugin and the target.
		/// </summary>
		long MaxBlockSize
		{
			// Data passed between the plugin and the target is limited to this many bytes per
			// exchange, so larger payloads have to be split into blocks of at most this size.
			get;
		}

		/// <summary>
		/// Gets the value to add to the virtual address to get a number of 16 bit value boundary.
		/// </summary>
		long UINT16Alignment
		{
			// The alignment values are in the same units as the virtual addresses they are added
			// to, and are kept as long so they combine with FirstVa without a cast.
			get;
		}

		/// <summary>
		/// Gets the value to add to the virtual address to get a number of 32 bit value boundary.
		/// </summary>
		long UINT32Alignment
		{
			get;
		}

		/// <summary>
		/// Gets the value to add to the virtual address to get a number of 8 bit values boundary.
		/// </summary>
		long UCHARAlignment
		{
			get;
		}

		/// <summary>
		/// Gets the value to add to the virtual address to get a number of pointer boundary.
		/// </summary>
		long PointerAlignment
		{
			// Pointer alignment is its own value because a pointer's size depends on the target
			// rather than being a fixed 16 or 32 bits.
			get;
		}

		/// <summary>
		/// Gets the address of the first virtual memory address.
		/// </summary>
		long FirstVa
		{
			// Virtual addresses are counted from this value, so offsets such as the system
			// variable offsets below are relative to it.
			get;
		}

		/// <summary>
		/// Gets a value indicating the number of bytes in the physical memory.
		/// </summary>
		long Quantum
		{
			get;
		}

		#endregion - Memory model -

		#region - Target features -

		/// <summary>
		/// Gets the end of line string of the target.
		/// </summary>
		string Eol
		{
			// Generated text for the target should end its lines with this string instead of the
			// host's newline.
			get;
		}

		/// <summary>
		/// Gets a value indicating if the 'real' type is accepted by the target.
		/// </summary>
		bool IsAllowReal
		{
			get;
		}

		/// <summary>
		/// Gets a value indicating if the 'string' type is accepted by the target.
		/// </summary>
		bool IsAllowString
		{
			get;
		}

		/// <summary>
		/// Gets or sets a value indicating the priority of system variables activation.
		/// </summary>
		int SM
		{
			get;
			// This is the only writable capability in this group, so activation priority can
			// change after the target is loaded while the other capabilities stay fixed.
			set;
		}

		/// <summary>
		/// Gets a value indicating the timing resolution of T1 to T4 fields.
		/// </summary>
		long[] T
		{
			// Each array is meant to hold one entry per field, four in all, for T1 to T4 here and
			// G1 to G4 below; their length is not enforced by this interface.
			get;
		}

		/// <summary>
		/// Gets a value indicating the timing resolution of G1 to G4 fields.
		/// </summary>
		long[] G
		{
			get;
		}

		/// <summary>
		/// Gets a value indicating if this target supports User data.
		/// </summary>
		bool IsUserData
		{
			get;
		}

		#endregion - Target features

		#region - System variables -

		/// <summary>
		/// Gets the relative offset of the date of the last cycle boundary.
		/// </summary>
		long SysVarCycleDate
		{
			// The SysVar members are offsets or values supplied by the target description, not
			// live readings from a running controller.
			get;
		}

		/// <summary>
		/// Gets the relative offset of the time of the last cycle boundary.
		/// </summary>
		long SysVarCycycTime
		{
			get;
		}

		/// <summary>
		/// Gets the value of the actual cycle execution time (in milliseconds).
		/// </summary>
		long SysVarCyCurrent
		{
			get;
		}

		/// <summary>
		/// Gets the value of the maximum cycle execution time (in milliseconds).
		/// </summary>
		long SysVarCyMaximum
		{
			get;
		}

		/// <summary>
		/// Gets the value of the overflow cycle execution time flag.
		/// </summary>
		long SysVarCyOverFlow
		{
			get;
		}

		/// <summary>
		/// Gets the value of the number of times the system started in scan mode.
		/// </summary>
		long SysVarScanCnt
		{
			get;
		}

		/// <summary>
		/// Gets the value of the number of times the system started in cycle to cycle mode.
		/// </summary>
		long SysVarCycleCnt
		{
			get;
		}

		/// <summary>
		/// Gets a value indicating if the resource is in scan or cycle to cycle mode.
		/// </summary>
		long SysVarResMode
		{
			get;
		}

		/// <summary>
		/// Gets a value indicating if the step 'End of cycle execution' is executed.
		/// </summary>
		long SysVarCCExec
		{
			get;
		}

		/// <summary>
		/// Gets the scan cycle perceived error.
		/// </summary>
		long SysVarKVBPerr
		{
			get;
		}

		/// <summary>
		/// Gets a value indicating the number of the warning generated by the target.
		/// </summary>
		long SysVarKVBCErr
		{
			// This member and SysVarWNGNum carry the same summary; go by the name when choosing
			// between them.
			get;
		}

		/// <summary>
		/// Gets a value indicating the number of the warning generated by the target.
		/// </summary>
		long SysVarWNGNum
		{
			get;
		}

		/// <summary>
		/// Gets a value indicating the parameter of the warning generated.
		/// </summary>
		long SysVarWNGarg
		{
			get;
		}

		/// <summary>
		/// Gets the name of the resource.
		/// </summary>
		long SysVarResName
		{
			// The type is long even though the summary speaks of a name, so it holds a number and
			// not the name text.
			get;
		}

		/// <summary>
		/// Gets a value indicating if the arithmetic variable are allocated on word boundary.
		/// </summary>
		bool IsStrictAlignment
		{
			get;
		}

		/// <summary>
		/// Gets a value indicating the maximum number of parameters used by a function.
		/// </summary>
		long MaxParam
		{
			get;
		}

		/// <summary>
		/// Gets a value indicating the failing command type.
		/// </summary>
		long SysVarWNGCMPTNM
		{
			get;
		}

		/// <summary>
		/// Gets a value indicating the target in-progress command.
		/// </summary>
		long SysVarWNGCMD
		{
			get;
		}
		#endregion - System Variables

		/// <summary>
		/// Gets code type name.
		/// </summary>
		string CodeType
		{
			// The value is a name given as a string, not an index into the code type collection.
			get;
		}

		/// <summary>
		/// Gets the target features (target-definition interface).
		/// </summary>
		string Features
		{
			// This is the raw feature text; use IsFeatureSupported or TargetFeatures to test a
			// single feature.
			get;
		}
		#endregion - Target Capabilities -

		#region - Methods -
		/// <summary>
		/// Evaluates if the target has the given feature.
		/// </summary>
		/// <param name="feature">Feature</param>
		/// <returns>true if the feature is available, false otherwise.</returns>
		bool IsFeatureSupported(Isa5TargetFeatureDefinition feature);

		/// <summary>
		/// Gets the target binary image.
		/// </summary>
		/// <value>The target image.</value>
		MemoryStream TargetImage
		{
			// A fresh position is not promised; set Position before reading if the stream may
			// already have been used.
			get;
		}
		#endregion

		#region - Collections -

		/// <summary>
		/// Gets a collection of IIsa5TargetLanguage objects for this target.
		/// </summary>
		/// <returns>Collection of IIsa5TargetLanguage</returns>
		IAcfCollection<IIsa5TargetLanguage> Languages
		{
			// A language appears here even when it is not supported; check
			// IIsa5TargetLanguage.IsSupported before using it.
			get;
		}
		#endregion

		#region - Target capabilities II -
		#region - Microcycle -
		/// <summary>
		/// Gets a value indicating if the target uses an enhanced microcycle.
		/// </summary>
		bool IsEnhancedTarget
		{
			get;
		}
		#endregion
		#endregion

		#region - Properties -
		/// <summary>
		/// Gets custom user fields of this target.
		/// </summary>
		/// <returns>Collection of IIsa5TargetCustomField</returns>
		IAcfCollection<IIsa5TargetCustomField> CustomFields
		{
			// Values are stored as strings, so callers parse them for whatever type they expect.
			get;
		}

		/// <summary>
		/// Gets a collection of IIsa5TargetFeature objects for this target.
		/// </summary>
		/// <returns>Collection of IIsa5TargetFeature</returns>
		IAcfCollection<IIsa5TargetFeature> TargetFeatures
		{
			get;
		}

		/// <summary>
		/// Gets a collection of IIsa5TargetUserSystemVariable objects for this target.
		/// </summary>
		/// <returns>Collection of IIsa5TargetUserSystemVariable</returns>
		IAcfCollection<IIsa5TargetUserSystemVariable> UserSystemVariables
		{
			get;
		}

		/// <summary>
		/// Gets a collection of IIsa5TargetInterrupt objects for this target.
		/// </summary>
		/// <returns>Collection of IIsa5TargetInterrupt</returns>
		IAcfCollection<IIsa5TargetInterrupt> Interrupts
		{
			get;
		}
		#endregion
	}
}
