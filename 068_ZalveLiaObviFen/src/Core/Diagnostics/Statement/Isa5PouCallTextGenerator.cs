/*
 * Adds a POU call's details to the expression diagnostic dump. After the base lines, each member
 * that is not null is written as a "Name : value" line indented one tab past Margin. A null member
 * produces no line at all.
 */
namespace ZalveLia.ObviFen.Core.Diagnostics.Statement
{
  using ZalveLia.Acf;
  using ZalveLia.ObviFen.Control.Imperative;

  internal class Isa5PouCallTextGenerator : Isa5ExpressionTextGenerator
  {
    #region Properties

    private Isa5PouCall PouCall
    {
      get { return (Isa5PouCall)Expression; }
    }

    #endregion

    #region Protected methods definitions

    protected override void Generate()
    {
      base.Generate();

      // CalledPouName and InstanceName are written as stored text. CalledPou, Instance,
      // CalledPouEN and CalledPouENO below are written through their Name.
      if (PouCall.CalledPouName != null)
      {
        Writer.WriteLine(string.Format("{0}CalledPouName : {1}", Margin + "\t", PouCall.CalledPouName));
      }
      if (PouCall.InstanceName != null)
      {
        Writer.WriteLine(string.Format("{0}InstanceName : {1}", Margin + "\t", PouCall.InstanceName));
      }
      if (PouCall.CalledPou != null)
      {
        Writer.WriteLine(string.Format("{0}CalledPou : {1}", Margin + "\t", PouCall.CalledPou.Name));
      }
      if (PouCall.Instance != null)
      {
        Writer.WriteLine(string.Format("{0}Instance : {1}", Margin + "\t", PouCall.Instance.Name));
      }
      if (PouCall.CalledPouEN != null)
      {
        Writer.WriteLine(string.Format("{0}CalledPouEN : {1}", Margin + "\t", PouCall.CalledPouEN.Name));
      }
      if (PouCall.CalledPouENO != null)
      {
        Writer.WriteLine(string.Format("{0}CalledPouENO : {1}", Margin + "\t", PouCall.CalledPouENO.Name));
      }
      // Edges are printed in the order left, top, right, bottom, so edges 10, 20, 110 and 60 give
      // "Bounds : 10, 20, 110, 60".
      if (PouCall.Bounds != null)
      {
        Writer.WriteLine(string.Format("{0}Bounds : {1}, {2}, {3}, {4}", Margin + "\t", PouCall.Bounds.Rect.Left, PouCall.Bounds.Rect.Top, PouCall.Bounds.Rect.Right, PouCall.Bounds.Rect.Bottom));

      }
    }

    #endregion
  }
}
