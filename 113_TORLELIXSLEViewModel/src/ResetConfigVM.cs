/*
 * Reset configuration for an SMF block: it collects SOF instance IDs and, when parameters are
 * collected, encodes them into the first two of the six SMF parameters.
 */
using System;
using System.Collections.Generic;
using TORLELIX.SLE.Interfaces;
using TORLELIX.Utility;
using TORLELIX.ContextHelper;
using TORLELIX.ModelInterface;
using TORLELIX.ModelInterface.Common;
using TORLELIX.SLE.Model;

namespace TORLELIX.SLE.ViewModel
{
	public class ResetConfigVM : TestSrcsWithAdvSettingsVM
	{
		public ResetConfigVM(SMFFunctionBlockVM parent) : base(parent)
		{
		}

		protected override void CollectParameters()
		{
			// Base parameters are collected first, so the Param1 and Param2 values set below
			// overwrite whatever the base wrote there. The list becomes a quantity (Param1) and a
			// pin arrangement (Param2); the configured input result is not used.
			base.CollectParameters();

			byte qty;
			byte pinArrangement;
			byte configuredInput;
			FWMatrixHelper.ConvertSMFListToLLAParams(sofInstancesList_, out qty, out pinArrangement, out configuredInput);
			((SixParamsType)SmfParams).Param2 = pinArrangement;
			((SixParamsType)SmfParams).Param1 = qty;
		}

		/// <summary>
		/// Holds each instance ID at most once, in the order it was added.
		/// </summary>
		private readonly List<byte> sofInstancesList_ = new List<byte>();
		public void AddSOFInstance(byte instanceId)
		{
			if (!sofInstancesList_.Contains(instanceId))
			{
				sofInstancesList_.Add(instanceId);
			}
		}
		public void RemoveSOFInstance(byte instanceId)
		{
			if (sofInstancesList_.Contains(instanceId))
			{
				sofInstancesList_.Remove(instanceId);
			}
		}
	}
}
