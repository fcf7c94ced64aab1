/*
 * A field description with an ID, name, type reference, bit offset and length, built either empty
 * or by parsing one definition string.
 */
namespace ixmeRex.WorkBench
{
    using System;

    public class IsaField
    {
        public int Id { get; private set; }
        public string Name { get; set; }
        public int TypeRef { get; private set; }
        public int Offset { get; private set; }       // Bit offset.
        public int Length { get; private set; }
        public string Comment { get; set; }

        public IsaField()
        {
            Id = 0;
            Name = "";
            TypeRef = 0;
            Offset = 0;
            Length = 0;
            Comment = "";
        }

        public IsaField(string definition)
        {
            // For example, "F3=Speed,2,16,8" splits into F3, Speed, 2, 16 and 8, giving Id 3,
            // TypeRef 2, Offset 16 and Length 8. The first character of the first piece is dropped
            // before parsing, and fewer than five pieces throws IndexOutOfRangeException.
            string[] splitDef = definition.Split(new char[] { '=', ',' });
            Id = Int32.Parse(splitDef[0].Substring(1));
            Name = splitDef[1];
            TypeRef = Int32.Parse(splitDef[2]);
            Offset = Int32.Parse(splitDef[3]);

            // Generate hole field has no last field "TypeSize".
            if (splitDef[4].Length > 0)
            {
                Length = Int32.Parse(splitDef[4]);
            }
            else
            {
                Length = 0;
            }

            Comment = "";
        }

    }
}
