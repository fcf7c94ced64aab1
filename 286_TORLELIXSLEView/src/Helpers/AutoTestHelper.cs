/*
 * Supplies shared naming constants, most of them composite format templates with numbered
 * placeholders, and turns an IOPinState into a short code string.
 */
using TORLELIX.SLE.Interfaces;

namespace TORLELIX.SLE.View.Helpers
{
    public static class AutoTestHelper
    {
        public static readonly string FBPinStatePropertyName = "State";
        /// <summary>
        /// Equals the first character of every code that GetIOPinStateString returns.
        /// </summary>
        public static readonly char FBPinStatePropertyPrefix = 'S';
        /// <summary>
        /// Takes three arguments; for example, formatting it with "A", 1 and "S0" gives "A_P1_S0".
        /// </summary>
        public static readonly string FBPinNameFormat = "{0}_P{1}_{2}";
        public static readonly string TerminalNameFormat = "R{0}_C{1}_I{2}";
        public static readonly string FunctionBlockNameFormat = "R{0}_C{1}";
        public static readonly string LLAPassthroughNameFormat = "R{0}_C{1}_I{2}";
        public static readonly string ConnectionLineNameFormat = "{0}_AND_{1}";

        public static string GetIOPinStateString(IOPinState state)
        {
            string res = string.Empty;
            // Default, Connected and Selected map to S0, S1 and S2. Any other value matches no
            // case and returns the empty string.
            switch (state)
            {
                case IOPinState.Default:
                    {
                        res += "S0";
                        break;
                    }
                case IOPinState.Connected:
                    {
                        res += "S1";
                        break;
                    }
                case IOPinState.Selected:
                    {
                        res += "S2";
                        break;
                    }
            }
            return res;
        }

    }
}
