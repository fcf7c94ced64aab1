using System;
using ZalveLia.Acf.DebugEngine;
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.Acf.Control;
using ZalveLia.Workbench.Mlge.Aam.Setting;

namespace ZalveLia.Workbench.Mlge.Aam
{
  /// <summary>
  /// Defines a document that is contained in another document.
  /// </summary>
	public interface IWbSubDocument : IWbDocument, IServiceProvider, System.ComponentModel.INotifyPropertyChanged, System.IDisposable, IWbSettingProvider, Workbench.Aam.IWbPart
	{
		/// <summary>
		/// Gets the master doc.
		/// </summary>
		/// <value>
		/// The master doc.
		/// </value>
		IWbMasterDocument	MasterDoc { get; }
	}
}
