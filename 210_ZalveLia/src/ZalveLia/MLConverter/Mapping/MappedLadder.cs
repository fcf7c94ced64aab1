using ZalveLia.Acf.Control;
using System;
using System.Collections.Generic;
using System.Linq;
using ZalveLia.MLConverter.Comments;
using ZalveLia.MLConverter.MicroLogix1000Parser;
using ZalveLia.MLConverter.Globalization;

namespace ZalveLia.MLConverter.Mapping
{
    /// <summary>
    /// Result of rung mapping/translation.
    /// </summary>
    public class RungMapped
    {
        /// <summary>
        /// Instructions are added through the getter; the list reference itself never changes, so
        /// callers may hold onto it.
        /// </summary>
        private readonly List<InstructionMapped> instructionsTranslated = new List<InstructionMapped>();

        /// <summary>
        /// Created eagerly so Comment is never null and callers can fill it without a null check.
        /// </summary>
        private readonly RungCommentMapped comment = new RungCommentMapped();

        /// <summary>
        /// The unique Rung identifier.
        /// </summary>
        public string Number { get; set; }

        /// <summary>
        /// The set of instructions created for this rung.
        /// </summary>
        public List<InstructionMapped> InstructionsTranslated { get { return instructionsTranslated; } }

        /// <summary>
        /// Rung comment.
        /// </summary>
        public RungCommentMapped Comment { get { return comment; } }

        /// <summary>
        /// Represents the output variable (internal variable) used for a rung
        /// </summary>
        public MicroLogixVariable OutputVariable { get; set; }
    }

    /// <summary>
    /// Result of ladder file mapping/translation.
    /// </summary>
    [System.Diagnostics.DebuggerDisplay("{PouName}")]
    public class MappedLadder
    {
        /// <summary>
        /// Number and ccwPouName must be non-empty or an ArgumentException is thrown; slcPouName
        /// may be null or empty.
        /// </summary>
        public MappedLadder(string number, bool debug, string slcPouName, string ccwPouName)
        {
            if (string.IsNullOrEmpty(number))
            {
                throw new ArgumentException("number");
            }

            if (string.IsNullOrEmpty(ccwPouName))
            {
                throw new ArgumentException("ccwPouName");
            }

            // Init runs before any other assignment so RungsMapped and Variables exist even for a
            // ladder with no rungs.
            Init();
            Number = number;
            Debug = debug;

            // The unprefixed name is kept separately because SlcPouName below always carries the
            // "LAD n" prefix.
            OriginalSlcPouName = slcPouName;

            // Prefix the lad # so that we will be able to find it afterwards.
            SlcPouName = string.IsNullOrEmpty(slcPouName) ? string.Format("LAD {0}", number) : string.Format("LAD {0} - {1}", number, slcPouName);

            // Ladder file 2 always becomes a Program, regardless of controller type; every other
            // file becomes a FunctionBlock or Function.
            if (Number == "2")
            {
                PouKind = AcfPouKind.Program;
            }
            else if (InstructionMapped.Is1761Controlelr())
            {
                PouKind = AcfPouKind.FunctionBlock;
            }
            else
            {
                PouKind = AcfPouKind.Function;
            }

            PouName = ccwPouName;
        }

        // constructor for interrupts
        public MappedLadder(string ccwPouName, string interrupt = null, string interruptValue = null)
        {
            if (string.IsNullOrEmpty(ccwPouName))
            {
                throw new ArgumentException("ccwPouName");
            }

            Init();
            // Number is left null here, so code that reads Number must allow for interrupt
            // ladders.
            Number = null;
            SlcPouName = string.Empty;
            PouKind = AcfPouKind.Program;
            PouName = ccwPouName;
            Interrupt = interrupt;
            InterruptValue = interruptValue;
        }

        /// <summary>
        /// Gets the Unique identifier of ladder file.
        /// </summary>
        public string Number { get; private set; }

        /// <summary>
        /// Gets the CCW POU name for this file.
        /// </summary>
        public string PouName { get; private set; }

        /// <summary>
        /// Gets or sets the current comment.
        /// </summary>
        public string Comment { get; set; }

        /// <summary>
        /// Gets the SLC POU name that the ladder came from.
        /// SLC name:  LAD { # } - { name }
        /// </summary>
        public string SlcPouName { get; private set; }

        /// <summary>
        /// Gets the original SLC POU name that the ladder came from.
        /// </summary>
        public string OriginalSlcPouName { get; private set; }

        /// <summary>
        /// Gets the list with mapped rungs belonging to <see cref="SlcPouName"/>.
        /// </summary>
        public IList<RungMapped> RungsMapped { get; private set; }

        /// <summary>
        /// Gets Boolean attribute indicating that we have to implement debugging.
        /// </summary>
        public bool Debug { get; private set; }

        /// <summary>
        /// Gets POU kind for this file.
        /// </summary>
        public AcfPouKind PouKind  { get; private set; }

        /// <summary>
        /// Gets Interrupt type e.g. POLLED TIMER IO PROCESSOR PROGRAM CONTROL COIL
        /// </summary>
        public string Interrupt { get; private set; }

        /// <summary>
        /// Value related to Interrupt type
        /// </summary>
        public string InterruptValue { get; private set; }

        /// <summary>
        /// Gets Variables being created and used by the mapped ladder POU.
        /// </summary>
        public IList<CAMCCW.Variable> Variables { get; private set; }

        /// <summary>
        /// Shared by both constructors so every instance starts with empty, non-null collections.
        /// </summary>
        private void Init()
        {
            RungsMapped = new List<RungMapped>(); 
            Variables = new List<CAMCCW.Variable>();
        }
    }
    /// <summary>
    /// Base for initial-value holders; comment dictionaries are ordered by
    /// MicroLogixVariableComparer rather than by reference.
    /// </summary>
    public abstract class VariableInitialisation : IVariableInitialisation
    {
        #region Attributes

        /// <summary>
        /// constructors
        /// </summary>
        protected VariableInitialisation()
        {
            // create SortedDictionary structures sorted by the variable comparer
            var comparer = new MicroLogixVariableComparer();
            // Keys are compared with the variable comparer, so two variables it treats as equal
            // share one entry.
            CommentsEas = new SortedDictionary<MicroLogixVariable, CommentEas>(comparer);
            CommentsEic = new SortedDictionary<MicroLogixVariable, List<CommentEic>>(comparer);
            CommentsAggregated = new List<System.Text.StringBuilder>();
        }

        /// <summary>
        /// Dictionary of EAS comments for MicroLogix variables.
        /// </summary>
        public IDictionary<MicroLogixVariable, CommentEas> CommentsEas { get; private set; }

        /// <summary>
        /// Dictionary of EIC comments for MicroLogix variables.
        /// </summary>
        public IDictionary<MicroLogixVariable, List<CommentEic>> CommentsEic { get; private set; }

        /// <summary>
        /// List of aggregated comments.
        /// </summary>
        public List<System.Text.StringBuilder> CommentsAggregated { get; private set; }

        /// <summary>
        /// Gets or sets RsLogix variable name to use in CCW
        /// </summary>
        public string RsLogixName { get; set; }

        /// <summary>
        /// Gets or sets whether a variable is forced
        /// </summary>
        public bool Forced { get; set; }

        /// <summary>
        /// Gets or sets how many times a variable is used across the project
        /// </summary>
        public uint NumUsed { get; set; }

        /// <summary>
        /// Gets or sets the data type to use in CCW
        /// </summary>
        public string DataTypeName { get; set; } 

        public string SingleLineOfText { get; set; }
        #endregion

        #region MyRegion
        /// <summary>
        /// Null when no initial values are held; otherwise spans index 0 to count minus 1.
        /// </summary>
        public abstract IAcfArrayDimension Dimension { get; }

        public abstract void AddTokens(List<MicroLogix1000Parser.MicroLogixTokenData> newTokens);
        public abstract void AddToken(MicroLogix1000Parser.MicroLogixTokenData newToken);
        public abstract MicroLogixTokenData FirstOrDefault();
        public abstract IEnumerator<MicroLogixTokenData> GetEnumerator();
        /// <summary>
        /// The non-generic enumerator forwards to the typed one so both yield the same tokens.
        /// </summary>
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return this.GetEnumerator();
        }
        #endregion
    }

    /// <summary>
    /// Holds a flat list of initial-value tokens, one per array element.
    /// </summary>
    public class VariableInitialisationBasic : VariableInitialisation, IBasicTokenProvider
    {
        public VariableInitialisationBasic()
            : base()
        {
            InitValueTokens = new List<MicroLogixTokenData>();
        }

        public override IAcfArrayDimension Dimension
        {
            get
            {
                IAcfArrayDimension dimension = null;
                // With zero tokens the variable gets no array dimension at all, not an empty one.
                if (this.InitValueTokens.Count >= 1)
                {
                    //we create dummy dimension since we only use the number of entries being used
                    dimension = new AcfArrayDimension()
                    {
                        Lower = 0,
                        Upper = InitValueTokens.Count - 1
                    };
                }

                return dimension;
            }
        }

        /// <summary>
        /// Tokens are appended to the same flat list, so a batch adds one element per token.
        /// </summary>
        public override void AddTokens(List<MicroLogixTokenData> newTokens)
        {
            this.InitValueTokens.AddRange(newTokens);
        }

        public override void AddToken(MicroLogixTokenData newToken)
        {
            this.InitValueTokens.Add(newToken);
        }
        
        public override MicroLogixTokenData FirstOrDefault()
        {
            return this.InitValueTokens.FirstOrDefault();
        }

        public List<MicroLogixTokenData> InitValueTokens { get; private set; }

        public override IEnumerator<MicroLogixTokenData> GetEnumerator()
        {
            return this.InitValueTokens.GetEnumerator();
        }
    }

    /// <summary>
    /// Holds one token list per structure element; each AddTokens call adds exactly one element.
    /// </summary>
    public class VariableInitialisationStructureArray : VariableInitialisation, IStructureArrayTokenProvider
    {
        public VariableInitialisationStructureArray()
            : base()
        {
            StructureInitValueTokens = new List<List<MicroLogixTokenData>>();
        }

        public override IAcfArrayDimension Dimension
        {
            get
            {
                IAcfArrayDimension dimension = null;
                // The dimension counts structure elements, not tokens: two elements of three
                // tokens each give Upper 1.
                if (this.StructureInitValueTokens.Count >= 1)
                {
                    //we create dummy dimension since we only use the number of entries being used
                    dimension = new AcfArrayDimension()
                    {
                        Lower = 0,
                        Upper = StructureInitValueTokens.Count - 1
                    };
                }

                return dimension;
            }
        }

        public List<List<MicroLogixTokenData>> StructureInitValueTokens { get; private set; }

        public override void AddTokens(List<MicroLogixTokenData> newTokens)
        {
            this.StructureInitValueTokens.Add(newTokens);
        }

        /// <summary>
        /// A single token still becomes its own one-entry element.
        /// </summary>
        public override void AddToken(MicroLogixTokenData newToken)
        {
            this.StructureInitValueTokens.Add(
                new List<MicroLogixTokenData>() { newToken }
                );
        }

        /// <summary>
        /// Returns the first token of the first element, or null when there are no elements or the
        /// first is empty.
        /// </summary>
        public override MicroLogixTokenData FirstOrDefault()
        {
            MicroLogixTokenData token = null;
            var list = this.StructureInitValueTokens.FirstOrDefault();
            if (list != null)
            {
                token = list.FirstOrDefault();
            }

            return token;
        }


        /// <summary>
        /// Flattens every element's tokens in order; the copy via ToList means later additions do
        /// not affect a running enumeration.
        /// </summary>
        public override IEnumerator<MicroLogixTokenData> GetEnumerator()
        {
            return this.StructureInitValueTokens.SelectMany(tokens =>
            {
                return tokens;
            }).ToList().GetEnumerator();
        }
    }

    /// <summary>
    /// Result of project source file mapping/translation.
    /// </summary>
    public class ProjectMapped
    {
        /// <summary>
        /// constructor
        /// </summary>
        public ProjectMapped()
        {
            this.Ladders = new List<MappedLadder>();
            this.DefinedWords = new List<InstructionMappingMicroLogixCCWVersionDefinedWordsDefinedWord>();
            this.Variables = new List<CAMCCW.Variable>();
            // A sorted set, so interrupts that the comparer judges equal are kept only once and
            // iteration follows comparer order.
            this.InterruptsMapped = new SortedSet<InterruptMapped>(new InterruptMappedComparer(true));
        }

        /// <summary>
        /// Gets all ladder files handled.
        /// </summary>
        public IList<MappedLadder> Ladders { get; private set; }

        /// <summary>
        /// Gets or sets the current ML1000 device name
        /// </summary>
        public string DeviceName { get; set; }

        /// <summary>
        /// Gets the list with Defined words used by the project
        /// </summary>
        public List<InstructionMappingMicroLogixCCWVersionDefinedWordsDefinedWord> DefinedWords { get; private set; }

        /// <summary>
        /// Gets the list with variables used by the project.
        /// </summary>
        public IList<CAMCCW.Variable> Variables { get; private set; }

         /// <summary>
        /// Gets the sorted set with Interrupts used by the project.
        /// </summary>
        public ISet<InterruptMapped> InterruptsMapped { get; private set; }
    }
}
