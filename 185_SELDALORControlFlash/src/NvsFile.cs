/*
 * Parses a text file of IdentityN and IdentityMaskN lines into NvsIdentity objects, then finds
 * which one matches a device's vendor ID, product type and product code. Read wraps the private
 * constructor. The constructor checks every line against one regex and turns each of the three
 * values into a ushort through GetUshortForm. It creates an identity for each IdentityN line and
 * attaches an IdentityMaskN line to the identity with the same index. GetMaskedIdentityPath then
 * asks each identity in turn for its path and returns the first non-empty one.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;

namespace SELDALOR.ControlFlash
{
    public class NvsFile
    {
        public IEnumerable<NvsIdentity> Identities { get { return _identities; } }

        private List<NvsIdentity> _identities = new List<NvsIdentity>();
        /// <summary>
        /// Any failure while reading or parsing is caught here and returned as null, so callers
        /// must check for null. This covers a missing file, a bad value, a mask without its
        /// identity, a repeated index and a file with no identities.
        /// </summary>
        public static NvsFile Read(string fileName)
        {
            try
            {
                return new NvsFile(fileName);
            }
            catch (Exception)
            {
                return null;
            }
        }

        private NvsFile(string fileName)
        {
            var lines = File.ReadAllLines(fileName);
            Dictionary <int, NvsIdentity > identities = new Dictionary<int,NvsIdentity>();
            // Matches lines such as "Identity1 = 0x0001, 7, 0x0050" and captures the first three
            // comma-separated values. The index after Identity or IdentityMask is a single digit,
            // and anything after the third value is ignored.
            var regEx = new Regex(@"(Identity\d|IdentityMask\d)\s*=\s*(?<VENDORID>.*?),\s*(?<PRODUCTTYPE>.*?),\s*(?<PRODUCTCODE>.*?)(,|\s|$).*", RegexOptions.IgnoreCase);
            for (int i = 0; i < lines.Length; i++)
            {
                var match = regEx.Match(lines[i]);
                if (match.Success)
                {
                    if (String.IsNullOrEmpty(match.Groups[1].Value) ||
                    String.IsNullOrEmpty(match.Groups["VENDORID"].Value) ||
                    String.IsNullOrEmpty(match.Groups["PRODUCTTYPE"].Value) ||
                    String.IsNullOrEmpty(match.Groups["PRODUCTCODE"].Value))
                    {
                        throw new Exception("Nvs file is not in expected format");
                    }

                    // The mask test comes first because every IdentityMask name also starts with
                    // Identity. A mask line is rejected if no earlier Identity line has its index,
                    // so masks must come after their identity in the file.
                    if (match.Groups[1].Value.StartsWith("IdentityMask"))
                    {
                        var index = int.Parse(match.Groups[1].Value.Replace("IdentityMask", string.Empty));
                        if (identities.ContainsKey(index))
                        {
                            identities[index].SetMask(GetUshortForm(match.Groups["VENDORID"].Value),
                                GetUshortForm(match.Groups["PRODUCTTYPE"].Value),
                                GetUshortForm(match.Groups["PRODUCTCODE"].Value));
                        }
                        else
                        {
                            throw new Exception("Nvs file is not in expected format");
                        }
                    }
                    else if (match.Groups[1].Value.StartsWith("Identity"))
                    {
                        var index = int.Parse(match.Groups[1].Value.Replace("Identity", string.Empty));
                        NvsIdentity i1 = new NvsIdentity(
                        GetUshortForm(match.Groups["VENDORID"].Value),
                        GetUshortForm(match.Groups["PRODUCTTYPE"].Value),
                        GetUshortForm(match.Groups["PRODUCTCODE"].Value));
                        if (i1 != null)
                        {
                            // Add throws on a repeated index, so two Identity lines with the same
                            // digit make Read return null.
                            identities.Add(index, i1);
                        }
                    }
                }
            }

            if (identities.Values.Count == 0)
            {
                throw new Exception("Nvs file has no identities");
            }

            _identities = identities.Values.ToList();
        }

        /// <summary>
        /// Returns an empty string, not null, when no identity matches.
        /// </summary>
        public string GetMaskedIdentityPath(short vendorID, short productType, short productCode)
        {
            foreach (var identity in _identities)
            {
                var identityPath = identity.GetNVSPath(vendorID, productType, productCode);
                if (!string.IsNullOrEmpty(identityPath))
                {
                    return identityPath;
                }
            }

            return string.Empty;
        }

        private ushort GetUshortForm(string value)
        {
            ushort result;
            // Decimal text is tried first, so "80" gives 80. Otherwise only a lowercase "0x"
            // prefix followed by hex digits is accepted: "0x50" also gives 80, while "50h" or
            // "0X50" throws. Values above 0xFFFF fail both parses; the hex one fails by overflow
            // in Convert.ToUInt16.
            if (!ushort.TryParse(value, out result))
            {
                if (value.StartsWith("0x") && Regex.IsMatch(value.Substring(2), @"\A\b[0-9a-fA-F]+\b\Z"))
                {
                    result = Convert.ToUInt16(value.Substring(2), 16);
                }
                else
                {
                    throw new Exception("Identity values read are not in the proper format");
                }
            }

            return result;
        }
    }
}
