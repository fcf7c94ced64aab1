/*
 * Restricts moving or resizing a diagram box to callers granted the edit feature for program
 * units. When that demand fails, the new rectangle is ignored without an error.
 */
using System.Drawing;
using ZalveLia.Acf.Control;
using ZalveLia.Acf.Core;
using ZalveLia.Acf.Core.Rights;
using ZalveLia.Acf.Core.Graphical;
using ZalveLia.Acf.ComponentModel;
namespace ZalveLia.ObviFen.Control.Imperative.Fbd
{
	public sealed class Isa5FBDRectangle : AcfAbsoluteRectangle
	{
		protected override void SetRectCore(Rectangle rect)
		{
			if (!base.DemandFeature("SetRectCore", AcfControlFeatures.EditPou, AcfFeatureArgs.Empty))
			{
				return;
			}
			base.SetRectCore(rect);
		}
	}
}
