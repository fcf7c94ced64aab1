/*
 * Holds one array dimension as a pair of 64-bit bounds kept only in memory. Any values are
 * accepted, and nothing requires Lower to be at most Upper. Both bounds start at zero until they
 * are set.
 */
#region Using directives
using System.ComponentModel.Design;
using ZalveLia.ObviFen ;
using ZalveLia.ObviFen.Utilities;
using ZalveLia.Acf;
using ZalveLia.ObviFen.Core.Authoring;
using ZalveLia.ObviFen.FeatureMatrix;
using ZalveLia.ObviFen.Control.Iec61131;
using ZalveLia.Acf.Control;
using System.CodeDom;
using ZalveLia.DotNet.Util;
using ZalveLia.Acf.Core.Rights;
using ZalveLia.ObviFen.ComponentModel;
using ZalveLia.ObviFen.Viewpoints;
using ZalveLia.Acf.Core.Authoring;

#endregion

namespace ZalveLia.ObviFen.Control
{
	public class Isa5VolatileArrayDimension : AcfElement,
		IAcfArrayDimension
	{
		#region IAcfArrayDimension Members

		public long Lower
		{
			get { return this._lower; }
			set { this._lower = value; }
		}

		public long Upper
		{
			get { return this._upper; }
			set { this._upper = value; }
		}

		#endregion
		#region Attributes
		private long _lower;
		private long _upper;
		#endregion
	}
}
