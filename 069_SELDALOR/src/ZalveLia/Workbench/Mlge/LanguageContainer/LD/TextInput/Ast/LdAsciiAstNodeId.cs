using System.ComponentModel;
using System.Reflection;
using ActiproSoftware.Text.Parsing;
using ActiproSoftware.Text.Parsing.Implementation;

namespace ZalveLia.Workbench.Mlge.LanguageContainer.LD.TextInput.Ast
{
    /// <summary>
    /// Node ids for the ladder text syntax tree, described and keyed by reflecting over the public
    /// constants below.
    /// </summary>
    public class LdAsciiAstNodeId : AstNodeIdProviderBase
    {
        // Make sure any IDs defined here do not conflict with any IDs defined any other AST node id providers.

        [Description("List of Rungs")]
        public const int RungList = 5001;
        [Description("Instruction")]
        public const int Instruction = 5003;
        [Description("Function")]
        public const int Function = 5004;
        [Description("Branch")]
        public const int Branch = 5005;
        [Description("SubBranch")]
        public const int SubBranch = 5006;
        [Description("Variable")]
        public const int Variable = 5007;


        /// <summary>
        /// Every constant here must lie inside MinId to MaxId, or ContainsId will reject it and
        /// this provider will not be asked about it.
        /// </summary>
        public override int MinId
        {
            get { return 5000; }
        }

        public override int MaxId
        {
            get { return 5012; }
        }


        /// <summary>
        /// Checks the declared range only, so an id inside it with no matching constant still
        /// returns true.
        /// </summary>
        public override bool ContainsId(int id)
        {
            return ((id >= this.MinId) && (id <= this.MaxId));
        }

        /// <summary>
        /// Linear reflection scan on every call; the first constant whose value equals the id wins,
        /// so duplicate values would hide later names.
        /// </summary>
        public override string GetDescription(int id)
        {
            // Iterate through the fields of this class
            foreach (FieldInfo field in typeof(LdAsciiAstNodeId).GetFields(BindingFlags.Static | BindingFlags.Public))
            {
                // Find a field whose value matches the desired ID
                if (id.Equals(field.GetValue(null)))
                {
                    // Return the description attribute if it exists
                    object[] attributes = field.GetCustomAttributes(typeof(DescriptionAttribute), false);
                    // Falls back to the field name when no Description attribute is present.
                    return (attributes.Length > 0 ? ((DescriptionAttribute)attributes[0]).Description : field.Name);
                }
            }

            // None found, so just return null
            return null;
        }

        /// <summary>
        /// Returns the constant's field name, or null when no constant has this value.
        /// </summary>
        public override string GetKey(int id)
        {
            // Iterate through the fields of this class
            foreach (FieldInfo field in typeof(LdAsciiAstNodeId).GetFields(BindingFlags.Static | BindingFlags.Public))
            {
                // Find a field whose value matches the desired ID
                if (id.Equals(field.GetValue(null)))
                {
                    // Return the name of the field itself as the key
                    return field.Name;
                }
            }

            // None found, so just return null
            return null;
        }
    }
}
