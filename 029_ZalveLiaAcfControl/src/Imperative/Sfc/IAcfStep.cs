using System;
using System.Collections.ObjectModel;
using ZalveLia.Acf;
using ZalveLia.Acf.Core.Authoring;

namespace ZalveLia.Acf.Control.Imperative.Sfc
{
    /// <summary>
    /// This interface is used to represents an SFC step.
    /// </summary>
    public interface IAcfStep : IAcfSfcElement
    {
        #region properties

        /// <summary>
        /// Gets the actions.
        /// </summary>
        ObservableCollection<IAcfAction> Actions
        {
            // There is no setter; add or remove actions on the returned collection, whose change
            // notifications let observers follow edits.
            get;
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is initial.
        /// </summary>
        bool IsInitial
        {
            // Marks a step that is active when the chart starts.
            get;
            set;
        }

        /// <summary>
        /// Gets the expression that determines the step's activation.
        /// </summary>
        IAcfExpression Activation
        {
            // Exposed as an expression rather than a bool, so callers can refer to the step's
            // activity in generated logic; this replaces X.
            get;
        }

        /// <summary>
        /// Gets the duration of the step (if never active, the duration is zero).
        /// </summary>
        IAcfExpression Duration
        {
            // An expression that stays zero while the step has never been active; this replaces T.
            get;
        }

        /// <summary>
        /// Gets or sets a value indicating whether the step is active (replaced by Activation).
        /// </summary>
        /// <value><c>true</c> if x; otherwise, <c>false</c>.</value>
        [Obsolete("Replaced by Activation.")]
        bool X
        {
            // Obsolete bool form of activation; new code should read Activation instead.
            get;
            set;
        }

        /// <summary>
        /// Gets the duration of the state X. If X is false, then t = 0  else t = maximum duration that Step X been true. (replaced by duration)
        /// </summary>
        [Obsolete("Replaced by duration.")]
        TimeSpan T
        {
            // Obsolete TimeSpan form of the duration; new code should read Duration instead.
            get;
        }
        #endregion
    }
}
