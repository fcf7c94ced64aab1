/*
 * Parser stack entries for an SFC language container. Each entry keeps the tokens and child
 * entries a grammar rule matched, and builds its model object the first time Statement is read.
 * The generic base caches that object and offers helpers that pick a position, comment or priority
 * from a list of code-info entries by identifier text. Action bodies wrap inline ST text or reuse
 * a language-info statement. Actions pair a body with a comment, and action associations build an
 * action control. Coordinates are scaled by the container's StandardCoordinateFactor.
 */
using System;
using System.Drawing;
using System.Linq;
using ZalveLia.Acf;
using ZalveLia.Acf.Control.Imperative.Sfc;
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.ObviFen.Control.Imperative.Sfc;
using Oblelin.Parser;

namespace ZalveLia.ObviFen.Grammars.SfcLanguageContainerParser
{
    /// <summary>
    /// Subclasses override CreateStatementCore to build their TEquivalent. The default returns
    /// null.
    /// </summary>
    internal class Isa5SfcElementStackData<TEquivalent> : StackData where TEquivalent : class
    {
        private TEquivalent _statement;

        protected virtual TEquivalent CreateStatementCore()
        {
            return default(TEquivalent);
        }

        private TEquivalent InitializeStatement()
        {
            _statement = CreateStatementCore();

            return _statement;
        }

        public TEquivalent Statement
        {
            get
            {
                var statement = _statement;
                // A null from CreateStatementCore leaves the cache empty, so the next read calls
                // it again.
                if (statement == null)
                {
                    statement = InitializeStatement();
                }

                return statement;
            }
        }

        protected Point ExtractPosition(Isa5SfcListStackData<Isa5SfcCodeInfoStackData> codeInfosStackData)
        {
            // Only the first entry whose identifier text is COORD counts, and its body must be an
            // Isa5SfcCoordStackData. Without one the position is Point.Empty.
            var point = codeInfosStackData.Value
                .Where(codeInfoStackData => codeInfoStackData.Identifier.Text == "COORD")
                .FirstOrDefault();

            return point == null
                ? Point.Empty
                : ((Isa5SfcCoordStackData)point.Body).Statement.Pt;
        }

        protected IAcfCommentedPart ExtractComment(Isa5SfcListStackData<Isa5SfcCodeInfoStackData> codeInfosStackData)
        {
            // The first COMMENT entry supplies the comment, and its body must be an
            // Isa5SfcCommentStackData. With none the result is null.
            var commentStackData = codeInfosStackData.Value
                .Where(codeInfoStackData => codeInfoStackData.Identifier.Text == Isa5SfcCodeInfoStackData.Comment)
                .FirstOrDefault();

            return commentStackData == null
                ? null
                : ((Isa5SfcCommentStackData)commentStackData.Body).Statement;
        }

        protected Int32? ExtractPriority(Isa5SfcListStackData<Isa5SfcCodeInfoStackData> codeInfosStackData)
        {
            var priorityInfoStackDatas = codeInfosStackData.Value
                .Where(codeInfoStackData => codeInfoStackData.Identifier.Text == Isa5SfcCodeInfoStackData.Priority);

            // A missing priority yields null, not 0. Otherwise the first entry's token text is
            // parsed, so "3" gives 3 and non-numeric text throws FormatException.
            if (!priorityInfoStackDatas.Any())
            {
                return null;
            }

            var priorityInfoStackData = priorityInfoStackDatas.First();
            
            return Convert.ToInt32(((AcfTokenStackData)priorityInfoStackData.Body).Text);
        }
    }

    /// <summary>
    /// Builds an Isa5SfcActionControl for one action reference inside a step, from its name token,
    /// qualifier entry and feedback name list.
    /// </summary>
    internal class Isa5SfcActionAssociationStackData : 
            Isa5SfcElementStackData<Isa5SfcActionControl>
    {
        public readonly AcfTokenStackData ActionNameStackData; 
        private readonly Isa5SfcActionQualifierStackData _qualifierStackData;
        private readonly Isa5SfcListStackData<AcfTokenStackData> _feedbackNamesStackData;

        public IAcfElement Context { get; private set; }
        
        public Isa5SfcActionAssociationStackData(
            IAcfElement context, 
            AcfTokenStackData actionNameStackData,
            Isa5SfcActionQualifierStackData qualifierStackData,
            Isa5SfcListStackData<AcfTokenStackData> feedbackNamesStackData)
        {
            ActionNameStackData = actionNameStackData;
            _qualifierStackData = qualifierStackData;
            _feedbackNamesStackData = feedbackNamesStackData;
            Context = context;
        }

        protected override Isa5SfcActionControl CreateStatementCore()
        {
            // The qualifier is always copied.
            var actionControl = new Isa5SfcActionControl(Context) { 
                Qualifier = _qualifierStackData.ActionQualifier
            };

            // Duration is created only when the qualifier carried a time token. It then holds that
            // token's text as a variable reference, not as a parsed number.
            if (_qualifierStackData.ActionTime != null)
            {
               actionControl.Duration = Isa5SfcLanguageContainerFactory.CreateVariableAccess(Context);
               actionControl.Duration.Reference = _qualifierStackData.ActionTime.Text;
            }

            // An empty feedback list leaves FeedbackNames at the control's initial value.
            // Otherwise it receives the token texts in order.
            if (_feedbackNamesStackData.Value.Any())
            {
                actionControl.FeedbackNames = _feedbackNamesStackData.Value
                    .Select(tokenStackData => tokenStackData.Text).ToList();
            }

            return actionControl;
        }
    }

    internal class Isa5SfcActionStackData : Isa5SfcElementStackData<Isa5SfcAction>
    {
        private readonly Isa5SfcActionBodyStackData _actionBodyStackData;

        public IAcfElement Context { get; private set; }
        
        public Isa5SfcActionStackData(IAcfElement context, Isa5SfcActionBodyStackData actionBodyStackData)
        {
            Context = context;
            _actionBodyStackData = actionBodyStackData;
        }

        protected override Isa5SfcAction CreateStatementCore()
        {
            // Reading _actionBodyStackData.Statement builds or reuses the body, which is set
            // before any comment.
            var action = Isa5SfcLanguageContainerFactory.CreateAction(Context);
            action.SetBody(_actionBodyStackData.Statement);

            // A body made from ST text has no code infos, so the action is returned without a
            // comment.
            if (_actionBodyStackData.CodeInfosStackData == null)
            {
                return action;
            }

            var commentPart = ExtractComment(_actionBodyStackData.CodeInfosStackData);
            if (commentPart != null)
            {
                action.SetComment(commentPart);
            }

            return action;
        }
    }

    internal class Isa5SfcActionBodyStackData : Isa5SfcElementStackData<Isa5SfcBody>
    {
        private readonly AcfTokenStackData _stBody;
        private readonly IAcfSymbolicElementTable _symbolTable;

        /// <summary>
        /// These are the code infos of a body written in a graphical language. The ST-text
        /// constructor leaves them null.
        /// </summary>
        public Isa5SfcListStackData<Isa5SfcCodeInfoStackData> CodeInfosStackData { get; internal set; }

        public Isa5SfcActionBodyStackData(IAcfSymbolicElementTable symbolTable,
                                          Isa5SfcListStackData<Isa5SfcCodeInfoStackData> codeInfosStackData)
        {
            _symbolTable = symbolTable;
            CodeInfosStackData = codeInfosStackData;
        }

        public Isa5SfcActionBodyStackData(IAcfSymbolicElementTable symbolTable, AcfTokenStackData stBody)
        {
            _symbolTable = symbolTable;
            _stBody = stBody;
        }

        protected override Isa5SfcBody CreateStatementCore()
        {
            if (_stBody != null)
            {
                // An ST text token takes precedence. Its ST delimiters are trimmed and the text
                // becomes an ST body bound to the symbol table.
                var actionBody = new Isa5SfcBody(_symbolTable,
                                                 ZalveLia.Acf.Control.AcfLanguageContainerKind.ST,
                                                 Isa5SfcComment.TrimAnyStDelimiter(_stBody.Text));
                return actionBody;
            }
            else
            {
                var languageInfoStackData = GetLanguageInfoStackData();
                if (languageInfoStackData == null)
                {
                    // Without a language-info entry there is no body, and the action's SetBody
                    // receives null.
                    return null;
                }

                if (GetIdMaxStackData() != null)
                {
                    // IdMax is optional. When present, its NextIdStackData text is parsed into
                    // InitialIdMax on the cached language statement, so "42" gives 42.
                    languageInfoStackData.Statement.InitialIdMax = GetIdMax();
                }

                return languageInfoStackData.Statement;
            }
        }

        private Isa5SfcLanguageInfoStackData GetLanguageInfoStackData()
        {
            // Only the first language-info entry among the code infos is used. The same holds for
            // the IdMax lookup below.
            return CodeInfosStackData.Value.OfType<Isa5SfcLanguageInfoStackData>().FirstOrDefault();
        }

        private Isa5SfcIdMaxInfoStackData GetIdMaxStackData()
        {
            return CodeInfosStackData.Value.OfType<Isa5SfcIdMaxInfoStackData>().FirstOrDefault();
        }

        private Int32 GetIdMax()
        {
            return Convert.ToInt32(GetIdMaxStackData().NextIdStackData.Text);
        }
    }

    /// <summary>
    /// One identifier/body pair from a code-info section. Body is null when only the identifier was
    /// written.
    /// </summary>
    internal class Isa5SfcCodeInfoStackData : StackData
    {
        /// <summary>
        /// These values are compared with Identifier.Text by ExtractComment and ExtractPriority.
        /// </summary>
        public const String Comment = "COMMENT";
        public const String Priority = "PRIORITY";

        /// <summary>
        /// Identifier à esquerda do ':' que identifica o tipo de atributo.
        /// </summary>
        public AcfTokenStackData Identifier { get; private set; }

        /// <summary>
        /// Identifier à direita do ':' com informação acerca do atributo.
        /// </summary>
        public StackData Body { get; private set; }

        public Isa5SfcCodeInfoStackData(AcfTokenStackData identifier)
            : this(identifier, null)
        {
        }

        public Isa5SfcCodeInfoStackData(AcfTokenStackData identifier, StackData body)
        {
            Identifier = identifier;
            Body = body;
        }
    }

    internal class Isa5SfcCommentStackData : Isa5SfcElementStackData<Isa5SfcComment>
    {
        private readonly AcfTokenStackData _commentStackData;
        private readonly Boolean _isStComment;

        /// <summary>
        /// This form still produces an empty Isa5SfcComment, not null.
        /// </summary>
        public Isa5SfcCommentStackData()
        {}

        public Isa5SfcCommentStackData(AcfTokenStackData commentStackData, Boolean isStComment)
        {
            _commentStackData = commentStackData;
            _isStComment = isStComment;
        }

        protected override Isa5SfcComment CreateStatementCore()
        {
            var commentPart = new Isa5SfcComment();
            if (_commentStackData == null)
            {
                return commentPart;
            }

            var commentText = _commentStackData.Text;
            // An ST comment loses its delimiters first. The text is then stripped of surrounding
            // white space either way.
            if (_isStComment)
            {
                commentText = Isa5SfcComment.TrimAnyStDelimiter(commentText);
            }

            commentPart.Comment = commentText.Trim();

            return commentPart;
        }
    }

    internal class Isa5SfcCoordStackData : Isa5SfcElementStackData<ZalveLia.Acf.Core.Graphical.AcfPoint>
    {
        private readonly AcfTokenStackData _xTokenStackData;
        private readonly AcfTokenStackData _yTokenStackData;

        public Isa5SfcCoordStackData(AcfTokenStackData xTokenStackData, AcfTokenStackData yTokenStackData)
        {
            _xTokenStackData = xTokenStackData;
            _yTokenStackData = yTokenStackData;
        }

        protected override ZalveLia.Acf.Core.Graphical.AcfPoint CreateStatementCore()
        {
            // Both texts must parse as integers or Convert.ToInt32 throws.
            var pointX = Convert.ToInt32(_xTokenStackData.Text);
            var pointY = Convert.ToInt32(_yTokenStackData.Text);

            // A multiplicação do ponto de entrada do parser visa corrigir o deslocamento realizado pelo algoritmo de X em Sfc
            var multiPoint = new Point(
                    (Int32)Math.Round(pointX * Isa5SfcLanguageContainer.StandardCoordinateFactor.X),
                    (Int32)Math.Round(pointY * Isa5SfcLanguageContainer.StandardCoordinateFactor.Y));

            return new ZalveLia.Acf.Core.Graphical.AcfPoint(multiPoint);
        }
    }
}
