/*
 * Holds string constants naming well-known properties; every value equals its constant's
 * identifier.
 */
namespace ZalveLia.Workbench.DocumentGenerator.Internal.ViewPoint
{
	public static class WbDocumentGeneratorWellKnownProperty
	{
		/// <summary>
		/// Const values are baked into referencing assemblies at compile time, so changing a value
		/// needs those assemblies rebuilt to match.
		/// </summary>
		public const string Name = "Name";
		public const string Comment = "Comment";
		public const string Fields = "Fields";

		public const string Datatypes = "Datatypes";

		/// <summary>
		/// IO device keys: names, parameters, channels and channel parameters.
		/// </summary>
		public const string IODevicesNames = "IODevicesNames";

		public const string IODevicesParameters = "IODevicesParameters";

		public const string IODevicesChannels = "IODevicesChannels";

		public const string IODevicesChannelsParameters = "IODevicesChannelsParameters";

		/// <summary>
		/// Producer and consumer group and variable keys, plus error variables.
		/// </summary>
		public const string ProducerGroups = "ProducerGroups";
		public const string ConsumerGroups = "ConsumerGroups";
		public const string ProducerVariables = "ProducerVariables";
		public const string ConsumerVariables = "ConsumerVariables";
		public const string ErrorVariables = "ErrorVariables";

		/// <summary>
		/// Target, connection and network keys.
		/// </summary>
		public const string TargetsNames = "TargetsNames";
		public const string TargetsDatatypes = "TargetsDatatypes";
		public const string TargetsFeatures = "TargetsFeatures";
		public const string Connections = "Connections";
		public const string NetworkTypeName = "NetworkTypeName";
		public const string NetworkName = "NetworkName";
		public const string ConnectionParameters = "ConnectionParameters";
		public const string Alias = "Alias";
		public const string Datatype = "Datatype";
		public const string Wiring = "Wiring";
		public const string Dimension = "Dimension";
		public const string InitialValue = "InitialValue";
		public const string Custom = "Custom";
	}
}
