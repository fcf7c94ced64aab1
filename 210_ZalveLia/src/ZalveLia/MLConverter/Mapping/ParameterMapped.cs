/*
 * Holds one mapped parameter (name, identifier, direction, order) and also acts as a comparer that
 * sorts parameters by direction through AcfVariableKindComparer, then by ascending Order. Copies
 * share the source's message store by reference, and the MessagesStorage property creates one
 * lazily when none was given. The static BuildCsvInitialValues turns a parameter sequence into a
 * compacted, comma-separated initial-value string.
 */
using ZalveLia.Acf.Control;
using ZalveLia.MLConverter.CAMCCW;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;

namespace ZalveLia.MLConverter.Mapping
{
    [DebuggerDisplay("{Name}")]
    public class ParameterMapped : IComparer<ParameterMapped>
    {
        private readonly AcfVariableKindComparer _kindComparer = new AcfVariableKindComparer();
        private IMessagesStorage _messagesStorage;

        public ParameterMapped()
        {
            
        }

        public ParameterMapped(MessagesStorage messagesStorage)
        {
            _messagesStorage = messagesStorage;
        }

        public ParameterMapped(ParameterMapped copyFrom)
        {
            // A null source leaves every property at its default, with no message store assigned.
            if (copyFrom != null)
            {
                Name = copyFrom.Name;
                Identifier = copyFrom.Identifier;
                Direction = copyFrom.Direction;
                Order = copyFrom.Order;
                _messagesStorage = copyFrom._messagesStorage;
            }
        }

        public string Name { get; set; }

        public string Identifier { get; set; }

        public AcfVariableKind Direction { get; set; }

        public int Order { get; set; }
        
        public string MicroLogixTokenValue { get; set; }

        public IMessagesStorage MessagesStorage
        {
            get
            {
                // Creates a store on first access when none was supplied, so the getter never
                // returns null, and later calls reuse it.
                return _messagesStorage ?? (_messagesStorage = new MessagesStorage());
            }
        }

        public int Compare(ParameterMapped x, ParameterMapped y)
        {
            // Null parameters sort before any non-null one, and two nulls compare equal.
            if (x == null)
            {
                if (y == null)
                {
                    return 0;
                }

                return -1;
            }

            if (y == null)
            {
                return 1;
            }

            var kindResult = _kindComparer.Compare(x.Direction, y.Direction);
            if (kindResult != 0)
            {
                return kindResult;
            }
            
            return x.Order.CompareTo(y.Order);
        }

        public static string BuildCsvInitialValues(IEnumerable<ParameterMapped> parameters)
        {
            string input = string.Empty;
            bool isFirstItem = true;
            foreach (ParameterMapped param in parameters)
            {
                // Names starting with EN: or ENO: are skipped entirely and take no slot in the
                // list.
                if (!param.Name.StartsWith("EN:") && !param.Name.StartsWith("ENO:"))
                {
                    if (isFirstItem)
                        isFirstItem = false;
                    else
                        input += ",";

                    // Every other parameter takes a comma-separated slot, but only inputs fill it
                    // with their Identifier; for example Input "1", an Output, then Input "2" give
                    // "1,,2" before compaction.
                    if (param.Direction == AcfVariableKind.Input)
                    {
                        input += param.Identifier;
                    }
                }
            }

            return InitialValueBuilder.CompactNotation(input);
        }
    }
}
