using System;
using System.Collections.Generic;

namespace ZalveLia.Workbench.Internal.DocumentGenerator.ViewPoint
{
	/// <summary>
	/// Class attribute for a <see cref="IWbDocumentGeneratorViewpoint"/> that implement the <see cref="WbDocumentGeneratorAttribute"/>
	/// </summary>
	public static class WbDocumentGeneratorWellKnownProperty
	{
		/// <summary>
		/// Viewpoint property keys, matched against WbDocumentGeneratorAttribute.AttributeName and
		/// used as keys in the dictionary returned by GetProperties.
		/// </summary>
		public const string Name = "Name";
		public const string Comment = "Comment";
		public const string Fields = "Fields";
		public const string Datatypes = "Datatypes";
		/// <summary>
		/// The IODevices group describes device names, their parameters, channels and per-channel
		/// parameters as separate keys.
		/// </summary>
		public const string IODevicesNames = "IODevicesNames"; 
		public const string IODevicesParameters = "IODevicesParameters";
		public const string IODevicesChannels = "IODevicesChannels";
		public const string IODevicesChannelsParameters = "IODevicesChannelsParameters";
		/// <summary>
		/// The Targets keys cover target names, features and datatypes as separate keys.
		/// </summary>
		public const string TargetsNames = "TargetsNames" ;
		public const string TargetsFeatures = "TargetsFeatures" ;
		public const string TargetsDatatypes = "TargetsDatatypes" ;
		/// <summary>
		/// Connections and the Network keys cover network wiring data alongside
		/// ConnectionParameters.
		/// </summary>
		public const string Connections = "Connections" ;
		public const string NetworkTypeName = "NetworkTypeName" ; 
		public const string NetworkName = "NetworkName" ;
		public const string ConnectionParameters = "ConnectionParameters" ;
		public const string Alias = "Alias" ;
		public const string Datatype = "Datatype" ;
		public const string Wiring = "Wiring" ;
		public const string Dimension = "Dimension" ;
		public const string InitialValue = "InitialValue" ;
		/// <summary>
		/// Custom is a catch-all key for data that no other well-known name covers.
		/// </summary>
		public const string Custom = "Custom";
	}



	/// <summary>
	/// Provide a mechanism to extract information about an element. The extraction mechanism is based on the Attribute.
	/// Each element published theses attribute using the <see cref="WbDocumentGeneratorAttribute"/> and the viewpoint collect the data.
	/// 
	///	* There are some Well-Known attribue that should be used see <see cref="WbDocumentGeneratorWellKnownProperty"/>
	/// </summary>
	public interface IWbDocumentGeneratorViewpoint
	{
		/// <summary>
		/// Return all known viewpoint property and values.
		/// </summary>
		Dictionary<string,object>GetProperties();

	}
}
