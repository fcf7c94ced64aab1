/*
 * Builds parser stack entries for function block diagram elements and turns each entry into an
 * expression the first time it is asked for. Isa5FBDElementStackData holds the parser and creates
 * the expression lazily through Statement, which calls CreateStatementCore and then
 * PostInitializeStatementCore. Each element subclass overrides CreateStatementCore to build a
 * coil, contact, jump, label or POU call, then passes it to PostInitialize to copy the id, box
 * number and bounds. Box entries carry an id, bounds and four arrays of port names. These start as
 * default names and, for POU calls, are overwritten from the called POU's variables found in the
 * parser's symbol table. POU calls also turn those names into argument objects appended to the
 * call.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

using ZalveLia.Acf;
using ZalveLia.Acf.Control;
using ZalveLia.Acf.Control.Imperative;
using ZalveLia.Acf.Control.Imperative.Ld;
using ZalveLia.Acf.Core.Graphical;
using ZalveLia.ObviFen.Control;
using ZalveLia.ObviFen.Control.Imperative;
using ZalveLia.ObviFen.Control.Imperative.Fbd;
using ZalveLia.ObviFen.Globalization;

namespace ZalveLia.ObviFen.Grammars.FBDLanguageContainerParser
{
    /// <summary>
    /// Base entry for one element on the parser stack. It shares the parser's symbol table, context
    /// and naming settings with its subclasses and caches the expression it builds.
    /// </summary>
    internal class Isa5FBDElementStackData : Oblelin.Parser.StackData
    {
        /// <summary>
        /// Cached result of CreateStatementCore; null until Statement is first read.
        /// </summary>
        private IAcfExpression _statement;
        private readonly FBDLanguageContainerParser _parser;

        /// <summary>
        /// A null parser is rejected here, so properties that read _parser or Parser can rely on it
        /// being set.
        /// </summary>
        protected Isa5FBDElementStackData(FBDLanguageContainerParser parser)
        {
            if(parser == null) { throw new ArgumentNullException("parser"); }
            _parser = parser;
        }

        public IAcfSymbolicElementTable SymbolsTable
        {
            get { return _parser.SymbolsTable; }
        }

        public IAcfElement Context
        {
            get { return (_parser != null) ? _parser.Context : null; }
        }

        /// <summary>
        /// Scale applied to stored bounds in PostInitialize; (1,1) leaves coordinates unchanged.
        /// </summary>
        public Point CoordinateFactor
        {
            get { return new Point(1, 1); }
        }

        public string OneGainName
        {
            get { return Parser.OneGainName; }
        }

        public string CornerName
        {
            get { return Parser.CornerName; }
        }

        public string InputPrefix
        {
            get { return Parser.InputPrefix; }
        }

        /// <summary>
        /// Subclasses must override this; reading Statement on an entry whose type does not
        /// override it throws NotImplementedException.
        /// </summary>
        protected virtual IAcfExpression CreateStatementCore()
        {
            throw new NotImplementedException("CreateStatementCore");
        }

        protected virtual void PostInitializeStatementCore()
        {
        }

        /// <summary>
        /// _statement is assigned before PostInitializeStatementCore runs, so a hook that reads
        /// Statement again gets the cached expression instead of starting a second build.
        /// </summary>
        private IAcfExpression InitializeStatement()
        {
            _statement = CreateStatementCore();
            PostInitializeStatementCore();
            return _statement;
        }

        public IAcfExpression Statement
        {
            get
            {
                return _statement ?? InitializeStatement();
            }
        }

        public FBDLanguageContainerParser Parser
        {
            get { return _parser; }
        }

        /// <summary>
        /// Hook that subclasses call from CreateStatementCore to copy their own data onto the new
        /// expression; it does nothing here.
        /// </summary>
        protected virtual void PostInitialize(IAcfExpression expression)
        {
        }
    }

    /// <summary>
    /// Box with an id, bounds and named ports. Equality and hashing use only the id, and sorting
    /// uses only the bounds.
    /// </summary>
    internal class Isa5FBDBoxStackData : Isa5FBDElementStackData, IComparable
    {
        private int _id;
        private Rectangle _bounds;
        /// <summary>
        /// Port name arrays. The constructor seeds them with default names, and their lengths set
        /// how many arguments a POU call gets.
        /// </summary>
        private String[] _inputData;
        private String[] _outputData;
        private String[] _inputEvent;
        private String[] _outputEvent;
        private bool _isUsedByAST;

        public Isa5FBDBoxStackData(FBDLanguageContainerParser parser,
            int id, Rectangle bounds, int inputDataCount, int outputDataCount,
            int inputEventCount, int outputEventCount)
            : base(parser)
        {
            _id = id;
            _bounds = bounds;
            // Negative counts are clamped to zero, so an array is never created with a negative
            // length.
            _inputData = new String[Math.Max(0, inputDataCount)];
            _outputData = new String[Math.Max(0, outputDataCount)];
            _inputEvent = new String[Math.Max(0, inputEventCount)];
            _outputEvent = new String[Math.Max(0, outputEventCount)];
            _isUsedByAST = false;
            // Default names count from 1. With an empty InputPrefix and three inputs the names are
            // i1, i2, i3; event inputs get ei1, ei2 and so on.
            FillDefaultData((String.IsNullOrEmpty(parser.InputPrefix)) ? "i" : parser.InputPrefix, _inputData);
            FillDefaultData("ei", _inputEvent);
            // An empty prefix or "o" gives indexed names o1, o2. Any other output prefix is
            // repeated without an index, so prefix Q with two outputs gives Q, Q.
            if (String.IsNullOrEmpty(parser.OutputPrefix))
            {
                FillDefaultData("o", _outputData);
            }
            else if (parser.OutputPrefix.Equals("o"))
            {
                FillDefaultData("o", _outputData);
            }
            else
            {
                FillDefaultDataWithoutIndex(parser.OutputPrefix, _outputData);
            }
            FillDefaultData("eo", _outputEvent);
        }
        /// <summary>
        /// A four-entry paramCount is read as input data, input event, output data, output event; a
        /// two-entry one as input data and output data; other lengths are ignored. Arrays only
        /// grow, and slots added by Array.Resize are null because default names are not filled
        /// again. Example: inputs of length 2 with paramCount {5, 0, 1, 0} grow to 5 while the
        /// other arrays keep their length.
        /// </summary>
        public void RedimensionParameters(int[] paramCount)
        {
            switch (paramCount.Length)
            {
                case 4:
                    Array.Resize(ref _inputData, Math.Max(_inputData.Length, paramCount[0]));
                    Array.Resize(ref _inputEvent, Math.Max(_inputEvent.Length, paramCount[1]));
                    Array.Resize(ref _outputData, Math.Max(_outputData.Length, paramCount[2]));
                    Array.Resize(ref _outputEvent, Math.Max(_outputEvent.Length, paramCount[3]));
                    break;
                case 2:
                    Array.Resize(ref _inputData, Math.Max(_inputData.Length, paramCount[0]));
                    Array.Resize(ref _outputData, Math.Max(_outputData.Length, paramCount[1]));
                    break;
                default:
                    break;
            }
        }
        /// <summary>
        /// Forces width and height to 1 and leaves the position as it is.
        /// </summary>
        public void SetCornerDefaultSize()
        {
            _bounds.Width = 1;
            _bounds.Height = 1;
        }
        /// <summary>
        /// Replaces the first input name with the bare InputPrefix, without an index; has no effect
        /// on a box with no inputs.
        /// </summary>
        public void FillOneGainInput()
        {
            if (_inputData.Length > 0)
            {
                _inputData[0] = Parser.InputPrefix;
            }
        }
        private static void FillDefaultData(String prefix, String[] data)
        {
            // j runs one ahead of i so the generated names start at 1.
            for (int i = 0, j = 1, dataLength = data.Length; i < checked(dataLength); ++i, ++j)
            {
                data[i] = prefix + j;
            }
        }
        /// <summary>
        /// Every slot gets the same prefix; the counter j is not part of the name.
        /// </summary>
        private static void FillDefaultDataWithoutIndex(String prefix, String[] data)
        {
            for (int i = 0, j = 1, dataLength = data.Length; i < checked(dataLength); ++i, ++j)
            {
                data[i] = prefix;
            }
        }
        /// <summary>
        /// Copies only the parser, id, bounds and port counts. The main constructor rebuilds the
        /// port names as defaults, and IsUsedByAST starts false again.
        /// </summary>
        protected Isa5FBDBoxStackData(Isa5FBDBoxStackData boxSpec)
            : this(boxSpec.Parser,
                boxSpec.Id, boxSpec.Bounds, boxSpec.InputData.Length, boxSpec.OutputData.Length,
                boxSpec.InputEvent.Length, boxSpec.OutputEvent.Length)
        {
        }

        public bool IsUsedByAST
        {
            get { return _isUsedByAST; }
            set { _isUsedByAST = value; }
        }

        public virtual bool IsStatement
        {
            get { return true; }
        }

        public int Id
        {
            get { return _id; }
        }

        public Rectangle Bounds
        {
            get { return _bounds; }
        }

        public String[] InputData
        {
            get { return _inputData; }
        }

        internal String[] OutputData
        {
            get { return _outputData; }
        }

        public String[] InputEvent
        {
            get { return _inputEvent; }
        }

        internal String[] OutputEvent
        {
            get { return _outputEvent; }
        }
        public override bool Equals(object obj)
        {
            if (obj == null) { return false; }
            // Different hash codes mean different ids, so such objects are rejected before the
            // type check. Two boxes are equal when they have the same id, whatever their bounds or
            // ports.
            if (obj.GetHashCode() != GetHashCode()) { return false; }
            if (!(obj is Isa5FBDBoxStackData)) { return false; }
            return ((Isa5FBDBoxStackData)obj)._id == _id;
        }
        public override int GetHashCode()
        {
            return _id.GetHashCode();
        }

        /// <summary>
        /// Passes the box id to Isa5FBDLanguageContainer.SetId and sets BoxNumber when the
        /// expression exposes one. When the expression provides a rectangle, it copies the bounds
        /// scaled by CoordinateFactor. With the factor (1,1), a box at (4, 7) of size 2x3 keeps
        /// exactly those values.
        /// </summary>
        protected override void PostInitialize(IAcfExpression expression)
        {
            Isa5FBDLanguageContainer.SetId(expression, _id);
            IIsa5BoxNumber box = expression as IIsa5BoxNumber;
            if (box != null)
            {
                box.BoxNumber = Id;
            }
            IAcfRectangleProvider boundsProvider = expression as IAcfRectangleProvider;
            IAcfRectangle bounds = (boundsProvider != null) ? boundsProvider.Bounds : null;
            if (bounds != null)
            {
                Rectangle boxBounds = new Rectangle(
                    checked(_bounds.X * CoordinateFactor.X), checked(_bounds.Y * CoordinateFactor.Y),
                    checked(_bounds.Width * CoordinateFactor.X), checked(_bounds.Height * CoordinateFactor.Y));
                bounds.Rect = boxBounds;
            }
        }

        /// <summary>
        /// Orders boxes top to bottom, then left to right, then by bottom and right edges. Example:
        /// a box with Top 10 sorts before one with Top 20 since 10 - 20 = -10, and equal tops fall
        /// through to Left. The checked subtractions throw OverflowException on extreme
        /// coordinates, and a non-box argument throws ArgumentException.
        /// </summary>
        public int CompareTo(object obj)
        {
            Isa5FBDBoxStackData value = obj as Isa5FBDBoxStackData;
            if (value == null) { throw new ArgumentException(SourceCode.NotComparableObject); }
            int retVal = checked(_bounds.Top - value._bounds.Top);
            if (retVal != 0) { return retVal; }
            retVal = checked(_bounds.Left - value._bounds.Left);
            if (retVal != 0) { return retVal; }
            retVal = checked(_bounds.Bottom - value._bounds.Bottom);
            if (retVal != 0) { return retVal; }
            retVal = checked(_bounds.Right - value._bounds.Right);
            return retVal;
        }
    }

    /// <summary>
    /// Box that also carries a name, which subclasses use as a variable, label or POU name.
    /// </summary>
    internal class Isa5FBDNamedBoxStackData : Isa5FBDBoxStackData
    {
        private string _name;

        public Isa5FBDNamedBoxStackData(Isa5FBDBoxStackData boxSpec, string name)
            : base(boxSpec)
        {
            _name = name;
        }

        /// <summary>
        /// The copy gets the id, bounds and port counts of boxSpec, but default port names.
        /// </summary>
        protected Isa5FBDNamedBoxStackData(Isa5FBDNamedBoxStackData boxSpec)
            : this(boxSpec, boxSpec.Name)
        {
        }

        public string Name
        {
            get { return _name; }
        }
    }
    internal sealed class Isa5FBDCoilStackData : Isa5FBDNamedBoxStackData
    {
        AcfCoilModifier _modifier;

        public Isa5FBDCoilStackData(Isa5FBDNamedBoxStackData boxSpec, AcfCoilModifier modifier)
            : base(boxSpec)
        {
            _modifier = modifier;
        }

        /// <summary>
        /// A coil writes to the named variable, so the access goes on the Left side.
        /// </summary>
        protected override IAcfExpression CreateStatementCore()
        {
            Isa5FBDCoil expression = Isa5FBDFactory.CreateCoil(_modifier);
            expression.Left = Isa5PouBodyFactory.CreateInvisibleVariableAccess(Context, Name);
            PostInitialize(expression);
            return expression;
        }
    }
    internal sealed class Isa5FBDContactStackData : Isa5FBDNamedBoxStackData
    {
        AcfContactModifier _modifier;

        public Isa5FBDContactStackData(Isa5FBDNamedBoxStackData boxSpec, AcfContactModifier modifier)
            : base(boxSpec)
        {
            _modifier = modifier;
        }

        /// <summary>
        /// A contact reads the named variable, which is placed on the Right side.
        /// </summary>
        protected override IAcfExpression CreateStatementCore()
        {
            Isa5FBDContact expression = Isa5FBDFactory.CreateContact(_modifier);
            expression.Right = Isa5PouBodyFactory.CreateInvisibleVariableAccess(Context, Name);
            PostInitialize(expression);
            return expression;
        }
    }
    internal sealed class Isa5FBDJumpStackData : Isa5FBDNamedBoxStackData
    {
        public Isa5FBDJumpStackData(Isa5FBDNamedBoxStackData boxSpec)
            : base(boxSpec)
        {
        }

        protected override IAcfExpression CreateStatementCore()
        {
            // The jump target is the box name.
            Isa5FBDJump expression = Isa5FBDFactory.CreateJump();
            expression.LabelName = Name;
            PostInitialize(expression);
            return expression;
        }
    }
    internal class Isa5FBDLabelStackData : Isa5FBDNamedBoxStackData
    {
        public Isa5FBDLabelStackData(Isa5FBDNamedBoxStackData boxSpec)
            : base(boxSpec)
        {
        }

        protected override IAcfExpression CreateStatementCore()
        {
            Isa5FBDLabel expression = Isa5FBDFactory.CreateLabel(Name);
            PostInitialize(expression);
            return expression;
        }
    }

    /// <summary>
    /// Call to a POU, operator or corner element. It resolves the called POU and the instance from
    /// the symbol table and builds input and output arguments from the port names.
    /// </summary>
    internal class Isa5FBDPouCallStackData : Isa5FBDNamedBoxStackData
    {
        /// <summary>
        /// An alternate name equal to this marks an operator or function call, which has no
        /// instance.
        /// </summary>
        private static readonly String OperatorOrFunctionQualifier = "0";

        String _altName;
        String _configurationName;
        String _resourceName;
        IAcfArgument[] _inputParameters;
        IAcfArgument[] _outputParameters;

        public Isa5FBDPouCallStackData(Isa5FBDNamedBoxStackData boxSpec, String altName, String configurationName, string resourceName)
            : base(boxSpec)
        {
            _altName = altName;
            _configurationName = configurationName;
            _resourceName = resourceName;
            // The fields above are set first because PouName reads _altName, _configurationName
            // and _resourceName.
            string pouName = PouName;
            if (SymbolsTable != null && !String.IsNullOrEmpty(pouName))
            {
                // The name qualified by configuration and resource is tried before the bare POU
                // name. Example: configuration C, resource R and POU TON give C.R.TON.
                IAcfPou pou = SymbolsTable.Find<IAcfPou>(PouProjectQualifiedName);
                if (pou == null)
                {
                    pou = SymbolsTable.Find<IAcfPou>(pouName);
                }
                // Operators and unresolved names keep the default port names; only a found POU
                // definition supplies variable names.
                if (pou == null || pou is IAcfOperator)
                {
                    FillUnknownData();
                    return;
                }
                FillData((IAcfPouDefinition)pou);
            }
        }

        /// <summary>
        /// An alternate name of "0", or an unnamed corner box, returns Name. Without a symbol table
        /// the result is empty; otherwise Name is looked up as a variable, first qualified by
        /// configuration and resource. A found variable yields the name of its POU instance type,
        /// or empty for any other type. With no variable, the alternate name wins over Name.
        /// Example: Name T1 declared as an instance of TON gives TON.
        /// </summary>
        public string PouName
        {
            get
            {
                if (_altName == OperatorOrFunctionQualifier) { return Name; }
                if (String.IsNullOrEmpty(_altName)
                    && Name == (string)CornerName) { return Name; }
                if (SymbolsTable == null) { return String.Empty; }
                IAcfVariable variable = SymbolsTable.Find<IAcfVariable>(
                    String.Format("{0}.{1}", ResourceProjectQualifiedName, Name));
                if (variable == null)
                {
                    variable = SymbolsTable.Find<IAcfVariable>(Name);
                }
                if (variable != null)
                {
                    IAcfPouInstanceType pouInstanceType = variable.DataType as IAcfPouInstanceType;
                    if (pouInstanceType == null) { return String.Empty; }
                    return pouInstanceType.Pou.Name;
                }
                if (!String.IsNullOrEmpty(_altName))
                {
                    return _altName;
                }
                return Name;
            }
        }

        /// <summary>
        /// Empty for calls without an instance, meaning no alternate name or "0". Otherwise the
        /// result is Name, unless Name resolves to a POU and not to a variable, in which case it is
        /// empty. With no symbol table, Name is returned.
        /// </summary>
        public string InstanceName
        {
            get
            {
                if (String.IsNullOrEmpty(_altName)) { return String.Empty; }
                if (_altName == OperatorOrFunctionQualifier) { return String.Empty; }
                if (SymbolsTable == null) { return Name; }
                IAcfVariable vi = SymbolsTable.Find<IAcfVariable>(Name);
                if (vi != null) { return Name; }
                IAcfPou pi = SymbolsTable.Find<IAcfPou>(Name);
                return (pi == null) ? Name : String.Empty;
            }
        }

        private string ResourceProjectQualifiedName
        {
            // String.Format writes null arguments as empty text, so with neither configuration nor
            // resource the result is ".".
            get { return string.Format("{0}.{1}", _configurationName, _resourceName); }
        }

        private string PouProjectQualifiedName
        {
            get { return string.Format("{0}.{1}", ResourceProjectQualifiedName, PouName); }
        }

        /// <summary>
        /// True for corner boxes, named as CornerName or "1", that have no alternate name;
        /// CreateStatementCore then builds a corner call instead of a POU call.
        /// </summary>
        private bool IsOneGainWithUnionOutputPorts()
        {
            return (Name.Equals(CornerName) || Name.Equals("1")) &&
                   String.IsNullOrEmpty(_altName);
        }

        /// <summary>
        /// Returns four lists in the order input data, input event, output data, output event.
        /// In-out variables appear in both the input data and output data lists. Within each list,
        /// order follows the POU's variable order.
        /// </summary>
        private static IList<IAcfVariable>[] RetrieveInputOutput(IEnumerable<IAcfVariable> variables)
        {
            List<IAcfVariable> inputData = new List<IAcfVariable>(
                variables.Where(
                p => (p.Kind == AcfVariableKind.Input || p.Kind == AcfVariableKind.VarInOut)));
            List<IAcfVariable> inputEvent = new List<IAcfVariable>(
                variables.Where(p => (p.Kind == AcfVariableKind.EventInput)));
            List<IAcfVariable> outputData = new List<IAcfVariable>(
                variables.Where(
                p => (p.Kind == AcfVariableKind.Output || p.Kind == AcfVariableKind.VarInOut)));
            List<IAcfVariable> outputEvent = new List<IAcfVariable>(
                variables.Where(
                p => (p.Kind == AcfVariableKind.EventOutput)));
            return new IList<IAcfVariable>[]{
                inputData,
                inputEvent,
                outputData,
                outputEvent
            };
        }

        /// <summary>
        /// Copies names pairwise up to the shorter length, so extra ports keep their default names
        /// and extra variables are dropped. Example: three variables and two ports set only the two
        /// ports.
        /// </summary>
        private void FillData(IList<IAcfVariable> variables, string[] data)
        {
            for (int i = 0, min = Math.Min(variables.Count, data.Length); i < min; ++i)
            {
                data[i] = variables[i].Name;
            }
        }
        private void FillUnknownData()
        {
        }
        private void FillData(IAcfPouDefinition pouDefinition)
        {
            IList<IAcfVariable>[] data = RetrieveInputOutput(pouDefinition.Variables);
            FillData(data[0], InputData);
            FillData(data[1], InputEvent);
            FillData(data[2], OutputData);
            FillData(data[3], OutputEvent);
        }

        /// <summary>
        /// Lazy sequence that creates one argument per port name in array order, marked as input or
        /// output by isInput.
        /// </summary>
        internal static IEnumerable<IAcfArgument> EnumParameters(
            IAcfElement context, string[] parameters, bool isInput)
        {
            foreach (string param in parameters)
            {
                Isa5Argument parameter = Isa5PouBodyFactory.CreateArgument(context, isInput, param, null);
                yield return parameter;
            }
        }

        private IAcfArgument[] InitializeInputParameters()
        {
            // Reading Statement may build the expression, which runs PostInitializeStatementCore
            // and, through it, this method again. The cache check after it stops the outer call
            // from appending the same arguments a second time.
            IAcfPouCall expression = (IAcfPouCall)Statement;
            if (_inputParameters != null) { return _inputParameters; }
            List<IAcfArgument> result = new List<IAcfArgument>(
                checked(InputEvent.Length + InputData.Length));
            // Taken when the called POU is the one-gain POU and that name differs from the corner
            // name.
            if (!String.IsNullOrEmpty(PouName) && !String.IsNullOrEmpty(OneGainName) &&
                PouName.Equals(OneGainName) && !String.IsNullOrEmpty(CornerName) &&
                !OneGainName.Equals(CornerName))
            {
                // corner/copy with one gain representation
                if (InputData.Length == 1)
                {
                    // The single data input is named with the bare InputPrefix rather than its
                    // stored name. With any other input count, no arguments are added and the
                    // property stays null.
                    string[] corner = { InputPrefix };
                    result.AddRange(EnumParameters(Context, corner, true));
                    result.AddRange(EnumParameters(Context, InputEvent, true));
                    expression.Arguments.AddRange(result);
                    _inputParameters = result.ToArray();
                }
            }
            else
            {
                // Data inputs come before event inputs in the call's argument list.
                result.AddRange(EnumParameters(Context, InputData, true));
                result.AddRange(EnumParameters(Context, InputEvent, true));
                expression.Arguments.AddRange(result);
                _inputParameters = result.ToArray();
            }
            return _inputParameters;
        }

        public IAcfArgument[] InputParameters
        {
            get
            {
                return (_inputParameters != null) ? _inputParameters : InitializeInputParameters();
            }
        }

        /// <summary>
        /// Uses the same cache guard as InitializeInputParameters. Outputs are appended after
        /// whatever arguments the call already has, data before events.
        /// </summary>
        private IAcfArgument[] InitializeOutputParameters()
        {
            IAcfPouCall expression = (IAcfPouCall)Statement;
            if (_outputParameters != null) { return _outputParameters; }
            List<IAcfArgument> result = new List<IAcfArgument>(
                checked(OutputEvent.Length + OutputData.Length));
            result.AddRange(EnumParameters(Context, OutputData, false));
            result.AddRange(EnumParameters(Context, OutputEvent, false));
            expression.Arguments.AddRange(result);
            _outputParameters = result.ToArray();
            return _outputParameters;
        }

        public IAcfArgument[] OutputParameters
        {
            get
            {
                return (_outputParameters != null) ? _outputParameters : InitializeOutputParameters();
            }
        }

        /// <summary>
        /// Without configuration and resource, the call is local: a corner call for one-gain corner
        /// boxes, otherwise a plain POU call. Otherwise a distributed call carries the
        /// configuration as device name plus the resource name, with nulls stored as empty text.
        /// </summary>
        protected override IAcfExpression CreateStatementCore()
        {
            IAcfPouCall expression;
            if (String.IsNullOrEmpty(_configurationName) && String.IsNullOrEmpty(_resourceName))
            {
                if (IsOneGainWithUnionOutputPorts())
                {
                    expression = Isa5FBDFactory.CreateCornerCall(Context);
                }
                else
                {
                    expression = Isa5FBDFactory.CreatePouCall(Context);
                }
                expression.CalledPouName = PouName;
                expression.InstanceName = InstanceName;
                PostInitialize(expression);
                return expression;
            }
            Isa5FBDDistributedPouCall distributedPouCall = Isa5FBDFactory.CreateDistributedPouCall(Context);
            distributedPouCall.CalledPouName = PouName;
            distributedPouCall.InstanceName = InstanceName;
            distributedPouCall.DeviceName = _configurationName ?? string.Empty;
            distributedPouCall.ResourceName = _resourceName ?? string.Empty;
            PostInitialize(distributedPouCall);
            return distributedPouCall;
        }

        /// <summary>
        /// Reading both properties is what appends arguments to the new call. Inputs are read first
        /// so they come before outputs in the argument list.
        /// </summary>
        protected override void PostInitializeStatementCore()
        {
            base.PostInitializeStatementCore();
            IAcfArgument[] input = InputParameters;
            IAcfArgument[] output = OutputParameters;
        }
    }
}
