/*
 * Carries the file path and flags used to serialize or deserialize an element, and exposes
 * get-only lists of dependent, modified and missing file names and of messages.
 */
using System.Collections.Generic;

namespace ZalveLia.Acf.Core.DistributedComponents
{
    /// <summary>
    /// Serialization and deserialization arguments
    /// </summary>
    public interface IAcfCorePortArguments
    {
        string FilePath { get; set; }

        bool IsIncludingAnnex { get; set; }

        IList<string> DependentFiles { get; }

        IList<string> ModifiedFiles { get; }

        IList<string> MissingFiles { get; }

        bool Recursive { get; set; }

        /// <summary>
        /// Result.Messages
        /// </summary>
        IList<string> Messages { get; }

        bool PreserveIdentity { get; set; }
    }
}
