/*
 * Parses a variable definition into an id, a name, a scope, two hex values, a type reference and a
 * length.
 */
using System;

namespace ixmeRex.WorkBench
{
    public class IsaVar
    {
        public int Id { get; private set; }

        public string Name { get; set; }

        public string Comment { get; set; }

        public int Scope { get; private set; }

        public int VA { get; private set; }

        public int User { get; private set; }

        public int TypeRef { get; private set; }

        public int Length { get; private set; }

        public IsaVar()
        {
            Id = 0;
            Name = "";
            Comment = "";
            Scope = 0;
            VA = 0;
            User = 0;
            TypeRef = 0;
            Length = 0;
        }

        public IsaVar(string definition)
        {
            // The definition needs at least twelve fields; words 4, 6, 8, 9 and 10 are not read.
            string[] words = definition.Split('=', ',');

            // Id drops the first character of the text before '='.
            Id = int.Parse(words[0].Substring(1));
            Name = words[1];
            Comment = "";
            Scope = int.Parse(words[2]);
            // VA and User skip two leading characters and parse the rest as hex, so "0x1F" gives
            // 31.
            VA = int.Parse(words[3].Substring(2), System.Globalization.NumberStyles.HexNumber);
            User = int.Parse(words[5].Substring(2), System.Globalization.NumberStyles.HexNumber);
            TypeRef = int.Parse(words[7]);
            Length = int.Parse(words[11]);
        }
    }
}
