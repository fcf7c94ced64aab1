/*
 * Supplies each document with one LdAsciiTokenTagger that uses the provider's classification
 * types. GetTagger stores the tagger as a singleton in the document's properties, so repeated
 * requests return the same instance. TaggerFactory carries the document and provider into the
 * argument-free creator delegate.
 */
namespace ZalveLia.Workbench.Mlge.LanguageContainer.LD.TextInput.Syntax
{
    using ActiproSoftware.Text;
    using ActiproSoftware.Text.Tagging;
    using ActiproSoftware.Text.Tagging.Implementation;

    public class LdAsciiTokenTaggerProvider : TaggerProviderBase<LdAsciiTokenTagger>, ICodeDocumentTaggerProvider
    {
        private readonly LdAsciiClassificationTypeProvider classificationTypeProvider;

        public LdAsciiTokenTaggerProvider(LdAsciiClassificationTypeProvider classificationProvider)
        {
            this.classificationTypeProvider = classificationProvider;
        }

        public ITagger<T> GetTagger<T>(ICodeDocument document) where T: ITag
        {
            // Only tag types the LdAsciiTokenTagger can be cast to are served; any other T returns
            // null.
            if (typeof(ITagger<T>).IsAssignableFrom(typeof(LdAsciiTokenTagger)))
            {
                TaggerFactory factory = new TaggerFactory(this, document);
                // The key is always typeof(ITagger<ITokenTag>), whatever T is, so every served tag
                // type shares the same tagger in a given document.
                return (ITagger<T>)document.Properties.GetOrCreateSingleton<LdAsciiTokenTagger>(typeof(ITagger<ITokenTag>), new ActiproSoftware.Text.Utility.PropertyDictionary.Creator<LdAsciiTokenTagger>(factory.CreateTagger));
            }
            return null;
        }

        /// <summary>
        /// Holds the document and provider because the Creator delegate takes no arguments.
        /// </summary>
        private class TaggerFactory
        {
            private readonly ICodeDocument documentValue;
            private readonly LdAsciiTokenTaggerProvider providerValue;

            internal TaggerFactory(LdAsciiTokenTaggerProvider provider, ICodeDocument document)
            {
                this.providerValue = provider;
                this.documentValue = document;
            }

            public LdAsciiTokenTagger CreateTagger()
            {
                return new LdAsciiTokenTagger(this.documentValue, this.providerValue.classificationTypeProvider);
            }
        }
    }
}
