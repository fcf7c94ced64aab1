/*
 * Holds one parameter ID, its double value and a flag marking whether that value needs to be
 * written.
 */
using ZenmeTro;

namespace PF755_StartupWizard
{
    public struct ParamIDDValNeedwrite
    {
        public ParameterID PID;
        public double Value;
        public bool NeedToWrite;

        public ParamIDDValNeedwrite(ParameterID pid, double val, bool needToWrite)
        {
            PID = pid;
            Value = val;
            NeedToWrite = needToWrite;
        }
    }
}
