using System;
using ZalveLia.Acf.Control;

namespace ZalveLia.Workbench.Mlge.Aam
{
  /// <summary>
  /// Defines manager of language container document of POUs
  /// </summary>
	public interface IWbLanguageContainerTypeManager : IWbContainerTypeManager, IWbPartManager<System.Guid, System.Type>,
		IWbFactory<IWbContainerDocument>, IWbFactory<IWbContainerSight>,
		IWbFactory<IWbLanguageContainerDocument>, IWbFactory<IWbLanguageContainerSight>
	{
    /// <summary>
    /// Gets the appropriate language container document depending in its kind.
    /// </summary>
    /// <param name="languageKind"></param>
    /// <param name="masterDoc"></param>
    /// <returns></returns>
    IWbLanguageContainerDocument GetAppropriate(AcfLanguageContainerKind languageKind, IWbMasterDocument masterDoc);

    /// <summary>
    /// Gets the appropriate language container sight.
    /// </summary>
    /// <param name="masterSight">The master sight.</param>
    /// <param name="document">The document.</param>
    /// <returns>Sight appropriate to this document.</returns>
    IWbLanguageContainerSight GetAppropriate(IWbMasterSight masterSight, IWbLanguageContainerDocument document);
	}
}
