/*
 * Holds one imported binding variable as a Variable element with its name, source symbol, default
 * value text and last-value flag. The element is written by Export here and read by
 * XImportedBindingGroup, which resolves Name through the symbol table. Name, SourceSymbol and
 * DefaultValue read as an empty string when the attribute is absent.
 */
using ZalveLia.Acf;
using ZalveLia.ObviFen.Control;
using ZalveLia.ObviFen.Control.Iec61131;
namespace ZalveLia.ObviFen.DataImport.Xml
{
    public class XImportedBindingVariable : XmlBase
    {
        public override string ElementName
        {
            get { return "Variable"; }
        }

        public string Name
        {
            get { return ReadAttribute(() => Name, string.Empty); }
            set { WriteAttribute(() => Name, value); }
        }

        public string SourceSymbol
        {
            get { return ReadAttribute(() => SourceSymbol, string.Empty); }
            set { WriteAttribute(() => SourceSymbol, value); }
        }

        public string DefaultValue
        {
            get { return ReadAttribute(() => DefaultValue, string.Empty); }
            set { WriteAttribute(() => DefaultValue, value); }
        }

        public bool LastValue
        {
            get { return ReadAttribute(() => LastValue); }
            set { WriteAttribute(() => LastValue, value); }
        }

        public void Export(Isa5Resource res, Isa5ImportedBindingVariable bindingVariable, ExportOptions options)
        {
            // With no variable, Name is not written and reads back as an empty string.
            if (bindingVariable.Variable != null)
            {
                // A variable without a parent is written under its bare name rather than a
                // resource-relative one.
                if (bindingVariable.Variable.Parent == null)
                {
                    // The variable no longer exist
                    Name = bindingVariable.Variable.Name;
                }
                else
                {
                    Name = AcfUtility.GetRelativeName(bindingVariable.Variable, res);
                }
            }

            SourceSymbol = bindingVariable.SourceSymbol;
            // Stored as the default value's string form. On import that string is assigned back to
            // the row unchanged.
            DefaultValue = bindingVariable.DefaultValue.ToString();
            LastValue = bindingVariable.IsLastValue;
        }
    }
}
