/*
 * Contract for something that exposes three string-to-string dictionaries: descriptions,
 * additional descriptions and keywords.
 */
using System.Collections.Generic;

namespace LORLEVEX.Model.Core.AddIns
{
    public interface IDeviceDescriptionCatalogData
    {
        IDictionary<string, string> DescriptionDictionary { get; }

        IDictionary<string, string> AdditionalDescriptionDictionary { get; }

        IDictionary<string, string> KeywordsDictionary { get; }
    }
}
