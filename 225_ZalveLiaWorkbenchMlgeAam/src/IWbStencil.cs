using ZalveLia.Acf;
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.Workbench.Aam;

namespace ZalveLia.Workbench.Mlge.Aam
{
  /// <summary>
  /// Defines a container of element used in the stencil palette.
  /// </summary>
  /// <seealso cref="ZalveLia.Workbench.Aam.IWbPart" />
  /// <seealso cref="ZalveLia.Acf.IAcfPart" />
  /// <seealso cref="System.Collections.Generic.IEnumerable{ZalveLia.Acf.Core.Authoring.IAcfStencilPart}" />
  public interface IWbStencil : IWbAcfPart, IWbPart, IAcfPart, System.Collections.Generic.IEnumerable<IAcfStencilPart>
  {
    /// <summary>Get the name of the stencil to be shown in the palette.</summary>
    string Name { get; }

    /// <summary>Is this stencil active (currently in use) ?</summary>
    bool Active { get; set; }

    /// <summary>Is this stencil expanded in its current state ?</summary>
    bool Expanded { get; set; }
  }
}
