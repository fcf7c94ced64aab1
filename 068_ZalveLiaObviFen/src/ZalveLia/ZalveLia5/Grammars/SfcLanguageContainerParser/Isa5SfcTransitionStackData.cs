/*
 * Collects the parsed parts of an SFC transition on the parser stack: source step names, target
 * step names and a list of code infos. CreateStatementCore turns them into an Isa5SfcTransition.
 * The from and to name lists become preceding and succeeding step references. The code infos
 * supply the position and, when present, the body, comment and priority. Each optional part is
 * applied only when found, so a transition without it keeps whatever the factory gave it.
 */
using System.Collections.Generic;
using System.Linq;
using ZalveLia.Acf;
using ZalveLia.Acf.Control;
using ZalveLia.Acf.Control.Imperative.Sfc;
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.ObviFen.Control.Imperative.Sfc;
using Oblelin.Parser;

namespace ZalveLia.ObviFen.Grammars.SfcLanguageContainerParser
{
    internal class Isa5SfcTransitionStackData : Isa5SfcElementStackData<Isa5SfcTransition>
    {
        #region Fields

        private readonly Isa5SfcListStackData<AcfTokenStackData> _stepNamesFromStackData;
        private readonly Isa5SfcListStackData<AcfTokenStackData> _stepNamesToStackData;

        #endregion

        #region Properties

        public Isa5SfcListStackData<Isa5SfcCodeInfoStackData> CodeInfosStackData { get; private set; }
        public IAcfElement Context { get; private set; }

        #endregion

        #region Constructor

        public Isa5SfcTransitionStackData(IAcfElement context,
                                          Isa5SfcListStackData<AcfTokenStackData> stepNamesFromStackData,
                                          Isa5SfcListStackData<AcfTokenStackData> stepNamesToStackData,
                                          Isa5SfcListStackData<Isa5SfcCodeInfoStackData> codeInfosStackData)
        {
            Context = context;
            _stepNamesFromStackData = stepNamesFromStackData;
            _stepNamesToStackData = stepNamesToStackData;
            CodeInfosStackData = codeInfosStackData;
        }

        #endregion

        protected override Isa5SfcTransition CreateStatementCore()
        {
            var transition = Isa5SfcLanguageContainerFactory.CreateTransition(Context);

            // Preceding references come from the from-names and succeeding ones from the to-names;
            // swapping the two lists would reverse the transition's direction.
            transition.EnqueuePreceedingStepReferences(CreateStepReferences(Context, _stepNamesFromStackData));
            transition.EnqueueSucceedingStepReferences(CreateStepReferences(Context, _stepNamesToStackData));

            transition.Point.Pt = ExtractPosition(CodeInfosStackData);

            // Only the first language-info entry among the code infos becomes the body; later ones
            // are ignored, and with none the body is left unset.
            var languageInfoStackData = GetLanguageInfoStackData();
            if (languageInfoStackData != null)
            {
                transition.SetBody(languageInfoStackData.Statement);
            }

            var comment = ExtractComment(CodeInfosStackData);
            if (comment != null)
            {
                transition.SetComment(comment);
            }

            // A null priority means none was given, so the transition's existing value is left
            // untouched instead of being overwritten.
            var priority = ExtractPriority(CodeInfosStackData);
            if (priority != null)
            {
                transition.Priority = priority.Value;
            }

            return transition;
        }

        /// <summary>
        /// Builds one reference per name token, in token order, each holding only the token text
        /// and the shared context; duplicate names are kept.
        /// </summary>
        private static IEnumerable<Isa5SfcStepReference> CreateStepReferences(IAcfElement context, AcfValueStackData<List<AcfTokenStackData>> stepNamesStackData)
        {
            var stepReferences = new List<Isa5SfcStepReference>();
            foreach (var stepNameStackData in stepNamesStackData.Value)
            {
                var stepReference = new Isa5SfcStepReference(context);
                stepReference.Name = stepNameStackData.Text;
                stepReferences.Add(stepReference);
            }
            return stepReferences;
        }

        private Isa5SfcLanguageInfoStackData GetLanguageInfoStackData()
        {
            return CodeInfosStackData.Value.OfType<Isa5SfcLanguageInfoStackData>().FirstOrDefault();
        }
    }
}
