/*
 * Wraps one VarNetPara data row as an element, and each property reads or writes a column of the
 * row held in _row. SetRow supplies that row and Dispose drops it, so a row must be attached
 * before any property is used. The Name, RefFormat, Default, LocalNet and DistributedNet setters
 * write only when the demand for the EditVarNetPara feature succeeds. The RefVarNetPara, RefNet
 * and Number setters write under SyncRoot without that demand. Null columns read as false or as an
 * empty comment, and the owning database is reached through the row's table.
 */
#region Using directives
using System;
using ZalveLia.ObviFen ;
using ZalveLia.ObviFen.Utilities;
using ZalveLia.ObviFen.ComponentModel;
using ZalveLia.Acf;
using ZalveLia.ObviFen.FeatureMatrix;
using ZalveLia.Acf.Core.Rights;
using ZalveLia.ObviFen.Control.Iec61131;
using System.CodeDom;
using ZalveLia.Acf.Control;
using System.Windows.Controls;
using System.Windows.Markup;
using ZalveLia.ObviFen.Core.Authoring;
using ZalveLia.ObviFen.Aam.Util;
using ZalveLia.ObviFen.Viewpoints;
using System.ComponentModel.Design;
#endregion

namespace ZalveLia.ObviFen.Control
{
	/// <summary>
	/// NetPara corresponding to the DB VarNetPara table.
	/// </summary>
	public class Isa5VarNetPara : AcfServiceProviderElement,
		IIsa5VarNetPara, IIsa5DatabaseWrapper
	{
		#region Fields
		/// <summary>
		/// The <see cref="T:ZalveLia.ObviFen.ProjectStructure.VarNetParaRow"/> instance.
		/// </summary>
		private ProjectStructure.VarNetParaRow _row;
		#endregion
		#region Constructor

		/// <summary>
		/// Constructor
		/// </summary>
		public Isa5VarNetPara() : base()
		{
			// Edit rights for this element are tied to the EditVarNetPara feature.
			this._editFeature =
				//
				// Sets NetPara edit feature.
				//
				Isa5ControlFeatures.EditVarNetPara;
		}
		#endregion

		#region IsaAcf5Element overrides
		/// <summary>
		/// Attaches the backing row under SyncRoot, and every property dereferences _row through
		/// this reference.
		/// </summary>
		internal void SetRow(ProjectStructure.VarNetParaRow Row)
		{
			lock (SyncRoot)
			{
				_row = Row;
			}
		}

		internal ProjectStructure.VarNetParaRow GetRow()
		{
			return _row;
		}

		/// <summary>
		/// Clean non-managed resources
		/// </summary>
		/// <param name="disposing">true if managed and unmanaged resources
		/// need disposable, false if only unmanaged resources.</param>
		protected override void Dispose(bool disposing)
		{
			// Releases the row reference before base disposal, so the element no longer holds on
			// to the dataset row.
			_row = null;
			base.Dispose(disposing);
		}

		protected override bool DemandFeature(
			Guid featureId, IAcfFeatureArgs args)
		{
			// When no feature arguments are given, the element itself is passed as the argument,
			// so the demand always has a target.
			return Isa5Element.ProcessDemandFeature(featureId,
				AcfFeatureArgs.IsNullOrEmpty(args) ?
					new AcfElementFeatureArg(this) : args);
		}
		#endregion

		#region IIsa5VarNetPara Members

		public string Name
		{
			get
			{
				return _row.Name;
			}
			set
			{
				// Name is written only when the demand returns true; a false result leaves the row
				// unchanged.
				if (
				base.DemandFeature(
					"SetName",
					Isa5ControlFeatures.EditVarNetPara,
					AcfFeatureArgs.Empty))
				{
					_row.Name = value;
				}
			}
		}

		public string FullName
		{
			get { return String.Empty; }
		}

		public int RefVarNetPara
		{
			get
			{
				lock (SyncRoot)
				{
					return GetRow().RefVarNetPara;
				}
			}
			set
			{
				lock (SyncRoot)
				{
					GetRow().RefVarNetPara = value;
				}
			}
		}

		public int RefNet
		{
			get
			{
				lock (SyncRoot)
				{
					return GetRow().RefNet;
				}
			}
			set
			{
				lock (SyncRoot)
				{
					GetRow().RefNet = value;
				}
			}
		}

		public int Number
		{
			get
			{
				lock (SyncRoot)
				{
					return GetRow().Number;
				}
			}
			set
			{
				lock (SyncRoot)
				{
					GetRow().Number = value;
				}
			}
		}


		public int RefFormat
		{
			get
			{
				lock (SyncRoot)
				{
					return GetRow().RefFormat;
				}
			}
			set
			{
				if (
				base.DemandFeature(
					"SetRefFormat",
					Isa5ControlFeatures.EditVarNetPara,
					AcfFeatureArgs.Empty))
				{
					lock (SyncRoot)
					{
						GetRow().RefFormat = value;
					}
				}
			}

		}

		public string Default
		{
			get
			{
				lock (SyncRoot)
				{
					return GetRow().Default;
				}
			}
			set
			{
				if (
				base.DemandFeature(
					"SetDefault",
					Isa5ControlFeatures.EditVarNetPara,
					AcfFeatureArgs.Empty))
				{
					lock (SyncRoot)
					{
						GetRow().Default = value;
					}
				}
			}
		}

        public int RefAccess
        {
            get
            {
                return 0;
            }
            set
            {
            }
        }

		public bool LocalNet
		{
			get
			{
				// The typed column getter cannot return a null value, so a null LocalNet column is
				// reported as false.
				if (_row.IsLocalNetNull())
				{
					return false;
				}
				return _row.LocalNet;
			}
			set
			{
				if (
				base.DemandFeature(
					"SetLocalNet",
					Isa5ControlFeatures.EditVarNetPara,
					AcfFeatureArgs.Empty))
				{
					_row.LocalNet = value;
				}
			}
		}

		public bool DistributedNet
		{
			get
			{
				// A null DistributedNet column reads as false, in the same way as LocalNet.
				if (_row.IsDistributedNetNull())
				{
					return false;
				}
				return _row.DistributedNet;
			}
			set
			{
				if (
				base.DemandFeature(
					"SetDistributedNet",
					Isa5ControlFeatures.EditVarNetPara,
					AcfFeatureArgs.Empty))
				{
					_row.DistributedNet = value;
				}
			}
		}

		#endregion

		#region IIsa5Part

		protected override string GetCommentCore()
		{
			// A null SingleTextLine column gives an empty comment rather than failing in the typed
			// getter.
			if (GetRow().IsSingleTextLineNull())
			{
				return String.Empty;
			}

			return GetRow().SingleTextLine;
		}

		protected override void SetCommentCore(
			string comment)
		{
			_row.SingleTextLine = comment;
		}

		ProjectStructure IIsa5DatabaseWrapper.GetDatabase()
		{
			lock (SyncRoot)
			{
				// The row's table belongs to a ProjectStructure dataset, and the cast returns that
				// dataset as the database holding this row.
				return (ProjectStructure)_row.Table.DataSet;
			}
		}

		#endregion
	}
}
