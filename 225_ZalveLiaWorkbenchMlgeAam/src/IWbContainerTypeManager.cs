/*
 * Maps document type Guids to implementation types and builds the container documents and sights
 * for them. A container document is created for a master document first, since creating a sight
 * takes that document as docOfSight; GetAppropriate then finds the sight fitting a document for a
 * master sight and returns null when none fits, so callers must check the result.
 */
using System;

namespace ZalveLia.Workbench.Mlge.Aam
{
	/// <summary>
	/// Because two factory interfaces are inherited, an implementing class has two Create(params
	/// object[]) methods that differ only in return type, so at least one of them has to be
	/// implemented explicitly.
	/// </summary>
	public interface IWbContainerTypeManager : IWbPartManager<System.Guid, System.Type>, IWbFactory<IWbContainerDocument>, IWbFactory<IWbContainerSight>
	{
    /// <summary>
    /// Retrieves the elementary sight appropriate to a specific type of document.
    /// </summary>
    /// <param name="masterSight">The master sight.</param>
    /// <param name="document">The document.</param>
    /// <returns>
    /// An elementary sight suitable for type of document. null if not found.
    /// </returns>
    /// <exception cref="System.ArgumentNullException">
    /// masterSight
    /// or
    /// document</exception>
		IWbContainerSight GetAppropriate(IWbMasterSight masterSight, IWbContainerDocument document);

    /// <summary>
    /// Creates a containter document.
    /// </summary>
    /// <param name="guid">The document type identifier.</param>
    /// <param name="masterDoc">The master document.</param>
    /// <param name="containerDoc">The container document.</param>
    /// <exception cref="System.ArgumentNullException">masterDoc</exception>
		void Create(System.Guid guid, IWbMasterDocument masterDoc, out IWbContainerDocument containerDoc);

    /// <summary>
    /// Creates a containter sight.
    /// </summary>
    /// <param name="guid">The document type identifier.</param>
    /// <param name="masterSight">The master sight.</param>
    /// <param name="docOfSight">The document of sight.</param>
    /// <param name="containerSight">The container sight.</param>
    /// <exception cref="System.ArgumentNullException">masterSight</exception>
    void Create(System.Guid guid, IWbMasterSight masterSight, IWbContainerDocument docOfSight, out IWbContainerSight containerSight);
	}
}
