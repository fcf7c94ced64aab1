/*
 * Attribute recording a module class's counts of inputs, input groups, outputs and output groups;
 * each is a Byte, so each count ranges from 0 to 255.
 */
namespace SELDALOR.IOFramework
{
    using System;

    [AttributeUsage(AttributeTargets.Class)]
    public class ModuleIOInfoAttribute : Attribute
    {
        public Byte numOfInputs;
        public Byte numOfInputGrps;
        public Byte numOfOutputs;
        public Byte numOfOutputGrps;

        public ModuleIOInfoAttribute(Byte numOfInputs, Byte numOfInputGrps, Byte numOfOutputs, Byte numOfOutputGrps)
        {
            this.numOfInputs = numOfInputs;
            this.numOfInputGrps = numOfInputGrps;
            this.numOfOutputs = numOfOutputs;
            this.numOfOutputGrps = numOfOutputGrps;
        }
    }
}
