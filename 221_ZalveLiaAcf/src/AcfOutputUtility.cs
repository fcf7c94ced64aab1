/*
 * Fetches the IAcfOutput service from the shell's service provider on every read.
 */
namespace ZalveLia.Acf
{
	using ZalveLia.Acf.Core.Shell;
	using System;
	public static class AcfOutputUtility
	{
		public static IAcfOutput OutputService
		{ get { return (IAcfOutput)((IServiceProvider)AcfShell.Shell).GetService(typeof(IAcfOutput)); }
		}
	}
}
