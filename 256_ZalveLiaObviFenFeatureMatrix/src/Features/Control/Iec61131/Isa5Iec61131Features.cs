/*
 * Declares two fixed Guid identifiers, one add and one remove, which Isa5FeatureGroups places in
 * its add and remove sets.
 */
using System;

namespace ZalveLia.ObviFen.FeatureMatrix.Features.Control.Iec61131
{
    public static class Isa5Iec61131Features
    {
        public static readonly Guid AddDefinedWord = new Guid("9A30EB3A-F16A-4D4A-9EBD-AA6D6A57F644");
        public static readonly Guid RemoveDefinedWord = new Guid("04DFE36B-96F7-4856-8606-EFCE38E9D9C7");
    }
}
