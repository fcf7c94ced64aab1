/*
 * A collection tagger of classification tags that the language registers for each document. It has
 * no logic of its own, so it marks only the ranges that other code adds to its collection.
 */
namespace ZalveLia.Workbench.Mlge.LanguageContainer.LD.TextInput.Syntax
{
    using ActiproSoftware.Text;
    using ActiproSoftware.Text.Tagging;
    using ActiproSoftware.Text.Tagging.Implementation;

    public class UnknownVariableClassificationTagger : CollectionTagger<IClassificationTag>
    {
        public UnknownVariableClassificationTagger(ICodeDocument document) : base("UnknownVariableClassificationTagger", null, document, true)
        {
        }
    }
}
