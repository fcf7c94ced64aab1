/*
 * Writes an SFC language container: its kind, then every element of every collection it holds,
 * each through its own generator one tab deeper.
 */
using System.Linq;
using ZalveLia.Acf;
using ZalveLia.Acf.Control;
using ZalveLia.ObviFen.Control.Imperative.Sfc;

namespace ZalveLia.ObviFen.Core.Diagnostics.Sfc
{
    internal class Isa5SfcLanguageContainerTextGenerator : Isa5SfcElementTextGenerator
    {
        private Isa5SfcLanguageContainer LanguageContainer
        {
            get { return (Isa5SfcLanguageContainer)Element; }
        }

        protected override void Generate()
        {
            base.Generate();
            Writer.WriteLine("{0}Language container : {1}", Margin, ((IAcfLanguageContainer)LanguageContainer).Kind);
            var collections = LanguageContainer.GetCollections();
            // Flattens the collections, in order, into one sequence; Cast throws if a bound item
            // is not an IAcfElement.
            var elements = collections.SelectMany(collection => collection.BindingList.Cast<IAcfElement>());
            foreach (var element in elements )
            {
                Generate(this, element, Writer, Margin + "\t");
            }
        }
    }
}
