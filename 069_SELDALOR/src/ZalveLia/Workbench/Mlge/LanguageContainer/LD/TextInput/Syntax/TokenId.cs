/*
 * Defines the numeric token ids used by the lexer, the token reader and the tagger. It answers
 * Actipro's id queries by reflecting over its own public static fields. Ids run from 1 to 25.
 * Every constant has its own value, and 10 is used by none.
 */
namespace ZalveLia.Workbench.Mlge.LanguageContainer.LD.TextInput.Syntax
{
    using ActiproSoftware.Text.Lexing.Implementation;
    using System;
    using System.Linq;
    using System.Reflection;

    public class TokenId : TokenIdProviderBase
    {
        /// <summary>
        /// Values must stay unique: GetKey and GetDescription return the first field whose value
        /// matches.
        /// </summary>
        public const int BranchEnd = 13;
        public const int BranchStart = 12;
        public const int Boolean = 15;
        public const int Comma = 5;
        public const int ConstantString = 0x12;
        public const int Dot = 4;
        public const int Euler = 0x13;
        public const int Eneno = 0x17;
        public const int Float = 9;
        public const int Function = 11;
        public const int Identifier = 3;
        public const int InputsCount = 0x16;
        public const int Integer = 8;
        public const int NewLine = 2;
        public const int NextBranch = 14;
        public const int Pound = 0x15;
        public const int Operator = 20;
        public const int OpenSquareBracket = 6;
        public const int OtherSystemNumber = 0x19;
        public const int ClosedSquareBracket = 7;
        public const int Question = 0x10;
        public const int Tab = 24;
        public const int UnKnown = 0x11;
        public const int Whitespace = 1;

        /// <summary>
        /// Equals OtherSystemNumber (0x19 = 25), the highest constant.
        /// </summary>
        public override int MaxId
        {
            get
            {
                return 0x19;
            }
        }

        public override int MinId
        {
            get
            {
                return 1;
            }
        }


        /// <summary>
        /// Finds the constant whose value equals id and returns its Description attribute, or its
        /// name if it has none. None of the constants here has the attribute, so the name is
        /// returned, such as "Pound" for 21.
        /// </summary>
        public override string GetDescription(int id)
        {
            foreach (FieldInfo info in GetFields())
            {
                // The boxed int matches only an int field of equal value.
                if (id.Equals(info.GetValue(null)))
                { 
                    object descriptionAttribute = info.GetCustomAttributes(typeof(DescriptionAttribute), false).FirstOrDefault<object>();
                    if (descriptionAttribute != null)
                    {
                        return ((DescriptionAttribute)descriptionAttribute).Description;
                    }
                    return info.Name;
                }
            }
            // Ids no constant uses, such as 10 or 0, give null.
            return null;
        }

        private static FieldInfo[] GetFields()
        {
            // Const fields count as public static, so all the constants are returned; MaxId and
            // MinId are properties and are left out.
            return typeof(TokenId).GetFields(BindingFlags.Public | BindingFlags.Static);
        }

        /// <summary>
        /// Same lookup as GetDescription without the attribute; for example, 14 gives "NextBranch".
        /// </summary>
        public override string GetKey(int id)
        {
            foreach (FieldInfo info in GetFields())
            {
                if (id.Equals(info.GetValue(null)))
                {
                    return info.Name;
                }
            }
            return null;
        }

        public override bool ContainsId(int id)
        {
            // Only the range is checked, so 10 counts as contained even though no constant has
            // that value.
            return ((id >= this.MinId) && (id <= this.MaxId));
        }

        public TokenId()
        {
        }

        /// <summary>
        /// Private, so only this class can apply it to its constants.
        /// </summary>
        private class DescriptionAttribute : Attribute
        {
            private readonly string descriptionValue;

            public DescriptionAttribute(string descriptionValue)
            {
                this.descriptionValue = descriptionValue;
            }

            public string Description
            {
                get
                {
                    return this.descriptionValue;
                }
            }
        }
    }
}
