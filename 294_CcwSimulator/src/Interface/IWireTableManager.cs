/*
 * Declares managing the wire table: building its records from a controller view model, showing and
 * activating its window, importing, exporting and clearing records, stopping the delay process,
 * and reacting to output updates.
 */
using System.Collections.Generic;

namespace Ccw.Simulator.Interface
{
	public interface IWireTableManager
	{
		/// <summary>
		/// Takes the controller view model that the records are built from.
		/// </summary>
		void InitWireTableRecords(IControllerViewModel viewModel);

        void ShowWireTableWindow();
        void ActivateWireTableWindow();

        List<IWireTableRecordViewModel> ImportWireTable();

		void ExportWireTable(List<IWireTableRecordViewModel> records);

		void ClearWireTable();

	    void StopDelayProcess();
		void OnUpdateOutputs();
	}
}
