/*
 * Holds the parsed parts of an SFC step on the parser stack until CreateStatementCore turns them
 * into an Isa5SfcStep. The constructor stores the context element, a list of action associations
 * and a list of code infos. The override builds the step through the factory, enqueues one action
 * reference per association and sets the step position from the code infos.
 */
using System.Collections.Generic;
using ZalveLia.Acf;
using ZalveLia.Acf.Control;
using ZalveLia.Acf.Control.Imperative.Sfc;
using ZalveLia.ObviFen.Control.Imperative.Sfc;
using Oblelin.Parser;

namespace ZalveLia.ObviFen.Grammars.SfcLanguageContainerParser
{
    internal class Isa5SfcStepStackData : Isa5SfcElementStackData<Isa5SfcStep>
    {
        #region Fields

        private readonly Isa5SfcListStackData<Isa5SfcActionAssociationStackData> _actionAssociationsStackData;
        private readonly Isa5SfcListStackData<Isa5SfcCodeInfoStackData> _codeInfosStackData;

        #endregion

        #region Properties

        public IAcfElement Context { get; private set; }

        #endregion

        #region Constructor

        public Isa5SfcStepStackData(IAcfElement context,
                                    Isa5SfcListStackData<Isa5SfcActionAssociationStackData> actionAssociationsStackData,
                                    Isa5SfcListStackData<Isa5SfcCodeInfoStackData> codeInfosStackData)
        {
            _actionAssociationsStackData = actionAssociationsStackData;
            _codeInfosStackData = codeInfosStackData;

            Context = context;
        }

        #endregion

        protected override Isa5SfcStep CreateStatementCore()
        {
            var step = Isa5SfcLanguageContainerFactory.CreateStep(Context);

            // References are built in association order and all share the step's context; an empty
            // association list enqueues an empty list.
            var actionReferences = CreateActionReferences(Context, _actionAssociationsStackData);
            step.EnqueueActionReferences(actionReferences);
            step.Point.Pt = ExtractPosition(_codeInfosStackData);

            return step;
        }

        /// <summary>
        /// Each reference takes its name from the association's action-name token text and its
        /// control from the association's Statement, so each association must be able to produce
        /// that statement by now.
        /// </summary>
        private static List<Isa5SfcActionReference> CreateActionReferences(IAcfElement context, AcfValueStackData<List<Isa5SfcActionAssociationStackData>> actionAssociationsStackData)
        {
            var actionReferences = new List<Isa5SfcActionReference>();
            foreach (var actionAssociationStackData in actionAssociationsStackData.Value)
            {
                var actionReference = new Isa5SfcActionReference(context);
                actionReference.Name = actionAssociationStackData.ActionNameStackData.Text;
                actionReference.ActionControl = actionAssociationStackData.Statement;
                actionReferences.Add(actionReference);
            }
            return actionReferences;
        }
    }
}
