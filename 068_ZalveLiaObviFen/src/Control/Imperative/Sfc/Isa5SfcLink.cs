/*
 * A link between two SFC elements whose geometry is a broken line. Its first point is its input
 * port and its last point is its output port. UpdatePorts rebuilds a two-point line from the
 * effective ports of From and To, unless IsGraphicallyLinked finds that the current line already
 * joins them. From and To are only changed when the link validator accepts the pairing. Clone
 * copies the points into new point objects and shares the From and To references.
 */
using ZalveLia.Acf;
using ZalveLia.Acf.Control;
using ZalveLia.Acf.Control.Imperative.Sfc;
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.Acf.Core.Graphical;
using System.Linq;

namespace ZalveLia.ObviFen.Control.Imperative.Sfc
{
	public class Isa5SfcLink : Isa5SfcLinkBase, IIsa5SfcLink
	{
		public Isa5SfcLink(IAcfElement context)
			: base(context)
		{
		}

		public override IAcfPoint[] GetInputPorts()
		{
			// An empty line has no ports. Otherwise the link has exactly one input port at the
			// first point, and GetOutputPorts likewise has one at the last point.
			if (!BrokenLine.Points.Any()) return new AcfPoint[0];
			return new[] { BrokenLine.Points.First() };
		}

		public override IAcfPoint[] GetOutputPorts()
		{
			if (!BrokenLine.Points.Any()) return new AcfPoint[0];
			return new[] { BrokenLine.Points.Last() };
		}

		public override void UpdatePorts()
		{
			// Do not update port graphically if it is connected to broken line
			if (IsGraphicallyLinked()) return;

			// Update broken line fro logical linking information
			BrokenLine.Points.Clear();
			// The points are cleared before these checks. So a link that is missing an end, or
			// whose ends report no effective port, is left with an empty line.
			var from = From as Isa5SfcElement;
			var to = To as Isa5SfcElement;
			if (from == null || to == null) return;
			var pointOut = from.GetEffectiveOutputPort(to);
			if (pointOut == null) return;
			var pointIn = to.GetEffectiveInputPort(from);
			if (pointIn == null) return;

			// The line holds new AcfPoint objects built from each port's Pt, not the elements'
			// port instances.
			BrokenLine.Points.Add(new AcfPoint(pointOut.Pt));
			BrokenLine.Points.Add(new AcfPoint(pointIn.Pt));
		}

		public bool IsGraphicallyLinked()
		{
			var from = From as Isa5SfcElement;
			var to = To as Isa5SfcElement;
			if (from == null || to == null) return false;

			// Fewer than two points cannot join two ports, so such a line is never treated as
			// graphically linked.
			if (BrokenLine.Points.Count < 2) return false;
			var firstPoint = GetInputPorts().First();
			var lastPoint = GetOutputPorts().First();
			// A line with bends counts as linked when its ends lie on any output port of From and
			// any input port of To, not only the effective ones.
			if (BrokenLine.Points.Count > 2)
			{
				return from.GetOutputPorts().Contains(firstPoint) &&
				       to.GetInputPorts().Contains(lastPoint);
			}

			// Case when logical link and graphical link are the same
			var logicalPointIn = to.GetEffectiveInputPort(from);
			if (logicalPointIn == null || !logicalPointIn.Equals(lastPoint)) return false;

			var logicalPointOut = from.GetEffectiveOutputPort(to);
			if (logicalPointOut == null || !logicalPointOut.Equals(firstPoint)) return false;

			return true;
		}

		protected override IAcfValidator CreateValidatorCore()
		{
			return Isa5SfcLinkValidator.Singleton;
		}

		protected override void SetFromCore(IAcfSfcElement from)
		{
			// If the new From cannot pair with the current To, the call returns silently and From
			// keeps its old value. SetToCore follows the same rule for To.
			if (!Isa5SfcLinkValidator.IsValidLink(from, To)) return;

			Isa5SfcLinkValidator.ValidateLinkPreceedingElement(this, from);
			base.SetFromCore(from);
		}

		protected override void SetToCore(IAcfSfcElement to)
		{
			if (!Isa5SfcLinkValidator.IsValidLink(From, to)) return;

			Isa5SfcLinkValidator.ValidateLinkSucceedingElement(this, to);
			base.SetToCore(to);
		}

		public object Clone()
		{
			// The clone is built through the factory with the same Context and the same endpoints.
			Isa5SfcLink newLink = Isa5SfcLanguageContainerFactory.CreateLink(Context);
			foreach (var point in BrokenLine.Points)
			{
				newLink.BrokenLine.Points.Add(new AcfPoint(point.Pt));
			}

			newLink.From = From;
			newLink.To = To;

			return newLink;
		}
	}
}
