/*
 * AST node for a variable that carries the Variable id and reports Name as its Value, while
 * setting Value goes to the base class. Tree construction fills in Name.
 */
using ActiproSoftware.Text.Parsing;
using ActiproSoftware.Text.Parsing.Implementation;

namespace ZalveLia.Workbench.Mlge.LanguageContainer.LD.TextInput.Ast
{
    public class VariableAstNode : AstNodeBase
    {
        public override int Id
        {
            get { return LdAsciiAstNodeId.Variable; }
        }

        public string Name { get; set; }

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
