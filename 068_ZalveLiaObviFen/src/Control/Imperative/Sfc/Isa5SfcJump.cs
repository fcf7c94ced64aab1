/*
 * A jump link in an SFC chart, drawn as a broken line whose second and third points both sit at
 * the jump's Point plus a fixed delta and serve as its input and output ports. UpdatePorts pads
 * and reshapes that line. It puts the first point on the source element's first output port and
 * the last point on the target's first input port, falling back to the port position when an end
 * is missing or has no ports. Setting Step writes To and defers a "step" change notice. Clone
 * builds a new jump through the container factory.
 */
using System;
using System.Drawing;
using System.Linq;
using ZalveLia.Acf;
using ZalveLia.Acf.Control.Imperative.Sfc;
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.Acf.Core.Graphical;

namespace ZalveLia.ObviFen.Control.Imperative.Sfc
{
  public class Isa5SfcJump : Isa5SfcLinkBase, IAcfSfcJump
  {
    /// <summary>
    /// Eight by six standard units, each scaled by the container's per-axis coordinate factor and
    /// rounded to whole pixels.
    /// </summary>
    public static readonly Size InputPortDelta =
      new Size((int)Math.Round(8f * Isa5SfcLanguageContainer.StandardCoordinateFactor.X), (int)Math.Round(6f * Isa5SfcLanguageContainer.StandardCoordinateFactor.Y));

    public Isa5SfcJump(IAcfElement context)
      : base(context)
    {
    }

    public override IAcfPoint[] GetInputPorts()
    {
      if (BrokenLine.Points.Count >= 2)
        return new IAcfPoint[] { BrokenLine.Points[1] };
      return new IAcfPoint[0];
    }

    public override IAcfPoint[] GetOutputPorts()
    {
      if (BrokenLine.Points.Count >= 3)
        return new IAcfPoint[] { BrokenLine.Points[2] };
      return new IAcfPoint[0];
    }

    public override void UpdatePorts()
    {
      // With fewer than three points the line is padded to four, so indices 1 and 2 exist below.
      if (BrokenLine.Points.Count() < 3)
      {
        for (var i = BrokenLine.Points.Count; i < 4; i++)
        {
          BrokenLine.Points.Add(new AcfPoint());
        }
      }

      BrokenLine.Points[1].Pt = Point.Pt + InputPortDelta;
      BrokenLine.Points[2].Pt = BrokenLine.Points[1].Pt;

      var fromIsa = From as Isa5SfcElement;
      var toIsa = To as Isa5SfcElement;

      if (fromIsa == null || !fromIsa.GetOutputPorts().Any())
      {
        BrokenLine.Points[0].Pt = BrokenLine.Points[1].Pt;
      }
      else
      {
        BrokenLine.Points[0].Pt = fromIsa.GetOutputPorts().First().Pt;
      }

      if (toIsa == null || !toIsa.GetInputPorts().Any())
      {
        // With four points, Last is index 3, so the target end stays separate from the output
        // port. With exactly three, Last is index 2 and moves the output port itself.
        BrokenLine.Points.Last().Pt = BrokenLine.Points[1].Pt;
      }
      else
      {
        BrokenLine.Points.Last().Pt = toIsa.GetInputPorts().First().Pt;
      }
    }

    protected override IAcfValidator CreateValidatorCore()
    {
      return Isa5SfcJumpValidator.Singleton;
    }

    protected override Type GetHelpType()
    {
      return typeof(IAcfSfcJump);
    }

    #region Custom Properties

    public IAcfStep Step
    {
      get
      {
        return (IAcfStep)To;
      }
      set
      {
        SetStep(value);
        NotifyPropertiesChanged();
      }
    }

    private void SetStep(IAcfSfcElement step)
    {
      // Assigning the current step returns early, so no "step" change is deferred.
      if (step == Step)
      {
        return;
      }

      To = step;

      DeferPropertyChanged("step");
    }
    #endregion

    #region Equality Members

    public override int GetHashCode()
    {
      return base.GetHashCode();
    }

    public override bool Equals(object obj)
    {
      var baseResult = base.Equals(obj);
      if (!baseResult)
      {
        return false;
      }

      var isaJump = obj as Isa5SfcJump;
      if (isaJump == null)
      {
        return false;
      }

      // Beyond base equality, two jumps must also share an equal Point.
      return isaJump.Point.Equals(Point);
    }

    #endregion

    #region Cloneable Members
    public object Clone()
    {
      var clone = Isa5SfcLanguageContainerFactory.CreateJump(Context);

      // Each point is copied into a new AcfPoint, so editing the clone's line leaves the
      // original's untouched.
      foreach (var point in BrokenLine.Points)
      {
        clone.BrokenLine.Points.Add(new AcfPoint(point.Pt));
      }

      clone.Point.Pt = Point.Pt;
      // The ends are shared references, not copies, so the clone links the same elements.
      clone.From = From;
      clone.To = To;
      return clone;
    }
    #endregion
  }
}
