/*
 * Serves as a base for serializable parts that own a private lock object. Static helpers forward
 * service and subpart lookups to AcfVsxUtility and build the message for a part that cannot be
 * modified.
 */
namespace ZalveLia.Acf
{
	using ZalveLia.Acf.Core.Authoring;
	using ZalveLia.Acf.VsxBase.Utility;
	using System;
	using System.ComponentModel;
	using System.Globalization;
	using System.Runtime.Serialization;

	[Serializable()]
	public class AcfPart : AcfDisposableObject, IAcfPart
	{
		/// <summary>
		/// Not serialized, so it is recreated in OnDeserializing, because the constructor does not
		/// run when the object is rebuilt by a formatter.
		/// </summary>
		[NonSerialized]
		private object _syncRoot;

		#region [ Initialization ]

		protected AcfPart()
		{
			InitializeSyncRoot(); }

		[OnDeserializing()]
		private void OnDeserializing(StreamingContext context)
		{ InitializeSyncRoot(); }

		private void InitializeSyncRoot()
		{ _syncRoot = new object(); }

		#endregion [ Initialization ]

		#region [ Services ]

		public static object GetServiceFromProvider(IServiceProvider serviceProvider, Type serviceType)
		{ return AcfVsxUtility.GetServiceFromProvider(serviceProvider, serviceType); }

		public static T GetServiceFromProvider<T>(IServiceProvider serviceProvider) where T : class
		{ return AcfVsxUtility.GetServiceFromProvider<T>(serviceProvider); }

		public static object GetServiceFromElement(IAcfElement element, Type serviceType)
		{ return AcfVsxUtility.GetServiceFromElement(element, serviceType); }

		public static T GetServiceFromElement<T>(IAcfElement element) where T : class
		{ return AcfVsxUtility.GetServiceFromElement<T>(element); }

		public static object GetServiceFromPart(IAcfPart part, Type serviceType)
		{ return AcfVsxUtility.GetServiceFromPart(part, serviceType); }

		public static T FindSubpart<T>(IAcfPart part) where T : class, IAcfPart
		{ return AcfVsxUtility.FindSubpart<T>(part); }

		public static T FindSubpart<T>(IAcfSelection selection) where T : class, IAcfPart
		{ return AcfVsxUtility.FindSubpart<T>(selection); }

		#endregion [ Services ]

		#region [ VerifyModifiable ]

		/// <summary>
		/// Uses the part's name when it is an IAcfNamedPart with a non-empty name, formatted into
		/// the named message. Otherwise the generic text is returned.
		/// </summary>
		public static string FormatNonModifiableMessage(IAcfPart part)
		{ string name = part is IAcfNamedPart ? ((IAcfNamedPart)part).Name : null;
			if (!string.IsNullOrEmpty(name))
			{ return string.Format(CultureInfo.CurrentCulture, Acf.Globalization.Acf.NonModifiableName, name); }
			else
			{ return Acf.Globalization.Acf.NonModifiable; }
		}

		#endregion [ VerifyModifiable ]

		/// <summary>
		/// Returns the stored lock object. If the field is null, a new object is made on each read,
		/// so callers would not share it.
		/// </summary>
		[Browsable(false)]
		public object SyncRoot
		{ get { return _syncRoot ?? new object(); } }
	}
}
