/*
 * Splits an option string into parameters. Double-quoted text becomes a single value with its
 * quotes removed, and the rest is split on spaces. Parse stores the result in the Parameters
 * property.
 */
#region

using System.Text.RegularExpressions;

#endregion

namespace ZalveLia.MLConverter.Vsx
{
    internal class CommanlineOptionsParser
    {
        private string[] parameters;

        public CommanlineOptionsParser()
        {
        }

        public string[] Parameters
        {
            get { return parameters; }
        }

        public void Parse(string options)
        {
            ExtractParameters(ref options);
        }

        protected virtual string[] ExtractParameters(ref string options)
        {
            // Null or empty input returns early and leaves Parameters as it was, which is null
            // before any successful parse.
            if (string.IsNullOrEmpty(options))
            {
                return null;
            }

            // The pattern is greedy, so one match spans from the first to the last double quote;
            // for example "a b" c gives the values a b and c.
            var reg = new Regex("\"[\\w|\\W]*\"");
            MatchCollection myMatchCollection = reg.Matches(options);
            var myStringArray1 = new string[myMatchCollection.Count];
            string[] myStringArray3;
            int intIndex;
            for (intIndex = 0; intIndex < myMatchCollection.Count; intIndex++)
            {
                myStringArray1[intIndex] = myMatchCollection[intIndex].Value;
                options = options.Replace(myStringArray1[intIndex], "");
                myStringArray1[intIndex] = myStringArray1[intIndex].Replace("\"", "");
            }
            myStringArray3 = options.Split(new[] {' '}, System.StringSplitOptions.RemoveEmptyEntries);
            // Quoted values are placed first, then the space-separated ones, whatever their order
            // in the input.
            parameters = new string[myStringArray1.Length + myStringArray3.Length];
            intIndex = 0;
            for (var intIndex1 = 0; intIndex1 < myStringArray1.Length; intIndex1++)
            {
                parameters[intIndex] = myStringArray1[intIndex1];
                intIndex++;
            }
            for (int intIndex2 = 0; intIndex2 < myStringArray3.Length; intIndex2++)
            {
                parameters[intIndex] = myStringArray3[intIndex2];
                options = options.Replace(myStringArray3[intIndex2], "");
                intIndex++;
            }
            return parameters;
        }
    }
}
