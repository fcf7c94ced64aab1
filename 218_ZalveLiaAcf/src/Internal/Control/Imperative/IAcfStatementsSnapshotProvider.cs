/*
 * Declares a source that returns a snapshot of statements as expressions.
 */
using ZalveLia.Acf.Control.Imperative;
using System.Collections.Generic;

namespace ZalveLia.Acf.Internal.Control.Imperative
{
    public interface IAcfStatementsSnapshotProvider
    {
        IEnumerable<IAcfExpression> GetStatements();
    }
}
