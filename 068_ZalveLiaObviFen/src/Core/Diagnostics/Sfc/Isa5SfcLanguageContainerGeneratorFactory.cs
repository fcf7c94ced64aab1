/*
 * Supplies the map from SFC element types to their text generators. It covers the container,
 * steps, action controls, actions, transitions, broken lines, sequence controls, jumps, links and
 * macro calls.
 */
using System.Collections.Generic;
using ZalveLia.ObviFen.Control.Imperative.Sfc;

namespace ZalveLia.ObviFen.Core.Diagnostics.Sfc
{
    public class Isa5SfcLanguageContainerGeneratorFactory : Isa5TextGeneratorFactory
    {
        /// <summary>
        /// The pairs are produced lazily on every lookup and tried in this order. The first key the
        /// element type is assignable to decides, so an element matching two keys gets the
        /// generator of the one listed first. A type matching none makes CreateGenerator return
        /// null.
        /// </summary>
        protected override IEnumerable<KeyValuePair<System.Type, System.Type>> GetGenerators()
        {
            yield return new KeyValuePair<System.Type, System.Type>(typeof(Isa5SfcLanguageContainer), typeof(Isa5SfcLanguageContainerTextGenerator));
            yield return new KeyValuePair<System.Type, System.Type>(typeof(Isa5SfcStep), typeof(Isa5SfcStepTextGenerator));
            yield return new KeyValuePair<System.Type, System.Type>(typeof(Isa5SfcActionControl), typeof(Isa5SfcActionControlTextGenerator));
            yield return new KeyValuePair<System.Type, System.Type>(typeof(Isa5SfcAction), typeof(Isa5SfcActionTextGenerator));
            yield return new KeyValuePair<System.Type, System.Type>(typeof(Isa5SfcTransition), typeof(Isa5SfcTransitionTextGenerator));
            yield return new KeyValuePair<System.Type, System.Type>(typeof(Isa5SfcBrokenLine), typeof(Isa5SfcBrokenLineTextGenerator));
            yield return new KeyValuePair<System.Type, System.Type>(typeof(Isa5SfcSequenceControl), typeof(Isa5SfcSequenceControlTextGenerator));
            yield return new KeyValuePair<System.Type, System.Type>(typeof(Isa5SfcJump), typeof(Isa5SfcJumpTextGenerator));
            yield return new KeyValuePair<System.Type, System.Type>(typeof(Isa5SfcLink), typeof(Isa5SfcLinkTextGenerator));
            yield return new KeyValuePair<System.Type, System.Type>(typeof(Isa5SfcMacroCall), typeof(Isa5SfcMacroCallTextGenerator));
        }
    }
}
