/*
 * Maps one network parameter definition to a Parameter element. Name, format, comment and the two
 * network-scope flags pass through the parameter object. The default and access columns are read
 * from and written to its Net_ParametersRow directly.
 */
using ZalveLia.ObviFen.DataImport;
using ZalveLia.ObviFen.DeviceManagement;

namespace ZalveLia.ObviFen.DataImport.Xml
{
	public class XNetworkParameter : XmlBase
	{
		public override string ElementName { get { return "Parameter"; } }

		public string Name
		{
			get { return ReadAttribute(() => this.Name); }
			set { WriteAttribute(() => this.Name, value); }
		}

		public Isa5Format Format
		{
			get { return ReadAttribute(() => this.Format); }
			set { WriteAttribute(() => this.Format, value); }
		}

		public string Default
		{
			get { return ReadAttribute(() => this.Default); }
			set { WriteAttribute(() => this.Default, value); }
		}

		public Isa5Access Access
		{
			get { return ReadAttribute(() => this.Access); }
			set { WriteAttribute(() => this.Access, value); }
		}

		public string SingleTextLine
		{
			get { return ReadAttribute(() => this.SingleTextLine); }
			set { WriteAttribute(() => this.SingleTextLine, value); }
		}

		public bool LocalNet
		{
			get { return ReadAttribute(() => this.LocalNet); }
			set { WriteAttribute(() => this.LocalNet, value); }
		}

		public bool DistributedNet
		{
			get { return ReadAttribute(() => this.DistributedNet); }
			set { WriteAttribute(() => this.DistributedNet, value); }
		}

		public void Export(Isa5NetworkParameter parameter, ExportOptions options)
		{
			ZalveLia.ObviFen.ProjectStructure.Net_ParametersRow row = parameter.GetRow();

			this.Name = parameter.Name;
			this.Format = parameter.Format;
			// Each column is handed to GetValue as a lambda together with its null flag, instead
			// of being read here.
			this.Default = GetValue<string>(() => row.Default, row.IsDefaultNull());
			// Access is stored as an integer column and cast to Isa5Access; Import casts it back
			// to int.
			this.Access = (Isa5Access)GetValue<int>(() => row.RefAccess, row.IsRefAccessNull());
			// The parameter's comment travels in the SingleTextLine attribute.
			this.SingleTextLine = parameter.Comment;
			this.LocalNet = parameter.LocalNet;
			this.DistributedNet = parameter.DistributedNet;
		}

		public void Import(Isa5NetworkParameter parameter, ImportOptions options)
		{
			ZalveLia.ObviFen.ProjectStructure.Net_ParametersRow row = parameter.GetRow();

			parameter.Name = this.Name;
			parameter.Format = this.Format;
			// Import assigns every field unconditionally, so each existing value is overwritten by
			// the element's attribute.
			row.Default = this.Default;
			row.RefAccess = (int)this.Access;
			parameter.Comment = this.SingleTextLine;
			parameter.LocalNet = this.LocalNet;
			parameter.DistributedNet = this.DistributedNet;
		}
	}
}
