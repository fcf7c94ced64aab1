/*
 * Describes a controller variable, and Micro800Device copies its Min and Max into trace
 * definitions.
 */
using System;

namespace Trending.Micro800
{
    public class VariableDefinition
    {
        public string Name { get; set; }

        public Type Type { get; set; }

        public double Min { get; set; }

        public double Max { get; set; }
    }
}
