/*
 * Models a transition in a sequential function chart. It keeps two queues of step references,
 * which are re-resolved against a symbol table, and finds its real neighbouring steps through the
 * enclosing SFC language container. When the parent POU is a basic function block, the transition
 * also carries an Event variable access and keeps it in step with a generated ladder body. That
 * body is a left rail, one rung holding a "<>" call, a one-gain call and a coil, and a right rail.
 * ValidateIsEventTransition reads the event name back out of that body and hooks change handlers
 * onto it. Edits to the body then update Event.Reference, and setting Event rewrites the body
 * through ChangeEventInputForTransition.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using ZalveLia.Acf;
using ZalveLia.Acf.Control;
using ZalveLia.Acf.Control.Imperative;
using ZalveLia.Acf.Control.Imperative.Ld;
using ZalveLia.Acf.Control.Imperative.Sfc;
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.Acf.Core.Graphical;
using ZalveLia.ObviFen.Control.Iec61131;

namespace ZalveLia.ObviFen.Control.Imperative.Sfc {
  public class Isa5SfcTransition : Isa5SfcElement, IAcfEventTransition, IAcfEventTransition2 {
    /// <summary>
    /// Name returned by GetDefaultName for new transitions.
    /// </summary>
    public const string DefaultName = "T";

    /// <summary>
    /// Filled only by EnqueuePreceedingStepReferences and re-resolved in UpdateReferencesCore;
    /// nothing in this class dequeues from it.
    /// </summary>
    private readonly Queue<Isa5SfcStepReference> _preceedingStepReferences;
    private readonly Queue<Isa5SfcStepReference> _succeedingStepReferences;
    private int _priority;

    /// <summary>
    /// Excluded from field serialization, so after deserialization it starts as null and the Event
    /// getter creates a new access on first read.
    /// </summary>
    [NonSerialized]
    private IAcfVariableAccess _event;

    public Isa5SfcTransition(IAcfElement context)
      : base(context) {
      _preceedingStepReferences = new Queue<Isa5SfcStepReference>();
      _succeedingStepReferences = new Queue<Isa5SfcStepReference>();
      // Removing the handler before adding it leaves exactly one subscription, even when the same
      // hookup runs again in UpdateReferencesCore.
      LangageContainers.CollectionChanged -= LangageContainers_CollectionChanged;
      LangageContainers.CollectionChanged += LangageContainers_CollectionChanged;
    }

    protected override void Dispose(bool disposing) {
      if (disposing) {
        LangageContainers.CollectionChanged -= LangageContainers_CollectionChanged;
      }

      base.Dispose(disposing);
    }

    public override string GetDefaultName() { return DefaultName; }

    /// <summary>
    /// Appends in enumeration order without clearing the queue first, so calling this twice, or
    /// passing duplicates, keeps every entry.
    /// </summary>
    public void EnqueuePreceedingStepReferences(IEnumerable<Isa5SfcStepReference> stepReferences) {
      foreach (Isa5SfcStepReference stepReference in stepReferences) {
        _preceedingStepReferences.Enqueue(stepReference);
      }
    }

    public void EnqueueSucceedingStepReferences(IEnumerable<Isa5SfcStepReference> stepReferences) {
      foreach (Isa5SfcStepReference stepReference in stepReferences) {
        _succeedingStepReferences.Enqueue(stepReference);
      }
    }

    public Queue<Isa5SfcStepReference> PreceedingStepReferences { get { return _preceedingStepReferences; } }
    public Queue<Isa5SfcStepReference> SucceedingStepReferences { get { return _succeedingStepReferences; } }

    /// <summary>
    /// Resolves steps through the first Isa5SfcLanguageContainer among the thread elements; with
    /// none found the result is empty rather than null.
    /// </summary>
    public IEnumerable<IAcfStep> GetPreceedingSteps() {
      Isa5SfcLanguageContainer languageContainer = GetThreadElements<Isa5SfcLanguageContainer>().FirstOrDefault();
      if (languageContainer == null) {
        return Enumerable.Empty<IAcfStep>();
      }

      return languageContainer.TracePreceedingSteps(this, null);
    }

    public IEnumerable<IAcfStep> GetSucceedingSteps() {
      Isa5SfcLanguageContainer languageContainer = GetThreadElements<Isa5SfcLanguageContainer>().FirstOrDefault();
      if (languageContainer == null) {
        return Enumerable.Empty<IAcfStep>();
      }

      return languageContainer.TraceSucceedingSteps(this);
    }

    /// <summary>
    /// A single input port, placed at the element's Point shifted by StepTransitionInputPortDelta.
    /// </summary>
    public override IAcfPoint[] GetInputPorts() {
      return new AcfPoint[] { new AcfPoint(Point.Pt + StepTransitionInputPortDelta) };
    }

    public override IAcfPoint[] GetOutputPorts() {
      return new AcfPoint[] { new AcfPoint(Point.Pt + StepTransitionOutputPortDelta) };
    }

    protected override void SetCommentCore(string comment) {
      Isa5SfcSymbolicElementValidator.ValidateComment(comment);
      base.SetCommentCore(comment);
    }

    protected override IAcfValidator CreateValidatorCore() { return Isa5SfcTransitionValidator.Singleton; }

    protected override Type GetHelpType() { return typeof(IAcfTransition); }

    /// <summary>
    /// Re-resolves both step-reference queues against the given table, then re-attaches the
    /// container handler with the same remove-then-add pattern used in the constructor.
    /// </summary>
    protected override void UpdateReferencesCore(IAcfSymbolicElementTable symbolTable) {
      base.UpdateReferencesCore(symbolTable);
      UpdateStepReferences(symbolTable, _preceedingStepReferences);
      UpdateStepReferences(symbolTable, _succeedingStepReferences);
      LangageContainers.CollectionChanged -= LangageContainers_CollectionChanged;
      LangageContainers.CollectionChanged += LangageContainers_CollectionChanged;
    }

    private static void UpdateStepReferences(IAcfSymbolicElementTable symbolTable, IEnumerable<Isa5SfcStepReference> stepAccesses) {
      // OfType also drops null entries, so a null queued reference is skipped instead of being
      // dereferenced.
      foreach (Isa5SfcStepReference stepReference in stepAccesses.OfType<Isa5SfcStepReference>()) {
        stepReference.UpdateReferences(symbolTable);
      }
    }

    /// <summary>
    /// Reacts only to additions on this element's own LangageContainers, and only inside a basic
    /// function block. It re-reads the event name from the new body and writes it to Event only
    /// when it differs, which avoids a redundant Reference change notification.
    /// </summary>
    private void LangageContainers_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e) {
      if (ReferenceEquals(sender, LangageContainers) && e.Action == NotifyCollectionChangedAction.Add && CanHaveEvent()) {
        string currentEventName = ValidateIsEventTransition();
        if (!String.Equals(Event.Reference, currentEventName)) {
          Event.Reference = currentEventName;
        }
      }
    }

    /// <summary>
    /// The setter changes the field under SyncRoot, then calls NotifyPropertiesChanged after the
    /// lock is released.
    /// </summary>
    public int Priority {
      get { return _priority; }
      set {
        lock (SyncRoot) {
          SetPriority(value);
        }

        NotifyPropertiesChanged();
      }
    }

    private void SetPriority(int priority) {
      // Setting the current value returns early, so no "priority" change is recorded.
      if (priority == Priority) {
        return;
      }

      _priority = priority;
      DeferPropertyChanged("priority");
    }

    /// <summary>
    /// Each read builds a new, empty collection; the steps themselves come from GetPreceedingSteps
    /// and GetSucceedingSteps.
    /// </summary>
    public ObservableCollection<IAcfStep> PreceedingSteps { get { return new ObservableCollection<IAcfStep>(); } }

    public ObservableCollection<IAcfStep> SucceedingSteps { get { return new ObservableCollection<IAcfStep>(); } }

    /// <summary>
    /// Finds the owning container by searching the parents, unlike the step getters, and lets it
    /// clear this transition with no service context.
    /// </summary>
    public void Clear() {
      Isa5SfcLanguageContainer languageContainer = AcfUtility.SearchInParent<Isa5SfcLanguageContainer>(this);
      if (languageContainer != null) {
        languageContainer.ClearTransition(this, null);
      }
    }

    public void Clear(IAcfServiceProviderElement context) {
      Isa5SfcLanguageContainer languageContainer = AcfUtility.SearchInParent<Isa5SfcLanguageContainer>(this);
      if (languageContainer != null) {
        languageContainer.ClearTransition(this, context);
      }
    }

    /// <summary>
    /// Hashes only the name. Equals compares names too, so equal transitions always share a hash
    /// code.
    /// </summary>
    public override int GetHashCode() {
      return Name.GetHashCode();
    }

    public override bool Equals(object obj) {
      if (ReferenceEquals(obj, this)) {
        return true;
      }

      if (obj == null) {
        return false;
      }

      // A cheap name-hash comparison rejects most unequal objects before the type check and the
      // field-by-field comparison.
      if (obj.GetHashCode() != GetHashCode()) {
        return false;
      }

      Isa5SfcTransition transition = obj as Isa5SfcTransition;
      if (transition == null) {
        return false;
      }

      // Equality needs matching name, priority, position, body and comment. The step references
      // and Event are not compared.
      return transition.Name == Name
        && transition.Priority == Priority
        && transition.Point.Equals(Point)
        && transition.GetBody().Equals(GetBody())
        && transition.GetComment().Equals(GetComment());
    }

    /// <summary>
    /// Returns null outside a basic function block. The first read creates an access through the
    /// factory and passes it to SetEventName, so that read can generate the ladder body.
    /// </summary>
    public IAcfVariableAccess Event {
      get {
        if (!CanHaveEvent()) {
          return null;
        }

        if (_event == null) {
          SetEventName(Isa5SfcLanguageContainerFactory.CreateVariableAccess(Context));
        }

        return _event;
      }
      set {
        // Unlike the getter, which returns null, the setter throws when the parent POU is not a
        // basic function block.
        if (!CanHaveEvent()) {
          throw new InvalidOperationException("Events only available in BasicFunctionBlocks");
        }

        lock (SyncRoot) {
          SetEventName(value);
        }

        NotifyPropertiesChanged();
      }
    }

    /// <summary>
    /// Handles three cases. With no current event it adopts newEvent, which must be non-null here.
    /// With a null newEvent it detaches and drops the current event. Otherwise it rewrites the body
    /// for the new reference and keeps the existing _event object.
    /// </summary>
    private void SetEventName(IAcfVariableAccess newEvent) {
      if (_event == null) {
        _event = newEvent;
        // If newEvent already resolves to a named variable, a fresh body is built for that name.
        // Otherwise the name is read from whatever body already exists, and null is stored when no
        // body matches the pattern.
        if (Object.ReferenceEquals(newEvent.Variable, null) == false && !String.IsNullOrEmpty(newEvent.Variable.Name)) {
          GenerateDefaultEventInputHandler(newEvent.Variable.Name);
        }
        else {
          string currentEventName = ValidateIsEventTransition();
          _event.Reference = currentEventName;
        }
        DeferPropertyChanged("Event");
        // From now on, reference changes on the event flow back into the ladder body through
        // OnEventPropertyChanged.
        _event.PropertyChanged += new PropertyChangedEventHandler(OnEventPropertyChanged);
      }
      else if (newEvent == null) {
        _event.PropertyChanged -= OnEventPropertyChanged;
        _event = null;
        DeferPropertyChanged("Event");
      }
      else if (Object.ReferenceEquals(newEvent.Variable, null) == false && !newEvent.Reference.Equals(_event.Reference)) {
        ChangeEventInputForTransition(newEvent.Reference);
        DeferPropertyChanged("Event");
      }
    }

    private void OnEventPropertyChanged(object sender, PropertyChangedEventArgs e) {
      IAcfVariableAccess localEvent = sender as IAcfVariableAccess;
      // Ignores every property except a non-empty Reference.
      if (localEvent != null && e.PropertyName.Equals("Reference") && !String.IsNullOrEmpty(localEvent.Reference)) {
        string currenteventName = ValidateIsEventTransition();
        // If the current body does not match the generated pattern, it is discarded so that a new
        // default body is generated below.
        if (String.IsNullOrEmpty(currenteventName)) {
          LangageContainers.Clear();
        }

        if (LangageContainers.Count == 0) {
          GenerateDefaultEventInputHandler(localEvent.Reference);
        }
        else {
          ChangeEventInputForTransition(localEvent.Reference);
        }
      }
    }

    /// <summary>
    /// Builds the default event body, which has three statements: left rail, rung, right rail. The
    /// rung holds "&lt;&gt;"(EN, i1 := event, i2 := local input, o1), then the one-gain call (EN,
    /// i1 := event, ENO, o1 := local input), then a coil. The first call's ENO feeds the second
    /// call's EN, and the second call's ENO feeds the coil. This is exactly the shape
    /// ValidateIsEventTransition and UnregisterEventTransitionHandlers expect.
    /// </summary>
    private void GenerateDefaultEventInputHandler(string eventName) {
      // The local input name is derived from eventName before the null check below, so a null
      // eventName reaches GetLocalEventInputName.
      string localEventInputName = Isa5FunctionBlock.GetLocalEventInputName(eventName);

      IAcfStatementLanguageContainer languageContainer = CreatePart(AcfLanguageContainerKind.LD) as IAcfStatementLanguageContainer;
      if (languageContainer == null) {
        return;
      }

      if (eventName == null) {
        eventName = String.Empty;
      }

      // The container handler is detached around this Add so that adding this container does not
      // trigger a re-read of a body that is still empty.
      LangageContainers.CollectionChanged -= LangageContainers_CollectionChanged;
      LangageContainers.Add(languageContainer);
      LangageContainers.CollectionChanged += LangageContainers_CollectionChanged;

      // References are resolved once here so that the local event input variable can be looked up
      // in the new container's symbol table.
      IAcfSymbolicElementTable symbolTable = languageContainer.CreateSymbolicElementTable();
      languageContainer.UpdateReferences(symbolTable);

      IAcfVariable localEvent = symbolTable.Find<IAcfVariable>(localEventInputName);
      // The container has already been added at this point, so an early return leaves an empty LD
      // body in LangageContainers.
      if (localEvent == null || !(localEvent.DataType is AcfDataType)) {
        return;
      }

      IAcfLeftPowerRail leftPowerRail = languageContainer.CreatePart(typeof(IAcfLeftPowerRail)) as IAcfLeftPowerRail;
      languageContainer.Statements.Add(leftPowerRail);

      IAcfRung rung = languageContainer.CreatePart(typeof(IAcfRung)) as IAcfRung;
      if (rung == null) { return; }

      IAcfDocumentedPart documentedPart = rung as IAcfDocumentedPart;
      if (documentedPart != null) {
        documentedPart.Documentation = Globalization.Control.AutoGeneratedEventInputHandlerComment;
      }

      rung.TextBufferLocation.TextBufferColumn = 0;
      rung.TextBufferLocation.TextBufferLine = 1;
      languageContainer.Statements.Add(rung);
      // Powers the rung from the left rail.
      rung.EN = leftPowerRail;

      //
      // Add the "<>(EN,i1,i2,o1)" call to the rung
      //

      // Add the "<>" PouCall
      IAcfPouCall pouCall = rung.CreatePart(typeof(IAcfPouCall)) as IAcfPouCall;
      IAcfPowerFlowStatement statement = pouCall as IAcfPowerFlowStatement;
      if (pouCall == null || statement == null) {
        return;
      }

      pouCall.CalledPouName = "<>";

      // Argument order matters: ValidateIsEventTransition expects exactly four arguments and reads
      // the event name at index 1 and the local input name at index 2.
      IAcfArgument argument = pouCall.CreatePart(typeof(IAcfArgumentInput)) as IAcfArgument;
      if (argument == null) {
        return;
      }
      argument.Reference = "EN";
      pouCall.Arguments.Add(argument);

      IAcfArgument argument2 = pouCall.CreatePart(typeof(IAcfArgumentInput)) as IAcfArgument;
      if (argument2 == null) {
        return;
      }

      // Add the "i1" argument as CallInput
      argument2.Reference = "i1";

      // i1 reads the event itself.
      IAcfVariableAccess localVariable = languageContainer.CreatePart(typeof(IAcfVariableAccess)) as IAcfVariableAccess;
      if (localVariable != null) {
        localVariable.Reference = eventName;
        argument2.Right = localVariable;
      }

      pouCall.Arguments.Add(argument2);

      IAcfArgument argument3 = pouCall.CreatePart(typeof(IAcfArgumentInput)) as IAcfArgument;
      if (argument3 == null) {
        return;
      }

      // Add the "i2" argument as CallInput
      argument3.Reference = "i2";

      // i2 reads the derived local event input.
      localVariable = languageContainer.CreatePart(typeof(IAcfVariableAccess)) as IAcfVariableAccess;
      if (localVariable != null) {
        localVariable.Reference = localEventInputName;
        argument3.Right = localVariable;
      }

      pouCall.Arguments.Add(argument3);

      // Add the "o1" argument as CallOutput
      IAcfArgument argument4 = pouCall.CreatePart(typeof(IAcfArgumentOutput)) as IAcfArgument;
      if (argument4 == null) {
        return;
      }
      argument4.Reference = "o1";

      pouCall.Arguments.Add(argument4);

      // Link the Pou call
      pouCall.UpdateReferences(symbolTable);
      rung.Statements.Add(pouCall);

      // Keeps the first call so the second call's EN can be wired to its ENO once that call is
      // built.
      IAcfPowerFlowStatement firstStatement = statement;

      //
      // Add the one gain call (EN,i1,ENO,o1) to the rung
      //

      pouCall = rung.CreatePart(typeof(IAcfPouCall)) as IAcfPouCall;
      statement = pouCall as IAcfPowerFlowStatement;
      if (pouCall == null || statement == null) {
        return;
      }

      pouCall.CalledPouName = Isa5Operator.OneGainName;

      // For this call, index 1 must be an input carrying the event and index 3 an output carrying
      // the local input; ValidateIsEventTransition checks both.
      argument = pouCall.CreatePart(typeof(IAcfArgumentInput)) as IAcfArgument;
      if (argument == null) {
        return;
      }
      argument.Reference = "EN";
      pouCall.Arguments.Add(argument);

      argument2 = pouCall.CreatePart(typeof(IAcfArgumentInput)) as IAcfArgument;
      if (argument2 == null) {
        return;
      }

      // Add the "i1" Argument
      argument2.Reference = "i1";

      localVariable = languageContainer.CreatePart(typeof(IAcfVariableAccess)) as IAcfVariableAccess;
      if (localVariable != null) {
        localVariable.Reference = eventName;
        argument2.Right = localVariable;
      }

      pouCall.Arguments.Add(argument2);


      // Add the "ENO" Argument
      argument3 = pouCall.CreatePart(typeof(IAcfArgumentOutput)) as IAcfArgument;
      if (argument3 == null) {
        return;
      }

      argument3.Reference = "ENO";

      pouCall.Arguments.Add(argument3);

      // Add the "o1" Argument
      argument4 = pouCall.CreatePart(typeof(IAcfArgumentOutput)) as IAcfArgument;
      if (argument4 == null) {
        return;
      }
      argument4.Reference = "o1";

      // o1 writes to the local event input, the same variable that the first call reads as i2.
      localVariable = languageContainer.CreatePart(typeof(IAcfVariableAccess)) as IAcfVariableAccess;
      if (localVariable != null) {
        localVariable.Reference = localEventInputName;
        argument4.Right = localVariable;
      }

      pouCall.Arguments.Add(argument4);

      // Link the Pou call
      statement.EN = firstStatement.ENO;

      rung.Statements.Add(pouCall);

      IAcfCoil coil = rung.CreatePart(typeof(IAcfCoil)) as IAcfCoil;
      if (coil != null) {
        coil.EN = statement.ENO;
        rung.Statements.Add(coil);
      }

      IAcfRightPowerRail rightPowerRail = languageContainer.CreatePart(typeof(IAcfRightPowerRail)) as IAcfRightPowerRail;
      languageContainer.Statements.Add(rightPowerRail);

      // Resolves references again now that all statements exist.
      languageContainer.UpdateReferences(symbolTable);

      // Called only for its side effect of attaching change handlers to the new body; the returned
      // name is discarded.
      ValidateIsEventTransition();
    }

    /// <summary>
    /// Returns the event name when the first language container holds exactly the generated shape,
    /// and null on any mismatch. The name is String.Empty when the first call's i1 has no
    /// reference. Handlers are attached before the pattern checks, so later edits to a body that
    /// does not match yet are still re-validated.
    /// </summary>
    private string ValidateIsEventTransition() {
      string name = String.Empty;
      IAcfStatementLanguageContainer languageContainer = LangageContainers.FirstOrDefault() as IAcfStatementLanguageContainer;
      if (languageContainer == null) {
        return null;
      }

      languageContainer.Statements.CollectionChanged -= Statements_CollectionChanged;
      languageContainer.Statements.CollectionChanged += Statements_CollectionChanged;

      // Counts only rungs among the container statements; the rails are not checked here.
      if (languageContainer.Statements.OfType<IAcfRung>().Count() != 1) {
        return null;
      }

      IAcfRung mainRung = languageContainer.Statements.OfType<IAcfRung>().FirstOrDefault();
      if (mainRung == null) {
        return null;
      }

      mainRung.Statements.CollectionChanged -= Statements_CollectionChanged;
      mainRung.Statements.CollectionChanged += Statements_CollectionChanged;

      if (mainRung.Statements.Count != 3) {
        return null;
      }

      foreach (var stmt in mainRung.Statements) {
        stmt.PropertyChanged -= eventTransition_PropertyChanged;
        stmt.PropertyChanged += eventTransition_PropertyChanged;
      }

      IAcfPouCall call1 = mainRung.Statements[0] as IAcfPouCall;
      IAcfPouCall call2 = mainRung.Statements[1] as IAcfPouCall;
      IAcfCoil coil = mainRung.Statements[2] as IAcfCoil;
      if (call1 == null || call2 == null || coil == null) {
        return null;
      }

      if (!call1.CalledPouName.Equals("<>")) {
        return null;
      }

      if (call1.Arguments.Count != 4) {
        return null;
      }

      IAcfArgument arg1 = call1.Arguments[1];
      if (!arg1.IsInput) {
        return null;
      }

      IAcfArgument arg2 = call1.Arguments[2];
      if (!arg2.IsInput) {
        return null;
      }

      IAcfVariableAccess eventAccess = arg1.Right as IAcfVariableAccess;
      if (eventAccess != null && eventAccess.Reference != null) {
        name = eventAccess.Reference;
      }

      // The expected local name is derived from the event name found in i1. For example, if i1
      // reads "E", then i2 must hold exactly GetLocalEventInputName("E").
      string localeventInputName = Isa5FunctionBlock.GetLocalEventInputName(name);
      string localEventInputName = null;
      IAcfVariableAccess localEventAccess = arg2.Right as IAcfVariableAccess;
      if (localEventAccess != null && localEventAccess.Reference != null) {
        localEventInputName = localEventAccess.Reference;
      }

      if (!localeventInputName.Equals(localEventInputName)) {
        return null;
      }

      if (!call2.CalledPouName.Equals(Isa5Operator.OneGainName)) {
        return null;
      }

      if (call2.Arguments.Count != 4) {
        return null;
      }

      arg1 = call2.Arguments[1];
      if (!arg1.IsInput) {
        return null;
      }

      arg2 = call2.Arguments[3];
      if (!arg2.IsOutput) {
        return null;
      }

      // The second call's i1 is compared only when it has a reference; a missing access or
      // reference passes this check.
      eventAccess = arg1.Right as IAcfVariableAccess;
      if (eventAccess != null && eventAccess.Reference != null) {
        if (!name.Equals(eventAccess.Reference)) {
          return null;
        }
      }

      localEventInputName = null;
      localEventAccess = arg2.Right as IAcfVariableAccess;
      if (localEventAccess != null && localEventAccess.Reference != null) {
        localEventInputName = localEventAccess.Reference;
      }

      if (!localeventInputName.Equals(localEventInputName)) {
        return null;
      }

      return name;
    }

    /// <summary>
    /// Re-reads the body when a sender that is a variable access reports a "Variable" change, and
    /// updates Event only when the name differs.
    /// </summary>
    private void eventTransition_PropertyChanged(object sender, PropertyChangedEventArgs e) {
      IAcfVariableAccess varAccess = sender as IAcfVariableAccess;
      if (varAccess != null && e.PropertyName.Equals("Variable")) {
        string eventName = ValidateIsEventTransition();
        if (!String.Equals(Event.Reference, eventName)) {
          Event.Reference = eventName;
        }
      }
    }

    /// <summary>
    /// Any structural edit to the container or rung statements recomputes the name and stores it,
    /// null included, in _event.Reference.
    /// </summary>
    private void Statements_CollectionChanged(object sender, NotifyCollectionChangedEventArgs notifyCollectionChangedEventArgs) {
      IAcfCollection<IAcfExpression> statements = sender as IAcfCollection<IAcfExpression>;
      if (statements != null) {
        string eventName = ValidateIsEventTransition();
        _event.Reference = eventName;
      }
    }

    /// <summary>
    /// Rewrites the four variable references of an existing generated body to a new event name; an
    /// empty name is ignored.
    /// </summary>
    private void ChangeEventInputForTransition(string eventName) {
      if (string.IsNullOrEmpty(eventName)) {
        return;
      }

      string localeventInputName = Isa5FunctionBlock.GetLocalEventInputName(eventName);

      // Handlers come off before the edits below, so the reference changes do not start
      // re-validation partway through. ValidateIsEventTransition at the end attaches them again.
      UnregisterEventTransitionHandlers();

      IAcfStatementLanguageContainer languageContainer = LangageContainers.FirstOrDefault() as IAcfStatementLanguageContainer;
      if (languageContainer == null) {
        return;
      }

      IAcfRung mainRung = languageContainer.Statements.OfType<IAcfRung>().FirstOrDefault();
      if (mainRung == null || mainRung.Statements.Count != 3) {
        return;
      }

      IAcfPouCall pouCall = mainRung.Statements[0] as IAcfPouCall;
      if (pouCall == null || pouCall.Arguments.Count != 4) {
        return;
      }

      IAcfArgument argument1 = pouCall.Arguments[1];
      IAcfArgument argument2 = pouCall.Arguments[2];

      IAcfVariableAccess var = argument1.Right as IAcfVariableAccess;
      if (var != null) {
        var.Reference = eventName;
        // Each access is re-resolved with a freshly built symbol table for the container.
        var.UpdateReferences(languageContainer.CreateSymbolicElementTable());
      }

      var = argument2.Right as IAcfVariableAccess;
      if (var != null) {
        var.Reference = localeventInputName;
        var.UpdateReferences(languageContainer.CreateSymbolicElementTable());
      }



      // The one-gain call keeps the event at index 1 and the local input at index 3, matching how
      // GenerateDefaultEventInputHandler built it.
      pouCall = mainRung.Statements[1] as IAcfPouCall;
      if (pouCall == null || pouCall.Arguments.Count != 4) {
        return;
      }

      argument1 = pouCall.Arguments[1];
      argument2 = pouCall.Arguments[3];

      var = argument1.Right as IAcfVariableAccess;
      if (var != null) {
        var.Reference = eventName;
        var.UpdateReferences(languageContainer.CreateSymbolicElementTable());
      }

      var = argument2.Right as IAcfVariableAccess;
      if (var != null) {
        var.Reference = localeventInputName;
        var.UpdateReferences(languageContainer.CreateSymbolicElementTable());
      }

      // Re-reads the rewritten body, attaching handlers again as it does so, and stores the
      // resulting name, or null if the body no longer matches.
      string currentEventName = ValidateIsEventTransition();
      _event.Reference = currentEventName;
    }

    /// <summary>
    /// Detaches the handlers that ValidateIsEventTransition attaches. The container-level handler
    /// always comes off when there is a container. The rung and statement handlers come off only
    /// when the container is exactly left rail, rung, right rail.
    /// </summary>
    private void UnregisterEventTransitionHandlers() {
      IAcfStatementLanguageContainer languageContainer = LangageContainers.FirstOrDefault() as IAcfStatementLanguageContainer;
      if (languageContainer == null) {
        return;
      }

      languageContainer.Statements.CollectionChanged -= Statements_CollectionChanged;

      if (languageContainer.Statements.Count != 3) {
        return;
      }

      if (!(languageContainer.Statements[0] is IAcfLeftPowerRail) || !(languageContainer.Statements[2] is IAcfRightPowerRail)) {
        return;
      }

      IAcfRung mainRung = languageContainer.Statements[1] as IAcfRung;
      if (mainRung == null) {
        return;
      }

      mainRung.Statements.CollectionChanged -= Statements_CollectionChanged;

      foreach (var stmt in mainRung.Statements) {
        stmt.PropertyChanged -= eventTransition_PropertyChanged;
      }
    }

    /// <summary>
    /// Events apply only when the parent symbolic element is a POU of kind BasicFunctionBlock.
    /// </summary>
    internal bool CanHaveEvent() {
      IAcfPou pou = ParentSymbolicElement as IAcfPou;
      return pou != null && pou.Kind == AcfPouKind.BasicFunctionBlock;
    }
  }
}
