/*
 * Serializes an SFC language container into structured-text sections by sending each element to a
 * small per-kind writer class nested in this generator. A synthetic transition named __GT0 is
 * written first. It leads into the initial steps, and its body carries the chart's graphics:
 * sequence controls, links, jumps and generated convergences for steps with several incoming
 * links. Steps, transitions and actions follow, with same-named user-defined SFC actions written
 * once. Each nested writer casts the generator it is handed back to this class and calls its
 * private helpers, so every helper call must pass this instance as the first argument.
 */
namespace ZalveLia.ObviFen.Control.Imperative.Sfc
{
   using System;
   using System.Collections.Generic;
   using System.Drawing;
   using System.IO;
   using System.Linq;
   using Acf;
   using Acf.Control;
   using Acf.Control.Imperative;
   using Acf.Control.Imperative.Sfc;
   using Acf.Core.Authoring;
   using Acf.Core.Graphical;
   using ZalveLia.ObviFen.Core;
   using ZalveLia.ObviFen.Core.Authoring;
   using ZalveLia.ObviFen.Grammars.SfcLanguageContainerParser;

   public class Isa5SfcLanguageContainerGenerator : Isa5SourceCodeGenerator
   {
      /// <summary>
      /// Context is kept for the factory calls that build the synthetic __GT0 transition and the
      /// generated convergences. The dispatch table is built once per instance.
      /// </summary>
      public Isa5SfcLanguageContainerGenerator(IAcfElement context)
      {
         Context = context;
         _generators = CreateGenerators();
      }

      public IAcfElement Context { get; private set; }

      /// <summary>
      /// Only the element and writer are used; the other arguments are ignored. The element must be
      /// an SFC language container, or the cast throws InvalidCastException.
      /// </summary>
      protected override void GenerateSourceCodeCore(Isa5SourceCodeGeneratorOptions options,
                                                     Point coordinateFactor,
                                                     IAcfTextGenerator lastGenerator,
                                                     IAcfElement element,
                                                     TextWriter writer)
      {
         GenerateLanguageContainer((IAcfSfcLanguageContainer) element, writer);
      }

      private void GenerateLanguageContainer(IAcfSfcLanguageContainer languageContainer, TextWriter writer)
      {
         // Do not generate the sfc language container if it does not contain at least an element.
         if (!languageContainer.SfcStatements.Any())
         {
            return;
         }

         // __GT0 comes before every statement, so the graphical layout it carries precedes the
         // steps, transitions and actions in the output.
         GenerateTransitionGt0(languageContainer, writer);

         // Actions with a user-defined SFC body that share a name are written only once. The
         // comparer hashes actions by name, so such duplicates collapse.
         var sfcElementsWithoutDuplicatedActions = languageContainer.SfcStatements.Distinct(new Isa5SfcActionDuplicationComparer());

         foreach (var sfcElement in sfcElementsWithoutDuplicatedActions)
         {
            Generate(sfcElement, writer);
         }
      }

      /// <summary>
      /// Lookup is by exact runtime type, so subclasses of the three mapped types are not matched.
      /// Links, jumps, sequence controls and any other type are skipped here and are written only
      /// from the __GT0 body.
      /// </summary>
      private void Generate(IAcfElement sfcElement, TextWriter writer)
      {
         Action<IAcfElement, TextWriter> generate;
         if (!_generators.TryGetValue(sfcElement.GetType(), out generate))
         {
            return;
         }

         generate(sfcElement, writer);
      }

      /// <summary>
      /// Each helper creates a new writer per call, so per-element fields such as a transition's
      /// cached element are never shared between elements.
      /// </summary>
      private void GenerateStep(IAcfElement step, TextWriter writer)
      {
         var stepGenerator = new Isa5SfcStepStfGenerator();

         stepGenerator.Generate(this, step, writer);
      }

      private void GenerateAction(IAcfElement action, TextWriter writer)
      {
         var actionGenerator = new Isa5SfcActionStfGenerator();

         actionGenerator.Generate(this, action, writer);
      }

      private void GenerateTransition(IAcfElement transition, TextWriter writer)
      {
         var transitionGenerator = new Isa5SfcTransitionStfGenerator();

         transitionGenerator.Generate(this, transition, writer);
      }

      /// <summary>
      /// The __GT0 transition is created only for output and is not added to the container. Its
      /// writer replaces the normal succeeding steps and body.
      /// </summary>
      private void GenerateTransitionGt0(IAcfSfcLanguageContainer container, TextWriter writer)
      {
         var gt0 = Isa5SfcLanguageContainerFactory.CreateTransition(Context);

         gt0.SetInitialName("__GT0");

         var gt0Generator = new Isa5SfcTransitionGt0StfGenerator(Context)
                            {
                               LanguageContainer = container
                            };

         gt0Generator.Generate(this, gt0, writer);
      }

      private void GenerateSequenceControl(IAcfElement sequenceControl, TextWriter writer)
      {
         var sequenceControlStfGenerator = new Isa5SfcSequenceControlStfGenerator();

         sequenceControlStfGenerator.Generate(this, sequenceControl, writer);
      }

      private void GeneratePoint(IAcfElement point, TextWriter writer)
      {
         var pointStfGenerator = new Isa5SfcPointStfGenerator();

         pointStfGenerator.Generate(this, point, writer);
      }

      private void GenerateComment(IAcfElement comment, TextWriter writer)
      {
         var commentStfGenerator = new Isa5SfcCommentStfGenerator();

         commentStfGenerator.Generate(this, comment, writer);
      }

      private void GeneratePriority(IAcfElement prioritized, TextWriter writer)
      {
         var priorityInfoStfGenerator = new Isa5SfcPriorityInfoStfGenerator();
         priorityInfoStfGenerator.Generate(this, prioritized, writer);
      }

      private void GenerateActionComment(IAcfElement action, TextWriter writer)
      {
         var actionCommentStfGenerator = new Isa5SfcActionCommentStfGenerator();

         actionCommentStfGenerator.Generate(this, action, writer);
      }

      private void GenerateBody(IAcfElement body, TextWriter writer)
      {
         var bodyStfGenerator = new Isa5SfcBodyStfGenerator();

         bodyStfGenerator.Generate(this, body, writer);
      }

      private void GenerateInnerLanguageContainer(IAcfElement innerLanguageContainer, TextWriter writer)
      {
         var innerLanguageContainerStfGenerator = new Isa5SfcInnerLanguageContainerStfGenerator();
         innerLanguageContainerStfGenerator.Generate(this, innerLanguageContainer, writer);
      }

      private void GenerateBrokenLine(IAcfElement brokenLine, TextWriter writer)
      {
         var brokenLineStfGenerator = new Isa5SfcBrokenLineStfGenerator();

         brokenLineStfGenerator.Generate(this, brokenLine, writer);
      }

      private void GenerateLink(IAcfElement link, TextWriter writer)
      {
         var linkStfGenerator = new Isa5SfcLinkStfGenerator();

         linkStfGenerator.Generate(this, link, writer);
      }

      private void GenerateJump(IAcfElement jump, TextWriter writer)
      {
         var jumpStfGenerator = new Isa5SfcJumpStfGenerator();

         jumpStfGenerator.Generate(this, jump, writer);
      }

      /// <summary>
      /// Only steps, transitions and actions are top-level output. Every other section is written
      /// from inside these or from __GT0.
      /// </summary>
      private IDictionary<Type, Action<IAcfElement, TextWriter>> CreateGenerators()
      {
         return new Dictionary<Type, Action<IAcfElement, TextWriter>>
                {
                   {typeof (Isa5SfcStep), GenerateStep},
                   {typeof (Isa5SfcTransition), GenerateTransition},
                   {typeof (Isa5SfcAction), GenerateAction}
                };
      }

      private readonly IDictionary<Type, Action<IAcfElement, TextWriter>> _generators;

      /// <summary>
      /// Two elements are equal only when both are actions whose first language container is a
      /// user-fully-defined SFC and whose names match ordinally.
      /// </summary>
      private class Isa5SfcActionDuplicationComparer : AcfPart, IEqualityComparer<IAcfSfcElement>
      {
         public bool Equals(IAcfSfcElement x, IAcfSfcElement y)
         {
            // Non-actions are never equal, not even to themselves, so Distinct keeps every
            // non-action it sees.
            if (!(x is IAcfAction) || !(y is IAcfAction))
            {
               return false;
            }

            var action1 = x as IAcfAction;
            var action2 = y as IAcfAction;

            // Only the first language container of each action is checked. An action with no
            // containers never matches, so all of its occurrences survive.
            var actionContainsLanguageContainer = action1.LangageContainers.Any()   &&
                                                  action1.LangageContainers.First().Kind == AcfLanguageContainerKind.Isa5UserFullDefinedSfc &&
                                                  action2.LangageContainers.Any() &&
                                                  action2.LangageContainers.First().Kind == AcfLanguageContainerKind.Isa5UserFullDefinedSfc;

            return actionContainsLanguageContainer && action1.Name.Equals(action2.Name, StringComparison.Ordinal);
         }

         public int GetHashCode(IAcfSfcElement obj)
         {
            // Actions hash by name so that same-named actions meet in Equals. Other elements use
            // instance hashes.
            var action = obj as IAcfAction;
            // Actions with a null name fall back to the instance hash, like non-actions.
            if (action != null && action.Name != null)
            {
               return StringComparer.Ordinal.GetHashCode(action.Name);
            }

            return obj.GetHashCode();
         }
      }

      /// <summary>
      /// Base for the nested writers. It holds the owning generator so that subclasses can chain to
      /// the private helpers.
      /// </summary>
      private class Isa5SfcElementStfGenerator : AcfTextGenerator
      {
         protected Isa5SfcLanguageContainerGenerator LanguageContainerGenerator { get; private set; }

         protected override void GenerateCore(IAcfTextGenerator lastGenerator, IAcfElement element, TextWriter writer)
         {
            // The cast requires every caller to pass the container generator as lastGenerator; any
            // other generator throws InvalidCastException.
            LanguageContainerGenerator = (Isa5SfcLanguageContainerGenerator) lastGenerator;

            GenerateCore(element, writer);
         }

         protected virtual void GenerateCore(IAcfElement element, TextWriter writer) { }

         /// <summary>
         /// Scales model coordinates to the legacy grid by dividing by the standard coordinate
         /// factor and rounding. For example, a factor of (10, 10) turns (40, 70) into (4, 7). The
         /// checked conversion throws OverflowException instead of wrapping.
         /// </summary>
         protected static Point ConvertToLegacyPoint(Point point)
         {
            return new Point(checked((int) (Math.Round((double) (point.X / Isa5SfcLanguageContainer.StandardCoordinateFactor.X)))),
                             checked((int) (Math.Round((double) (point.Y / Isa5SfcLanguageContainer.StandardCoordinateFactor.Y)))));
         }
      }

      /// <summary>
      /// Wraps its body in a "#info= &lt;Identifier&gt;" line and a "#end_info" line. The base
      /// identifier is empty and its body writes nothing.
      /// </summary>
      private class Isa5SfcCodeInfoStfGenerator : Isa5SfcElementStfGenerator
      {
         protected virtual string Identifier
         {
            get { return string.Empty; }
         }

         protected virtual void GenerateCodeInfoBody(IAcfElement element, TextWriter writer) { }

         protected override void GenerateCore(IAcfElement element, TextWriter writer)
         {
            writer.WriteLine("#info= {0}", Identifier);

            GenerateCodeInfoBody(element, writer);

            writer.WriteLine("#end_info");
         }
      }

      /// <summary>
      /// Adds no body, so its output is just the "#info= Boo" and "#end_info" pair. That is why the
      /// action writer can pass it a null element.
      /// </summary>
      private class Isa5SfcBooInfoStfGenerator : Isa5SfcCodeInfoStfGenerator
      {
         protected override string Identifier
         {
            get { return "Boo"; }
         }
      }

      private class Isa5SfcPointStfGenerator : Isa5SfcCodeInfoStfGenerator
      {
         protected override string Identifier
         {
            get { return "COORD"; }
         }

         protected override void GenerateCodeInfoBody(IAcfElement element, TextWriter writer)
         {
            var point = (IAcfPoint) element;

            // Writes a single "[ x , y ]" line inside a COORD block, using legacy-grid
            // coordinates.
            var convertedPoint = ConvertToLegacyPoint(point.Pt);
            writer.WriteLine("[ {0} , {1} ]", convertedPoint.X, convertedPoint.Y);
         }
      }

      private class Isa5SfcCommentStfGenerator : Isa5SfcCodeInfoStfGenerator
      {
         protected override string Identifier
         {
            get { return "COMMENT"; }
         }

         protected override void GenerateCodeInfoBody(IAcfElement element, TextWriter writer)
         {
            // Any element implementing IAcfCommentedPart works here. The comment text is converted
            // by MakeStComment before writing.
            var commentedPart = (IAcfCommentedPart) element;
            writer.WriteLine(Isa5SfcComment.MakeStComment(commentedPart.Comment));
         }
      }


      /// <summary>
      /// Keeps the COMMENT identifier but puts the action name before the converted comment on the
      /// same line.
      /// </summary>
      private class Isa5SfcActionCommentStfGenerator : Isa5SfcCommentStfGenerator
      {
         protected override void GenerateCodeInfoBody(IAcfElement element, TextWriter writer)
         {
            var action = (Isa5SfcAction) element;

            writer.WriteLine("{0} {1}", action.Name, Isa5SfcComment.MakeStComment(action.Comment));
         }
      }

      private class Isa5SfcPriorityInfoStfGenerator : Isa5SfcCodeInfoStfGenerator
      {
         protected override string Identifier
         {
            get { return "PRIORITY"; }
         }

         /// <summary>
         /// Writes the raw priority value. The transition writer calls this only when the priority
         /// is greater than zero.
         /// </summary>
         protected override void GenerateCodeInfoBody(IAcfElement element, TextWriter writer)
         {
            var transition = (IAcfTransition)element;

            writer.WriteLine(transition.Priority);
         }
      }

      /// <summary>
      /// A LINK block lists the broken-line coordinates first, then FROM and TO references. A
      /// missing endpoint just leaves out its line.
      /// </summary>
      private class Isa5SfcLinkStfGenerator : Isa5SfcCodeInfoStfGenerator
      {
         protected override string Identifier
         {
            get { return "LINK"; }
         }

         protected override void GenerateCodeInfoBody(IAcfElement element, TextWriter writer)
         {
            var link = (Isa5SfcLinkBase) element;

            LanguageContainerGenerator.GenerateBrokenLine(link.BrokenLine, writer);

            if (link.From != null)
            {
               writer.WriteLine("FROM= {0}", MakeReference(link.From));
            }

            if (link.To != null)
            {
               writer.WriteLine("TO= {0}", MakeReference(link.To));
            }
         }

         /// <summary>
         /// Encodes an endpoint as a numeric symbol type followed by its name. Sequence controls
         /// have no name, so they are written as the number alone.
         /// </summary>
         private static string MakeReference(IAcfSfcElement reference)
         {
            var referenceType = default(Isa5SfcSymbolType);

            // The checks are not exclusive, so a later match overwrites an earlier one. An element
            // matching none of them keeps the enum's default value.
            if (reference is IAcfLink)
            {
               referenceType = Isa5SfcSymbolType.SYMB_LNK;
            }
            if (reference is IAcfStep)
            {
               referenceType = Isa5SfcSymbolType.SYMB_STP;
            }
            if (reference is IAcfTransition)
            {
               referenceType = Isa5SfcSymbolType.SYMB_TRS;
            }
            if (reference is Isa5SfcSequenceControl)
            {
               // A qualifier outside these four cases leaves the default symbol type in place.
               switch (((Isa5SfcSequenceControl)reference).Qualifier)
               {
                  case AcfSequenceQualifier.SelectionConvergence:
                     referenceType = Isa5SfcSymbolType.SYMB_ORCONV;
                     break;
                  case AcfSequenceQualifier.SelectionDivergence:
                     referenceType = Isa5SfcSymbolType.SYMB_ORDIV;
                     break;
                  case AcfSequenceQualifier.SimultaneousConvergence:
                     referenceType = Isa5SfcSymbolType.SYMB_ANDCONV;
                     break;
                  case AcfSequenceQualifier.SimultaneousDivergence:
                     referenceType = Isa5SfcSymbolType.SYMB_ANDDIV;
                     break;
               }

               return ((int) referenceType).ToString();
            }

            // The cast to IAcfNamedPart throws for an endpoint that is not a named part.
            return string.Format("{0} {1}", (int) referenceType, ((IAcfNamedPart) reference).Name);
         }
      }

      /// <summary>
      /// Writes the same FROM/TO layout as a link, with only the identifier changed to JUMP.
      /// </summary>
      private class Isa5SfcJumpStfGenerator : Isa5SfcLinkStfGenerator
      {
         protected override string Identifier
         {
            get { return "JUMP"; }
         }
      }

      private class Isa5SfcBrokenLineStfGenerator : Isa5SfcElementStfGenerator
      {
         protected override void GenerateCore(IAcfElement element, TextWriter writer)
         {
            // Writes one "COORD= x y" line per point, in the order stored, with no info wrapper.
            // The caller supplies the surrounding block.
            var brokenLine = (IAcfBrokenLine) element;

            foreach (var point in brokenLine.Points)
            {
               var convertedPoint = ConvertToLegacyPoint(point.Pt);
               writer.WriteLine("COORD= {0} {1}", convertedPoint.X, convertedPoint.Y);
            }
         }
      }

      /// <summary>
      /// Writes a nested language container by delegating to the source-code generator that the
      /// container exposes as a service.
      /// </summary>
      private class Isa5SfcInnerLanguageContainerStfGenerator : Isa5SfcCodeInfoStfGenerator
      {
         private IAcfLanguageContainer _innerLanguageContainer;
         private IIsa5SourceCodeGenerator _innerGenerator;

         protected override string Identifier
         {
            get
            {
               // When the inner generator provides its own signature, the inner output is written
               // without a wrapper. Otherwise the container kind's name becomes the info
               // identifier.
               return _innerGenerator != null && _innerGenerator.IsSignatureProvided
                         ? base.Identifier
                         : _innerLanguageContainer.Kind.ToString();
            }
         }

         protected override void GenerateCore(IAcfElement element, TextWriter writer)
         {
            // Both fields must be set before the base GenerateCore reads Identifier. They are
            // overwritten on every call.
            _innerLanguageContainer = (IAcfLanguageContainer)element;
            _innerGenerator = (IIsa5SourceCodeGenerator)_innerLanguageContainer.GetService(typeof(IIsa5SourceCodeGenerator));

            if (_innerGenerator != null && _innerGenerator.IsSignatureProvided)
            {
               GenerateCodeInfoBody(element, writer);
            }
            else
            {
               // Without an inner generator, this still writes an info block named after the kind,
               // with an empty body.
               base.GenerateCore(element, writer);
            }
         }

         protected override void GenerateCodeInfoBody(IAcfElement element, TextWriter writer)
         {
            if (_innerGenerator == null)
            {
               return;
            }

            _innerGenerator.Generate(this, _innerLanguageContainer, writer);
         }
      }

      /// <summary>
      /// Writes every language container of a transition or action. A container that reports a
      /// positive IdMax is followed by an ID_MAX block that records the next free id.
      /// </summary>
      private class Isa5SfcBodyStfGenerator : Isa5SfcElementStfGenerator
      {
         protected override void GenerateCore(IAcfElement element, TextWriter writer)
         {
            var body = (IIsa5SfcBody) element;

            foreach (var innerLanguageContainer in body.LangageContainers)
            {
               LanguageContainerGenerator.GenerateInnerLanguageContainer(innerLanguageContainer, writer);
               var idGeneratorServiceProvider = innerLanguageContainer as IIsa5IdMaxGenerator;

               if (idGeneratorServiceProvider != null && idGeneratorServiceProvider.HasIdMax &&
                   idGeneratorServiceProvider.IdMax > 0)
               {
                  writer.WriteLine("#info= ID_MAX");
                  writer.WriteLine("NextId= {0}", idGeneratorServiceProvider.IdMax);
                  writer.WriteLine("#end_info");
               }
            }
         }
      }

      /// <summary>
      /// Writes the ACTION ... END_ACTION section: the header, an optional comment block, then
      /// either an indicator placeholder or the action body.
      /// </summary>
      private class Isa5SfcActionStfGenerator : Isa5SfcElementStfGenerator
      {
         protected override void GenerateCore(IAcfElement element, TextWriter writer)
         {
            var action = (Isa5SfcAction) element;

            writer.WriteLine("ACTION {0} :", action.Name);

            if (!string.IsNullOrEmpty(action.Comment))
            {
               LanguageContainerGenerator.GenerateActionComment(action, writer);
            }

            // An indicator whose reference is set but whose variable is missing or is not a
            // boolean signal replaces the whole body with an empty Boo block. A boolean-signal
            // indicator, or no indicator, writes the normal body.
            if (action.Control.Indicator != null && !string.IsNullOrEmpty(action.Control.Indicator.Reference))
            {
               if (action.Control.Indicator.Variable == null || action.Control.Indicator.Variable.Kind != AcfVariableKind.BooleanSignal)
               {
                  GenerateIndicator(writer);
               }
               else
               {
                  LanguageContainerGenerator.GenerateBody(action, writer);
               }
            }
            else
            {
               LanguageContainerGenerator.GenerateBody(action, writer);
            }

            writer.WriteLine("END_ACTION");
         }

         private void GenerateIndicator(TextWriter writer)
         {
            var indicatorGenerator = new Isa5SfcBooInfoStfGenerator();

            // The owning generator is passed back so the Boo writer's cast succeeds. The null
            // element is never read.
            indicatorGenerator.Generate(LanguageContainerGenerator, null, writer);
         }
      }

      private class Isa5SfcStepStfGenerator : Isa5SfcElementStfGenerator
      {
         protected override void GenerateCore(IAcfElement element, TextWriter writer)
         {
            var step = (Isa5SfcStep) element;

            // Produces "INITIAL_STEP name :" or "STEP name :". Each linked action then gets one
            // line, followed by the step's COORD block.
            writer.WriteLine("{0} {1} :", step.IsInitial ? "INITIAL_STEP" : "STEP", step.Name);

            foreach (var action in step.Actions)
            {
               // A timed qualifier adds the duration reference, as in "A (Q, T);". Any other
               // qualifier gives "A (Q);".
               writer.WriteLine("{0} ({1});", action.Name, Isa5SfcLanguageContainer.IsTimedQualified(action.Control.Qualifier) ? string.Format("{0}, {1}", action.Control.Qualifier, action.Control.Duration.Reference) : action.Control.Qualifier.ToString());
            }

            LanguageContainerGenerator.GeneratePoint(step.Point, writer);

            writer.WriteLine("END_STEP");
         }
      }

      /// <summary>
      /// Writes TRANSITION name, then FROM and TO step lists, then the body. Subclasses can
      /// override the step sources and the body.
      /// </summary>
      private class Isa5SfcTransitionStfGenerator : Isa5SfcElementStfGenerator
      {
         private Isa5SfcTransition _transition;

         protected virtual IEnumerable<IAcfStep> GetPreceedingSteps()
         {
            return _transition.GetPreceedingSteps();
         }

         protected virtual IEnumerable<IAcfStep> GetSucceedingSteps()
         {
            return _transition.GetSucceedingSteps();
         }

         protected virtual void GenerateBody(TextWriter writer)
         {
            LanguageContainerGenerator.GenerateBody(_transition, writer);

            LanguageContainerGenerator.GeneratePoint(_transition.Point, writer);

            if (!string.IsNullOrEmpty(_transition.Comment)) 
            {
               LanguageContainerGenerator.GenerateComment(_transition, writer);
            }

            if (_transition.Priority > 0)
            {
               LanguageContainerGenerator.GeneratePriority(_transition, writer);
            }
         }

         protected override void GenerateCore(IAcfElement element, TextWriter writer)
         {
            // The cast element is cached so the overridable step and body methods can reach it. It
            // is set before any of them are called.
            _transition = (Isa5SfcTransition)element;

            writer.WriteLine("TRANSITION {0}", _transition.Name);
            writer.Write("FROM ");

            GenerateStepNames(GetPreceedingSteps().ToList(), writer);

            writer.WriteLine();
            writer.Write("TO ");

            GenerateStepNames(GetSucceedingSteps().ToList(), writer);

            // The FROM list ends with a line break, while the TO list ends with " :". For example,
            // "FROM S1" is followed by "TO (S2, S3) :".
            writer.WriteLine(" :");

            GenerateBody(writer);

            writer.WriteLine("END_TRANSITION");
         }

         /// <summary>
         /// An empty list writes nothing, so the keyword stands alone. One step is written as a
         /// bare name, and several steps are written as a comma-separated list in parentheses.
         /// </summary>
         private static void GenerateStepNames(ICollection<IAcfStep> steps, TextWriter writer)
         {
            if (!steps.Any())
            {
               return;
            }

            if (steps.Count == 1)
            {
               writer.Write(steps.First().Name);
            }
            else
            {
               var names = string.Empty;

               foreach (var step in steps)
               {
                  if (names != string.Empty)
                  {
                     names += ", ";
                  }

                  names += step.Name;
               }

               writer.Write("({0})", names);
            }
         }
      }

      /// <summary>
      /// Writes the synthetic __GT0 transition. Its targets are the container's initial steps, and
      /// its body is the chart's graphical structure instead of a condition.
      /// </summary>
      private class Isa5SfcTransitionGt0StfGenerator : Isa5SfcTransitionStfGenerator
      {
         public Isa5SfcTransitionGt0StfGenerator(IAcfElement context)
         {
            Context = context;
         }

         public IAcfElement Context { get; private set; }

         public IAcfSfcLanguageContainer LanguageContainer { private get; set; }

         protected override IEnumerable<IAcfStep> GetSucceedingSteps()
         {
            // Every step flagged initial is a target. With no initial steps, the TO keyword is
            // written with no names.
            return LanguageContainer.SfcStatements.OfType<IAcfStep>().Where(step => step.IsInitial);
         }

         protected override void GenerateBody(TextWriter writer)
         {
            // Ports of every sequence control and link are refreshed before the convergences are
            // computed and before the links are tested with IsGraphicallyLinked.
            foreach (var sequenceControl in LanguageContainer.SfcStatements.OfType<Isa5SfcSequenceControl>())
            {
               sequenceControl.UpdatePorts();
            }

            foreach (var link in LanguageContainer.SfcStatements.OfType<Isa5SfcLink>())
            {
               link.UpdatePorts();
            }

            var invisibleConvergences = CreateInvisibleConvergences();

            // The generated convergences are written before the container's own sequence controls,
            // so their sections come first.
            var sequenceControlsToGenerate = invisibleConvergences.Select(key => key.Value).Concat(LanguageContainer.SfcStatements.OfType<Isa5SfcSequenceControl>());

            foreach (var sequenceControl in sequenceControlsToGenerate)
            {
               LanguageContainerGenerator.GenerateSequenceControl(sequenceControl, writer);
            }

            var allLinks = LanguageContainer.SfcStatements.OfType<Isa5SfcLink>();
            var allJumps = LanguageContainer.SfcStatements.OfType<Isa5SfcJump>();

            // Links into a step that has a generated convergence are held back. They are written
            // last, redirected to that convergence.
            var linkToGenerationFilter = allLinks.Where(link => link.To is IAcfStep && invisibleConvergences.ContainsKey((IAcfStep) link.To)).ToList();
            // A link that feeds a jump is folded into the jump's FROM, so it is not written
            // separately. A jump with no feeding link adds a null entry, which matches no link.
            var alreadyGeneratedPreceedingLinks = allJumps.Select(jump => (Isa5SfcLink) GetPreceedingLink(jump)).ToList();
            alreadyGeneratedPreceedingLinks.AddRange(linkToGenerationFilter);

            foreach (var link in allLinks.Except(alreadyGeneratedPreceedingLinks))
            {
               GenerateLink(link, writer);
            }

            foreach (var jump in allJumps)
            {
               GenerateJump(jump, writer, invisibleConvergences);
            }

            foreach (var link in linkToGenerationFilter)
            {
               GenerateLinkToInvisibleConvergence(link, writer, invisibleConvergences);
            }
         }

         private void GenerateLink(Isa5SfcLink link, TextWriter writer)
         {
            if (link.IsGraphicallyLinked())
            {
               LanguageContainerGenerator.GenerateLink(link, writer);
            }
         }

         /// <summary>
         /// Works on a clone so the model link keeps its real target. The clone's ports are
         /// refreshed after retargeting and before the graphical-link test.
         /// </summary>
         private void GenerateLinkToInvisibleConvergence(Isa5SfcLink link, TextWriter writer, IDictionary<IAcfStep, Isa5SfcSequenceControl> invisibleConvergences)
         {
            var linkToGenerate = (Isa5SfcLink) link.Clone();
            linkToGenerate.To = invisibleConvergences[(IAcfStep) link.To];
            linkToGenerate.UpdatePorts();

            if (linkToGenerate.IsGraphicallyLinked())
            {
               LanguageContainerGenerator.GenerateLink(linkToGenerate, writer);
            }
         }

         /// <summary>
         /// Works on a clone. FROM is taken from the link that feeds the jump, and TO is the target
         /// step's generated convergence when there is one, else the step itself.
         /// </summary>
         private void GenerateJump(Isa5SfcJump jump, TextWriter writer, IDictionary<IAcfStep, Isa5SfcSequenceControl> invisibleConvergences)
         {
            var jumpToGenerate = (Isa5SfcJump) jump.Clone();

            var jumpTo = jump.To as IAcfStep;

            var stepConvergence = default(Isa5SfcSequenceControl);

            if (jumpTo != null)
            {
               invisibleConvergences.TryGetValue(jumpTo, out stepConvergence);
            }

            var preceedingLink = GetPreceedingLink(jump);

            if (preceedingLink != default(IAcfLink))
            {
               jumpToGenerate.From = preceedingLink.From;
            }
            
            if (stepConvergence != null)
            {
               jumpToGenerate.To = stepConvergence;
            }
            else
            {
               jumpToGenerate.To = jumpTo;
            }

            jumpToGenerate.UpdatePorts();
            LanguageContainerGenerator.GenerateJump(jumpToGenerate, writer);
         }

         /// <summary>
         /// Returns the first link whose target is this exact element, or null. Only the first
         /// match is used.
         /// </summary>
         private IAcfLink GetPreceedingLink(IAcfSfcElement jump)
         {
            var links = LanguageContainer.SfcStatements.OfType<IAcfLink>();
            return links.FirstOrDefault(link => link.To == jump);
         }

         /// <summary>
         /// Builds one selection convergence for each step that has more than one incoming link or
         /// jump. It is marked not normalized, so it is written as ORCONVCONNECT.
         /// </summary>
         private IDictionary<IAcfStep, Isa5SfcSequenceControl> CreateInvisibleConvergences()
         {
            var convergences = new Dictionary<IAcfStep, Isa5SfcSequenceControl>();
            var links = LanguageContainer.SfcStatements.OfType<Isa5SfcLinkBase>();

            // Groups are keyed on the target object, so links count together only when they point
            // to the same step.
            var linksToStepCounts =
                from link in links.Where(link => link.To is IAcfStep)
                group link by new { link.To }
                into linkGroup
                where linkGroup.Count() > 1
                select linkGroup;

            foreach (var linkWithCount in linksToStepCounts)
            {
               var step = (IAcfStep) linkWithCount.Key.To;
               var linkCount = linkWithCount.Count();
               var stepTransitionInputPortDelta = Isa5SfcElement.StepTransitionInputPortDelta;
               var stepPoint = ((IAcfPointProvider) step).Point;
               var inputPortLocation = stepPoint.Pt;

               // The convergence sits at the step's point shifted by the step's input-port delta.
               var convergencePoint = new AcfPoint(new Point(checked(inputPortLocation.X + stepTransitionInputPortDelta.Width), checked(stepPoint.Pt.Y + stepTransitionInputPortDelta.Height)));
               var convergence = Isa5SfcLanguageContainerFactory.CreateSequenceControl(Context);
               convergence.Qualifier = AcfSequenceQualifier.SelectionConvergence;
               convergence.IsNormalized = false;

               // Starting and ending point shall have the same coordinates
               convergence.BrokenLine.Points.AddRange(Enumerable.Repeat<IAcfPoint>(convergencePoint, checked(linkCount + 1)));
               
               convergences.Add(step, convergence);
            }

            return convergences;
         }
      }

      /// <summary>
      /// Writes a sequence control as an info block named after its qualifier, with its broken line
      /// as the body.
      /// </summary>
      private class Isa5SfcSequenceControlStfGenerator : Isa5SfcCodeInfoStfGenerator
      {
         private Isa5SfcSequenceControl _sequenceControl;

         protected override string Identifier
         {
            get
            {
               switch (_sequenceControl.Qualifier)
               {
                  case AcfSequenceQualifier.SelectionConvergence:
                     // Convergences built by CreateInvisibleConvergences are not normalized, so
                     // they are written as ORCONVCONNECT instead of ORCONV.
                     return _sequenceControl.IsNormalized ? "ORCONV" : "ORCONVCONNECT";
                  case AcfSequenceQualifier.SelectionDivergence:
                     return "ORDIV";
                  case AcfSequenceQualifier.SimultaneousConvergence:
                     return "ANDCONV";
                  case AcfSequenceQualifier.SimultaneousDivergence:
                     return "ANDDIV";
                  default:
                     return base.Identifier;
               }
            }
         }

         protected override void GenerateCore(IAcfElement element, TextWriter writer)
         {
            // The field must be set before base.GenerateCore, because base.GenerateCore reads
            // Identifier, which reads the qualifier from this field.
            _sequenceControl = (Isa5SfcSequenceControl) element;

            base.GenerateCore(element, writer);
         }

         protected override void GenerateCodeInfoBody(IAcfElement element, TextWriter writer)
         {
            var sequenceControl = (Isa5SfcSequenceControl) element;

            LanguageContainerGenerator.GenerateBrokenLine(sequenceControl.BrokenLine, writer);
         }
      }
   }
}
