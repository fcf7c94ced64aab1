/*
 * Holds one add and one remove Guid identifier, each parsed from its literal once and listed in
 * Isa5FeatureGroups.
 */
using System;

namespace ZalveLia.ObviFen.FeatureMatrix.Features.Control.Imperative
{
    public class Isa5ImperativeFeatures
    {
        public static readonly Guid AddSfcElement = new Guid("B79F99EF-B933-43FB-87B3-8D5359A59456");
        public static readonly Guid RemoveSfcElement = new Guid("36E5D020-4177-45D9-9B6B-13AF1762070F");
    }
}
