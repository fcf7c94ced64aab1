/*
 * Copies a function block's identifier, keyword, instance-initialisation flag and
 * symbol-monitoring extra byte count between the project and the attributes of a FunctionBlock
 * element. Import reverses Export field for field.
 */
using ZalveLia.ObviFen.Control.Iec61131;
using ZalveLia.ObviFen.DataImport;

namespace ZalveLia.ObviFen.DataImport.Xml
{
    public class XFunctionBlock : XPouInstance
    {
        public override string ElementName { get { return "FunctionBlock"; } }

		public long IdentifierNb
		{
			get { return ReadAttribute(() => this.IdentifierNb); }
			set { WriteAttribute(() => this.IdentifierNb, value); }
		}

		public string Keyword
		{
			get { return ReadAttribute(() => this.Keyword); }
			set { WriteAttribute(() => this.Keyword, value); }
		}

		public bool InitInstance
		{
			get { return ReadAttribute(() => this.InitInstance); }
			set { WriteAttribute(() => this.InitInstance, value); }
		}

		public int SymbMonExtraBytes
		{
			get { return ReadAttribute(() => this.SymbMonExtraBytes); }
			set { WriteAttribute(() => this.SymbMonExtraBytes, value); }
		}

		public void Export(Isa5FunctionBlock pou, ExportOptions options)
		{
			// Null identifier and keyword columns are exported as 0 and an empty string.
			this.IdentifierNb = pou.GetFunctionBlockRow().IsIdentifierNbNull() ? 0 : pou.GetFunctionBlockRow().IdentifierNb;
			this.Keyword = pou.GetFunctionBlockRow().IsKeywordNull() ? string.Empty : pou.GetFunctionBlockRow().Keyword;
			this.InitInstance = pou.ShouldInitializeInstance;
			this.SymbMonExtraBytes = pou.SymbolsMonitoringExtraBytes;
		}

		public virtual void Import(Isa5FunctionBlock pou, ImportOptions options)
		{
			// An identifier beyond int range, such as 3000000000, makes the checked cast throw
			// OverflowException before any field of the row is written.
			pou.GetFunctionBlockRow().IdentifierNb = checked((int)this.IdentifierNb);
			pou.GetFunctionBlockRow().Keyword = this.Keyword;
			pou.ShouldInitializeInstance = this.InitInstance;
			pou.SymbolsMonitoringExtraBytes = this.SymbMonExtraBytes;
		}
    }
}
