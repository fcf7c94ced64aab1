/*
 * Carries an IAcfPou, its language container kind and a Go diagram view together as one context
 * object.
 */
using ZalveLia.Acf.Control;
using Northwoods.Go;
using System.ComponentModel;

namespace ZalveLia.Workbench.Galvara.Mlge
{
public class WbContext
{
  /// <summary>
  /// Only code in this assembly can set these properties, and the attributes hide them from
  /// designers and property grids.
  /// </summary>
  [ReadOnly(true)]
  [Browsable(false)]
  public IAcfPou Pou { get; internal set; }

  [ReadOnly(true)]
  [Browsable(false)]
  public AcfLanguageContainerKind LanguageContainerKind { get; internal set; }

  [ReadOnly(true)]
  [Browsable(false)]
  public GoView View { get; internal set; }
}
}
