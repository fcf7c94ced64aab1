/*
 * Maps a program to a Program element; its Export and Import move no values in either direction.
 */
using ZalveLia.Acf.Control;
using ZalveLia.ObviFen.Control.Iec61131;

namespace ZalveLia.ObviFen.DataImport.Xml
{
	public class XProgram : XPouInstance
	{
		public override string ElementName { get { return "Program"; } }

		public void Export(Isa5Program pou, ExportOptions options)
		{
		}

		public void Import(Isa5Program program, ImportOptions options)
		{
		}
	}
}
