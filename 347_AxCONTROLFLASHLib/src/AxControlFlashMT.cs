namespace AxCONTROLFLASHLib
{
	using System.ComponentModel;
	using System.Windows.Forms;

	/// <summary>
	/// WinForms host of the multi-run ControlFlash ActiveX class (ControlFlashMTClass). Its default
	/// interface IControlFlashMT extends IControlFlash, so properties, methods and events come from
	/// AxControlFlash; the members that IControlFlashMT adds are here.
	/// </summary>
	[DesignTimeVisible(true), DefaultEvent("OnProgressChanged"), AxHost.Clsid("{c5f6b15c-2f9e-4f7f-818f-2437beb7a7df}")]
	public class AxControlFlashMT : AxControlFlash
	{
		private CONTROLFLASHLib.IControlFlashMT ocx;

		public AxControlFlashMT() :
				base("c5f6b15c-2f9e-4f7f-818f-2437beb7a7df")
		{
		}

		public virtual object FindNVSFiles2(string directory, object pIElectronicKeyDisp)
		{
			if ((this.ocx == null))
			{
				throw new AxHost.InvalidActiveXStateException("FindNVSFiles2", AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			return this.ocx.FindNVSFiles2(directory, pIElectronicKeyDisp);
		}

		public virtual void RunMT(object nVSScript, int handle)
		{
			if ((this.ocx == null))
			{
				throw new AxHost.InvalidActiveXStateException("RunMT", AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			this.ocx.RunMT(nVSScript, handle);
		}

		public virtual void SetSecurityUserName(string bstrUserDisplayName, string bstrUserFullName)
		{
			if ((this.ocx == null))
			{
				throw new AxHost.InvalidActiveXStateException("SetSecurityUserName", AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			this.ocx.SetSecurityUserName(bstrUserDisplayName, bstrUserFullName);
		}

		protected override void AttachInterfaces()
		{
			base.AttachInterfaces();
			try
			{
				this.ocx = ((CONTROLFLASHLib.IControlFlashMT)(this.GetOcx()));
			}
			catch (System.Exception)
			{
			}
		}
	}
}
