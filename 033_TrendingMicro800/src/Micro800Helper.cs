/*
 * Derives repeatable identifiers from variable full names by hashing their UTF-8 bytes with
 * SHA-256. It also searches a selection tree recursively for a variable whose derived short
 * identifier equals a given parameter id.
 */
using System;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using Trending.Dto;

namespace Trending.Micro800
{
    public class Micro800Helper
    {
        public static Guid GenerateGuidForString(string fullName)
        {
            // The Guid is built from the first 16 of the 32 hash bytes, so equal names always give
            // equal Guids.
            return new Guid(HashString(fullName).Take(16).ToArray());
        }

        public static ushort GenerateUShortForString(string fullName)
        {
            // Only the first two hash bytes are read, in the machine's byte order, so different
            // names can produce the same id.
            return BitConverter.ToUInt16(HashString(fullName), 0);
        }

        public static byte[] HashString(string input)
        {
            using (var sha = SHA256.Create())
            {
                return sha.ComputeHash(Encoding.UTF8.GetBytes(input));
            }
        }

        public static bool ParameterExists(ushort parameterId, TraceSelectionBaseItem item)
        {
            // Only Variable and VariableParent items are compared, and their full name is hashed
            // the same way as in GenerateUShortForString.
            if (item.TraceTreeItemType == TraceSelectionItemType.Variable || item.TraceTreeItemType == TraceSelectionItemType.VariableParent)
            {
                if (GenerateUShortForString((item as ParameterSelectionItem).FullName) == parameterId)
                    return true;
            }

            // Children are searched depth first, and Any stops at the first match. A null Children
            // list ends that branch.
            if (item.Children != null && item.Children.Any(x => ParameterExists(parameterId, x)))
                return true;

            return false;
        }
    }
}
