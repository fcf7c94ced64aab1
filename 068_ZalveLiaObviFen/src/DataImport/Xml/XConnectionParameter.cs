using System;
using ZalveLia.Acf;
using ZalveLia.Acf.Control;
using ZalveLia.ObviFen.Control.Iec61131;
using ZalveLia.ObviFen.DeviceManagement;

namespace ZalveLia.ObviFen.DataImport.Xml
{
    /// <summary>
    /// Represents a <see cref="Isa5ConnectionConnectParameter"/> in the <see cref="XConfigurationReader"/>
    /// </summary>
    public class XConnectionParameter : XmlBase
    {
        /// <summary>
        /// the name of the element in the XML document
        /// </summary>
        public override string ElementName
        {
            get { return "Parameter"; }
        }

        /// <summary>
        /// Name
        /// </summary>
        public string Name
        {
            get { return this.ReadAttribute(() => this.Name); }
            set { this.WriteAttribute(() => this.Name, value); }
        }

        /// <summary>
        /// Value
        /// </summary>
        public string Value
        {
            // A missing attribute reads as empty, and Import then stores an empty value.
            get { return this.ReadAttribute(() => this.Value, String.Empty); }
            set { this.WriteAttribute(() => this.Value, value); }
        }

        /// <summary>
        /// Export the specified <paramref name="parameter"/>
        /// </summary>
        /// <param name="parameter"></param>
        /// <param name="options">Export options</param>
        public void Export(Isa5ConnectionConnectParameter parameter, ExportOptions options)
        {
            this.Name = parameter.ConnectionParameter.Name;
            // The value is written through ToString and read back as a string, so only its text
            // form round-trips.
            this.Value = parameter.Value.ToString();
        }

        /// <summary>
        /// Import to a <paramref name="parameter"/>
        /// </summary>
        /// <param name="parameter"></param>
        /// <param name="options">Import options</param>
        public void Import(Isa5ConnectionConnectParameter parameter, ImportOptions options)
        {
            // Replaces the whole value with a new AcfValue built from the text, not updating the
            // existing one.
            parameter.Value = new AcfValue(this.Value);
        }
    }
}
