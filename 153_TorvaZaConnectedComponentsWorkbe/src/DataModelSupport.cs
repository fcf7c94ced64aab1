/*
 * Models the Micro800 interrupt configuration as three lists (interrupts, interrupt types and
 * POUs), plus extension methods that join them. An InterruptEntry is linked to its type by
 * matching InterruptInstance against InterruptType.Number, and to its POU by PouNumber. Type names
 * are grouped by the text before their first digit, so types can be filtered by group. CopyTo
 * moves an entry's values into another entry.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using TorvaZa.ConnectedComponentsWorkbench.Utilities;

namespace TorvaZa.ConnectedComponentsWorkbench.InfoModelBase
{
    #region Support for Micro800InterruptData

    public static class Micro800InterruptDataExtensions
    {
        /// <summary>
        /// Returns the first type whose Number equals the entry's InterruptInstance, or null when
        /// none matches.
        /// </summary>
        public static Micro800InterruptData.InterruptType InterruptTypeOf(this Micro800InterruptData data,
          Micro800InterruptData.InterruptEntry entry)
        {
            return data.InterruptTypes.FirstOrDefault(type => type.Number == entry.InterruptInstance);
        }

        /// <summary>
        /// Returns the first POU whose PouNumber equals the entry's PouNumber, or null when none
        /// matches.
        /// </summary>
        public static Micro800InterruptData.PouEntry PouAssignedTo(this Micro800InterruptData bridge,
          Micro800InterruptData.InterruptEntry entry)
        {
            return bridge.PouList.FirstOrDefault(pou => pou.PouNumber == entry.PouNumber);
        }

        /// <summary>
        /// Copies the five values of oldEntry into newEntry, creating a fresh entry when newEntry
        /// is null, and returns the target so callers can use the result either way.
        /// </summary>
        public static Micro800InterruptData.InterruptEntry CopyTo(this Micro800InterruptData.InterruptEntry oldEntry,
          Micro800InterruptData.InterruptEntry newEntry)
        {
            if (newEntry == null)
            {
                newEntry = new Micro800InterruptData.InterruptEntry();
            }

            newEntry.InterruptInstance = oldEntry.InterruptInstance;
            newEntry.PouNumber = oldEntry.PouNumber;
            newEntry.AssignedPou = oldEntry.AssignedPou;
            newEntry.InterruptType = oldEntry.InterruptType;
            newEntry.Value = oldEntry.Value;

            return newEntry;
        }

        static readonly char[] digits = new char[] { '0', '1', '2', '3', '4', '5', '6', '7', '8', '9' };
        /// <summary>
        /// Takes the text before the first digit, so "Abc12" gives "Abc". When the name has no
        /// digit (index -1) or starts with one (index 0), the whole name is returned.
        /// </summary>
        static string ParseGroupName(string name)
        {
            int index = name.IndexOfAny(digits);
            if (index <= 0)
            {
                return name;
            }
            return name.Substring(0, index);
        }

        public static string GetGroup(this Micro800InterruptData.InterruptType type)
        {
            return ParseGroupName(type.Name);
        }

        /// <summary>
        /// A null group name matches every type; otherwise the type's parsed group must equal it
        /// exactly.
        /// </summary>
        public static bool IsInGroup(this Micro800InterruptData.InterruptType type, string groupName)
        {
            return (groupName == null) || (groupName == type.GetGroup());
        }
    }

    /// <summary>
    /// Data for Micro800 interrupt feature.
    /// </summary>
    public class Micro800InterruptData
    {
        /// <summary>
        /// Data type codes start at 1, so 0 is not a named member.
        /// </summary>
        public enum Micro800InterruptDataTypes
        {
            BOOL = 1,
            SINT = 2,
            DINT = 3,
            REAL = 4,
            TIME = 5,
            STRING = 6,
            LREAL = 7,
            INT = 8,
            LINT = 9,
            USINT = 10,
            UINT = 11,
            UDINT = 12,
            ULINT = 13,
            DATE = 14,
            BYTE = 15,
            WORD = 16,
            DWORD = 17,
            LWORD = 18,
            SAFEBOOL = 19
        }


        /// <summary>
        /// All three lists start empty rather than null.
        /// </summary>
        public Micro800InterruptData()
        {
            InterruptList = new List<InterruptEntry>();
            InterruptTypes = new List<InterruptType>();
            PouList = new List<PouEntry>();
        }

        public List<InterruptEntry> InterruptList { get; set; }
        public List<InterruptType> InterruptTypes { get; set; }
        public List<PouEntry> PouList { get; set; }

        /// <summary>
        /// Names one interrupt kind; GetGroup and IsInGroup read its Name, and InterruptTypeOf
        /// matches its Number.
        /// </summary>
        public class InterruptType
        {
            public InterruptType()
            {
                this.Fields = new List<Fields>();
            }

            public int Number { get; set; }
            public string Name { get; set; }
            public int MaxInstance { get; set; }
            public int RefDefType { get; set; }
            public List<Fields> Fields { get; set; }

            public override string ToString()
            {
                return this.Name;
            }
        }

        public class Fields
        {
            public Fields()
            {
            }

            public Micro800InterruptDataTypes FieldType { get; set; }
            public string Name { get; set; }
            /// <summary>
            /// A public field rather than a property, and it defaults to null.
            /// </summary>
            public int? Value = null;
            public string Comment { get; set; }
        }

        /// <summary>
        /// One configured interrupt; InterruptInstance and PouNumber are the keys the extension
        /// methods use to find its type and POU.
        /// </summary>
        public class InterruptEntry
        {
            public InterruptEntry()
            {

            }

            public string Value { get; set; }
            public int InterruptInstance { get; set; }
            public long PouNumber { get; set; }
            public string InterruptType { get; set; }
            public string AssignedPou { get; set; }

            #region Equals Support

            public override string ToString()
            {
                return String.Format("InterruptEntry: {0},{1},{2}", InterruptInstance, PouNumber, Value);
            }

            /// <summary>
            /// Equality uses only InterruptInstance, PouNumber and Value; InterruptType and
            /// AssignedPou are ignored.
            /// </summary>
            public override bool Equals(object obj)
            {
                if (obj == this) return true;

                InterruptEntry entry = obj as InterruptEntry;
                if (entry == null) return false;

                return entry.InterruptInstance == this.InterruptInstance
                  && entry.PouNumber == this.PouNumber
                  && entry.Value == this.Value;
            }

            public override int GetHashCode()
            {
                return base.GetHashCode();
            }
            #endregion
        }

        public class PouEntry
        {

            public PouEntry()
            {
            }

            public string Name { get; set; }
            public long PouNumber { get; set; }

            #region Equals Support

            public override string ToString()
            {
                return Name;
            }

            /// <summary>
            /// Two POUs are equal when both PouNumber and Name match.
            /// </summary>
            public override bool Equals(object obj)
            {
                if (obj == this) return true;

                PouEntry pou = obj as PouEntry;
                if (pou == null) return false;

                return (pou.PouNumber == this.PouNumber &&
                  pou.Name.Equals(this.Name));
            }

            public override int GetHashCode()
            {
                return base.GetHashCode();
            }
            #endregion
        }
    }


    #endregion

}
