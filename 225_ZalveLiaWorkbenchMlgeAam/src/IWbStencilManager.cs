using System;
using ZalveLia.Acf.Control;
using ZalveLia.Acf.Core.Authoring;

namespace ZalveLia.Workbench.Mlge.Aam
{
  /// <summary>
  /// Defines a manager of container of element used in the stencil palette.
  /// </summary>
  /// <seealso cref="ZalveLia.Acf.Core.Authoring.IAcfStencilManager" />
  /// <seealso cref="System.Collections.Generic.IEnumerable{ZalveLia.Acf.Core.Authoring.IAcfStencil}" />
  /// <seealso cref="ZalveLia.Workbench.Mlge.Aam.IWbPartManager{System.Guid, ZalveLia.Workbench.Mlge.Aam.IWbStencil}" />
  /// <seealso cref="System.Collections.Generic.IDictionary{System.Guid, ZalveLia.Workbench.Mlge.Aam.IWbStencil}" />
  /// <seealso cref="ZalveLia.Workbench.Mlge.Aam.IWbFactory{ZalveLia.Workbench.Mlge.Aam.IWbElementShape}" />
  /// <seealso cref="ZalveLia.Workbench.Aam.IWbPart" />
  /// <seealso cref="ZalveLia.Acf.IAcfFactory" />
  /// <seealso cref="ZalveLia.Acf.IAcfPart" />
  /// <seealso cref="System.Collections.Generic.IEnumerable{ZalveLia.Workbench.Mlge.Aam.IWbStencil}" />
  /// <seealso cref="System.Collections.IEnumerable" />
  [System.Runtime.InteropServices.Guid("3b22c77f-d1dd-45fe-9ded-cd608b00e9de")]
  public interface IWbStencilManager : IAcfStencilManager, System.Collections.Generic.IEnumerable<IAcfStencil>, IWbPartManager<System.Guid, IWbStencil>, IWbFactory<IWbElementShape>
  {
    /// <summary>
    /// Creates a shape given an element. The GUID will serve to pick the corresponding stencil which takes care of creating and drawing this shape.
    /// </summary>
    /// <param name="language">The language.</param>
    /// <param name="part">The document Part that will be visualized by this drawing shape.</param>
    /// <param name="document">The document which is creating this shape.</param>
    /// <returns>A shapes that can draw the element properly.</returns>
    IWbElementShape CreateElementShape(ZalveLia.Acf.Control.AcfLanguageContainerKind language, ZalveLia.Acf.IAcfElement part, IWbSubDocument document);

    /// <summary>
    /// Creates a shape given a type. The GUID will serve to pick the corresponding stencil which takes care of creating and drawing this shape.
    /// </summary>
    /// <param name="language">The language.</param>
    /// <param name="part">The document Part that will be visualized by this drawing shape.</param>
    /// <param name="type">The element's type.</param>
    /// <param name="document">The document which is creating this shape.</param>
    /// <returns>
    /// A shapes that can draw the element properly.
    /// null if not shape found.
    /// </returns>
    IWbElementShape CreateElementShape(AcfLanguageContainerKind language, ZalveLia.Acf.IAcfElement part, Type type, IWbSubDocument document);
  }
}
