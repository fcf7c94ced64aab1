/*
 * Declares a monitoring session provider that adds no members, fields or overrides of its own. All
 * of its behavior is inherited from AcfMonitoringSessionProvider, and its base list restates the
 * IAcfMonitoringSessionProvider interface.
 */
namespace ZalveLia.ObviFen.DeviceManagement
{
	using System.ComponentModel.Design;
	using System.Windows.Threading;
	using System.Windows;
	
	using ZalveLia.Acf;
	using ZalveLia.Acf.Control;
	using ZalveLia.Acf.DeviceManagement;
	using ZalveLia.Acf.Fieldbus.Monitor;
	using ZalveLia.Acf.Control.Imperative;
	using ZalveLia.Acf.Globalization;
	using ZalveLia.Acf.Core;
	
	using ZalveLia.ObviFen;
	using ZalveLia.ObviFen.Control;
	using ZalveLia.ObviFen.Globalization;
	using ZalveLia.ObviFen.ComponentModel;
	
	using ZalveLia.DotNet.Util;
	using ZalveLia.Statistics.Util;
	
	using OPC = Softing.OPCToolbox;
	using OPCClient = Softing.OPCToolbox.Client;

	public class Isa5MonitoringSessionProvider
		: AcfMonitoringSessionProvider, IAcfMonitoringSessionProvider
	{
	}
}
