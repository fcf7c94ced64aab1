/*
 * Function node that reports Name as its Value; assigning Value passes the new value on to the
 * base class.
 */
using ActiproSoftware.Text.Parsing;
using ActiproSoftware.Text.Parsing.Implementation;

namespace ZalveLia.Workbench.Mlge.LanguageContainer.LD.TextInput.Ast
{
    public class UnKnowFunc : FunctionAstNode
    {
        public override string Value
        {
            get
            {
                return Name;
            }
            set
            {
                base.Value = value;
            }
        }
    }
}
