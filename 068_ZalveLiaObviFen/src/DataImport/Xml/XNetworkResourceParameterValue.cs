/*
 * Holds one resource's value for a network parameter, identified by network name and parameter
 * name. Import writes back only Value; the two names serve the lookup in the collection.
 */
using ZalveLia.ObviFen.DataImport;
using ZalveLia.ObviFen.Control.Iec61131;
using ZalveLia.Acf.Control;
using ZalveLia.ObviFen.DeviceManagement;

namespace ZalveLia.ObviFen.DataImport.Xml
{
	public class XNetworkResourceParameterValue : XmlBase
	{
		public override string ElementName { get { return "NetworkParameterValue"; } }

		public string NetworkName
		{
			get { return ReadAttribute(() => this.NetworkName); }
			set { WriteAttribute(() => this.NetworkName, value); }
		}

		public string Name
		{
			// A missing Name or Value attribute reads as an empty string.
			get { return ReadAttribute(() => this.Name, string.Empty); }
			set { WriteAttribute(() => this.Name, value); }
		}

		public string Value
		{
			get { return ReadAttribute(() => this.Value, string.Empty); }
			set { WriteAttribute(() => this.Value, value); }
		}

		public void Export(IIsa5ResourceNetworkParameterValue parameter, ExportOptions options)
		{
			this.NetworkName = parameter.ResourceNetworkParameter.ParentSymbolicElement.Name;
			this.Name = parameter.ResourceNetworkParameter.Name;
			// A null value is exported as an empty string.
			this.Value = parameter.Value == null ? string.Empty : parameter.Value.ToString();
		}

		public void Import(IIsa5ResourceNetworkParameterValue parameterValue, ImportOptions options)
		{
			// The stored text is wrapped in a new AcfValue, which replaces the previous value
			// object.
			parameterValue.Value = new AcfValue(this.Value);
		}
	}
}
