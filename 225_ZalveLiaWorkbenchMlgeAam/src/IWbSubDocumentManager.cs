using System;
using System.Collections;
using System.Collections.Generic;

namespace ZalveLia.Workbench.Mlge.Aam
{
  /// <summary>
  /// Defines the document manager, which holds all documents of a container.
  /// </summary>
	public interface IWbSubDocumentManager : IEnumerable<IWbSubDocument>, IEnumerable, System.IDisposable
	{
    /// <summary>
    /// Adds the specified document.
    /// </summary>
    /// <param name="subDoc">The document.</param>
		void	Add(IWbSubDocument subDoc);

    /// <summary>
    /// Removes the specified document.
    /// </summary>
    /// <param name="subDoc">The document.</param>
		void	Remove(IWbSubDocument subDoc);

    /// <summary>Is any sub document modified?</summary>
    bool IsAnySubDocumentModified { get; }

    /// <summary>Occurs when a document is added.</summary>
    event SubDocumentEventHandler	SubDocumentAdded;

    /// <summary>Occurs when a document is removed.</summary>
    event SubDocumentEventHandler	SubDocumentRemoved;
	}
}
