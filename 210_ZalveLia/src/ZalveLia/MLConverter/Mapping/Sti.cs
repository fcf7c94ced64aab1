/*
 * Holds six status fields and renders them as a comma-separated initial-value string.
 */
using System;

namespace ZalveLia.MLConverter.Mapping
{
    public class Sti
    {
        public bool AS { get; set; }

        public bool ENABLED { get; set; }

        public bool PE { get; set; }

        public bool LS { get; set; }

        public bool EX { get; set; }

        public UInt16 SP { get; set; }

        /// <summary>
        /// Initial values as a list of values in format "[AS, ENABLED, PE, LS, EX, SP]"
        /// example: "False,True,False,False,False,0"
        /// </summary>
        /// <returns></returns>
        public string GetInitialValues()
        {
            string initialValues;
            // All-default fields yield null rather than a string. Otherwise the order is AS,
            // ENABLED, PE, LS, EX, SP with bools as "True"/"False": ENABLED set and SP 5 give
            // "False,True,False,False,False,5".
            if (AS == false && ENABLED == false && PE == false && LS == false && EX == false && SP == 0)
            {
                initialValues = null;
            }
            else
            {
                string[] initialValuesList = new string[] { AS.ToString(), ENABLED.ToString(), PE.ToString(), LS.ToString(), EX.ToString(), SP.ToString() };
                initialValues = string.Join(",", initialValuesList);
            }

            return initialValues;
        }

    }
}
