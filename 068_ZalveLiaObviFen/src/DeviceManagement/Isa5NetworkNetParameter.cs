/*
 * Wraps an Instance_of_Net_parametersRow, which holds the value of one network parameter, as an
 * element. Value converts between the row's string and an AcfValue, and NetworkParameter finds the
 * defining Net_Parameters row through RefNetParameters. The collection class clears each element's
 * own child collections before an item is removed or the list is cleared.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ZalveLia.Acf;
using ZalveLia.Acf.Control;
using ZalveLia.ObviFen;
using ZalveLia.ObviFen.ComponentModel;
using ZalveLia.ObviFen.FeatureMatrix.Features.DeviceManagement;
using System.Data;


namespace ZalveLia.ObviFen.DeviceManagement
{
	public class Isa5NetworkNetParameter : AcfElement, IIsa5NetworkNetParameter, IIsa5DatabaseWrapper
	{
		private ZalveLia.ObviFen.ProjectStructure.Instance_of_Net_parametersRow _row;

		internal void SetRow(ZalveLia.ObviFen.ProjectStructure.Instance_of_Net_parametersRow row)
		{
			lock (SyncRoot)
			{
				_row = row;
			}
		}

		internal ZalveLia.ObviFen.ProjectStructure.Instance_of_Net_parametersRow GetRow()
		{
			return _row;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				_row = null;
			}

			base.Dispose(disposing);
		}

		public IAcfValue Value
		{
			get
			{
				// Each read builds a new AcfValue from the stored string; the setter stores
				// value.ToString(), so a null value throws.
				IAcfValue value = new AcfValue(_row.Value);
				return value;
			}
			set
			{
				_row.Value = value.ToString();
			}
		}

		public IIsa5NetworkParameter NetworkParameter
		{
			get
			{
				lock (SyncRoot)
				{
					ProjectStructure db = ((IIsa5DatabaseWrapper)this).GetDatabase();
					ProjectStructure.Net_ParametersDataTable netParameters = db.Net_Parameters;
					// Single requires exactly one Net_Parameters row with this RefNetParameters;
					// none or several throw InvalidOperationException.
					return netParameters.Single(NetRef => (NetRef.RefNetParameters == this._row.RefNetParameters)).GetWrapper();
				}
			}
		}

		/// <summary>
		/// Always 0; assignments are ignored.
		/// </summary>
		public int Order
		{
			get
			{
				return 0;
			}
			set
			{
			}
		}

		ProjectStructure IIsa5DatabaseWrapper.GetDatabase()
		{
			lock (SyncRoot)
			{
				return (ProjectStructure)_row.Table.DataSet;
			}
		}
	}

	internal class Isa5NetworkNetParameterCollection : Isa5Collection<IIsa5NetworkNetParameter>
	{
		public Isa5NetworkNetParameterCollection()
			: base(
				Isa5DeviceManagementFeatures.AddNetworkNetParameter,
				Isa5DeviceManagementFeatures.RemoveNetworkNetParameter)
		{
		}

		public Isa5NetworkNetParameterCollection(IEnumerable<IIsa5NetworkNetParameter> networkNetParameters)
			: base(
				Isa5DeviceManagementFeatures.AddNetworkNetParameter,
				Isa5DeviceManagementFeatures.RemoveNetworkNetParameter,
				networkNetParameters)
		{
		}

		protected override void RemoveItemCore(int index)
		{
			// Dependencies are cleared first, while index still points at the element being
			// removed.
			RemoveDependencies(this[index]);
			base.RemoveItemCore(index);
		}

		protected override void ClearItemsCore()
		{
			foreach (IIsa5NetworkNetParameter element in this)
			{
				RemoveDependencies(element);
			}
			base.ClearItemsCore();
		}

		/// <summary>
		/// Empties every collection the element exposes through its BindingList, so removing a
		/// parameter also clears its children.
		/// </summary>
		private static void RemoveDependencies(IAcfElement element)
		{
			foreach (IAcfCollection col in element.GetCollections())
			{
				col.BindingList.Clear();
			}
		}
	}
}
