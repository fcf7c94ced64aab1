using System.Drawing;

using ZalveLia.Acf;
using ZalveLia.Acf.Control.Imperative.Sfc;
using ZalveLia.Acf.Core.Graphical;

namespace ZalveLia.ObviFen.Control.Imperative.Sfc
{
	/// <summary>
	/// [Isa 専屬特徵。]<br/>
	/// 提供 []Isa5SFCNetwork[] 的圖元位置基底實作。<br/>
	/// 具備 []圖元位置[] 的功能，會依附於某個 <see cref="LocatedElement"/> 中。<br/>
	/// </summary>
	public class Isa5SfcPoint : AcfPoint
	{
		public Isa5SfcElement LocatedElement { get; set; }
		
		#region Point
		
		/// <summary>
		/// [繼承並覆載。]<br/>
		/// 設定 []SFC 圖元[] 的 []座標點。<br/>
		/// 可覆載此方法，需於呼叫基本的 []AcfPoint.SetPtCore(Point)[] 方法後，再覆載此函式。<br/>
		/// 此函數只能於成員函式內呼叫。<br/>
		/// </summary>
		/// <param name="pt">要設定的 []座標點。[]</param>
		protected override void SetPtCore(Point pt)
		{
			// The old point is read before the base call so the offset can be worked out
			// afterwards.
			var previousPoint = GetPt();
			
			base.SetPtCore(pt);
			
			// Without an owning element there is no broken line to shift and no text location to
			// update.
			if (LocatedElement == null) return;

			// GetPt() is read again instead of using pt, in case the base call adjusted the stored
			// value.
			SyncBrokenLineIfRequired(previousPoint, GetPt());
			
			LocatedElement.UpdateTextBufferLocation();
		}
		
		private void SyncBrokenLineIfRequired(Point previous, Point current)
		{
			// An empty previous point means first placement, so there is no offset and no broken
			// line is moved.
			if (previous.IsEmpty) return;
			
			// Example: moving from (10,20) to (15,18) shifts every broken line point by (5,-2), so
			// the line keeps its shape.
			var diff = new Size(current.X - previous.X, current.Y - previous.Y);
			var provider = LocatedElement as IAcfBrokenLineProvider;
			if (provider == null) return;
			
			foreach (var point in provider.BrokenLine.Points)
				point.Pt = Point.Add(point.Pt, diff);
		}
		
		#endregion
	}
	
}
