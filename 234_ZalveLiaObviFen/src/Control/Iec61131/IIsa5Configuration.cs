using ZalveLia.Acf.Control.Iec61131;
using ZalveLia.ObviFen.Core.Authoring;
using System;

namespace ZalveLia.ObviFen.Control.Iec61131
{
	/// <summary>
	/// Defines a configuration (physical representation of an ZalveLia project). It provides its
	/// connections, as 068's Isa5Configuration does (068's failover check reads them).
	/// </summary>
	public interface IIsa5Configuration : IAcfConfiguration, ZalveLia.Acf.Control.Network.IAcfDeviceNode, IIsa5CollectionItem, IIsa5TypedElementCollectionProvider, IIsa5GuidPart, ZalveLia.Acf.Control.Network.IAcfConnectionCollectionProvider
	{
		/// <summary>
		/// Target capability flags; only SupportIEC61850 can be set through this contract.
		/// </summary>
		bool IsEnhancedTarget { get; }
		bool SupportIEC61850 { get; set; }
		IIsa5FailoverVariables Failover { get; }
		IIsa5Library Library { get; }
		bool IsEnhanced { get; }

		/// <summary>
		/// Password state of the target. TargetPasswordChanging and TargetPasswordChanged fire
		/// around ChangeTargetPassword.
		/// </summary>
		bool IsTargetPasswordProtected { get; }
		bool IsTargetLocked { get; }
		void ChangeTargetPassword();
		void ValidateTargetPassword();
		event EventHandler TargetPasswordChanging;
		event EventHandler TargetPasswordChanged;
	}
}
