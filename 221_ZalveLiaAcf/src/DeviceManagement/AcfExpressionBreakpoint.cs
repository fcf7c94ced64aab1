using System;
using System.ComponentModel;

using ZalveLia.Acf.Control;
using ZalveLia.Acf.Control.Imperative;
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.Acf.Fieldbus.Debug;

namespace ZalveLia.Acf.DeviceManagement
{
    /// <summary>
    /// The basic provider of the object model implementation for <see cref="IAcfExpressionBreakpoint"/>.
    /// </summary>
    public class AcfExpressionBreakpoint : AcfBreakpoint, IAcfExpressionBreakpoint
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="AcfExpressionBreakpoint"/> class.
        /// </summary>
        /// <param name="expression">
        /// An expression which represents a <see cref="IAcfBreakpoint.State"/> of debug application.
        /// </param>
        /// <threadsafety
        ///     level="None"
        ///     meaning="See individual members for their thread safety."
        /// />
        public AcfExpressionBreakpoint(IAcfExpression expression)
            : base(expression.LanguageContainer, new AcfLocation(1, 1))
        {
            // The base constructor call above already reads expression.LanguageContainer, so a
            // null expression fails there with NullReferenceException before this check runs.
            if (expression == null)
            {
                throw new ArgumentNullException("expression");
            }

            // The location is derived from the expression's persist id, so an expression without
            // an id cannot place a breakpoint.
            if (((IAcfElement)expression).Id == null)
            {
                throw new ArgumentException("expression");
            }

            // Only an expression persist id can be converted to a line and column pair.
            if (!(((IAcfElement)expression).Id is IAcfExpressionPersistId))
            {
                throw new ArgumentException("expression");
            }

            // The id yields signed values that must become the unsigned Line and Column.
            Int32 line, column;
            ((IAcfExpressionPersistId)((IAcfElement)expression).Id).ToInt32Pair(out line, out column);

            // The checked conversion makes a negative line or column throw OverflowException
            // instead of wrapping to a huge unsigned value; base.SetLocation is called because
            // this class's override throws.
            base.SetLocation(checked(new AcfLocation((UInt32)line, (UInt32)column)));
        }

        #region Protected Methods

        /// <summary>
        /// Gets an expression which represents a <see cref="Location"/> in Language Container of a breakpoint condition.
        /// </summary>
        /// <returns>
        /// An expression which resolved to the <see cref="Location"/> identified by <see cref="LocationString"/>.
        /// </returns>
        protected virtual IAcfExpression GetExpression()
        {
            // Stays null when there is no container, no parent, no enclosing project or no
            // suitable container id.
            IAcfExpression expression = null;
            IAcfLanguageContainer temp = LanguageContainer;
            // Without a parent there is no project to search for, and BindExpression needs the
            // project as its library.
            if (temp != null && ((IAcfElement)LanguageContainer).Parent != null)
            {
                IAcfCamProject project = AcfUtility.SearchInParent<IAcfCamProject>(((IAcfElement)LanguageContainer).Parent);
                IAcfLanguageContainerPersistId temp2 = ((IAcfElement)temp).Id as IAcfLanguageContainerPersistId;
                if (project != null && temp2 != null)
                {
                    // The checked casts throw OverflowException if Line or Column exceeds
                    // Int32.MaxValue, rather than passing a negative value to BindExpression.
                    expression = checked(temp2.BindExpression((IAcfLibrary)project, (Int32)Location.Line, (Int32)Location.Column));
                }
            }
            return expression;
        }

        #endregion Protected Methods

        #region IAcfExpressionBreakpoint Members

        /// <summary>
        /// Gets an expression which represents a <see cref="Location"/> in 
        /// Language Container of a breakpoint condition.
        /// </summary>
        /// <value>
        /// An expression which resolved to the <see cref="Location"/> identified by <see cref="LocationString"/>.
        /// </value>
        public IAcfExpression Expression
        {
            get
            {
                // Binding reads LanguageContainer and Location, so it is done under SyncRoot to
                // see a consistent pair.
                lock (SyncRoot)
                {
                    // A new binding is done on every read; the expression is never cached.
                    return GetExpression();
                }
            }
        }

        #endregion AcfBreakpoint

        /// <summary>
        /// The location is fixed by the expression passed to the constructor, so later changes are
        /// refused; the constructor bypasses this by calling base.SetLocation.
        /// </summary>
        protected override void SetLocation(IAcfLocation location)
        {
            throw new NotSupportedException("Changing location is not supported because location depend on expression");
        }
    }
}
