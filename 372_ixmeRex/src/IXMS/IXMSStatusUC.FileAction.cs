/*
 * A private enum inside the status control names the kinds of file operation, with zero meaning
 * unknown.
 */
using System.Windows.Forms;
using ZalveLia.ObviFen;
using ixmeRex.Utility;
using ZalveLia.Acf.Control.Iec61131;
using ZalveLia.Acf.Control;
using ixmeRex.WorkBench;
using ZalveLia.Acf.Core.Authoring;
using EnvDTE;
using ixmeRex.IXMS;

namespace ixmeRex.IXMS
{
	public partial class IXMSStatusUC : UserControl
	{
		private enum FileAction
		{
			FileAction_Unknown = 0,
			FileAction_Upload = 1,
			FileAction_Delete = 2
		}
	}
}
