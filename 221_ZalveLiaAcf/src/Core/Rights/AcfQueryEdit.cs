using System;
using System.Collections.Generic;
using System.Security;
using System.Security.Permissions;

namespace ZalveLia.Acf.Core.Rights
{
    /// <summary>
    /// Default implementation of <see cref="IAcfQueryEdit"/>.
    /// </summary>
    public abstract class AcfQueryEdit : AcfService, IAcfQueryEdit
    {
        #region Constants
        /// <summary>
        /// The flags indicating that an element is read-write.
        /// </summary>
        public const AcfElementStatus ReadWrite =
            (AcfElementStatus.Modified | AcfElementStatus.Modifiable | AcfElementStatus.Readable);
        #endregion Constants

        #region Constructor/Destructor

        /// <summary>
        /// Process-wide nesting depth of suspensions; query edits count as suspended while it is
        /// above zero.
        /// </summary>
        static int _suspendCount = 0;

        /// <summary>
        /// Nested class which implements a disposable object that can be used to temporarily suppress environment-wide query edits.
        /// </summary>
        private sealed class AcfQueryEditSuspend : AcfDisposableObject
        {
            public AcfQueryEditSuspend()
            {
                // Checked arithmetic makes an overflowing or underflowing count throw instead of
                // wrapping to a negative or huge value.
                checked
                {
                    _suspendCount++;
                }
            }

            /// <summary>
            /// Resumes the operation that was suppressed by a call to <see cref="Suspend()"/>.
            /// </summary>
            /// <param name="disposing"></param>
            protected override void Dispose(bool disposing)
            {
                // The decrement runs on every Dispose call, so disposing the same object twice
                // lowers the count twice.
                base.Dispose(disposing);

                checked
                {
                    _suspendCount--;
                }
            }
        }

        #endregion Constructor/Destructor

        #region IAcfQueryEdit Members
        /// <summary>
        /// Gets a value that indicates whether query edits are currently suspended.
        /// </summary>
        /// <value></value>
        public static bool IsSuspended
        {
            get
            {
                return _suspendCount > 0;
            }
        }

        /// <summary>
        /// Suspends environment-wide query edits.
        /// </summary>
        /// <returns>A disposable object which can be used to resume query edits.</returns>
        /// <remarks>After the return value is disposed, query edits are resumed.
        /// <para>It is important to resume query edits as soon as possible because querying for a
        /// file to be edited from within Shell is one of the few ways to determine whether the
        /// project file has been checked out. If edits are not resumed, an application could
        /// unnecessarily disable functionality.</para></remarks>
        [Obsolete("Use part-scoped suspend instead. Make sure suspension is the best solution before using it.")]
        public static IDisposable Suspend()
        {
            return new AcfQueryEditSuspend();
        }

        /// <summary>
        /// Queries whether a part is editable.
        /// </summary>
        /// <param name="subject">An element the queried for editability.</param>
        /// <param name="isQueryingDescendants">A value that indicates whether the queried-for
        /// parts include all the descendants of the specified part.</param>
        /// <returns>
        /// If <paramref name="subject"/> is editable, true.
        /// Otherwise, false.
        /// If <paramref name="isQueryingDescendants"/> is true, returns whether the specified part
        /// and all of its descendants are editable.
        /// </returns>
        public bool QueryEdit(IAcfQueryEditPart subject, bool isQueryingDescendants)
        {
            // While suspended every part is reported editable without consulting the derived
            // check.
            if (IsSuspended)
            {
                return true;
            }

            // Wraps the single subject so both overloads share one core check.
            List<IAcfQueryEditPart> queriedParts = new List<IAcfQueryEditPart>();
            queriedParts.Add(subject);
            return QueryEditCore(queriedParts, isQueryingDescendants);
        }

        /// <summary>
        /// Queries whether a set of parts are editable.
        /// </summary>
        /// <param name="subjects">The collection of <see cref="IAcfQueryEditPart"/>s to query for
        /// editability.</param>
        /// <param name="isQueryingDescendants">A value that indicates whether the queried-for
        /// parts include all the descendants of the specified part.</param>
        /// <returns>
        /// If all the elements of <paramref name="subjects"/> are editable, true.
        /// Otherwise, false.
        /// If <paramref name="isQueryingDescendants"/> is true, returns whether the specified set
        /// of parts and all of their descendants are editable.
        /// </returns>
        public bool QueryEdit(IEnumerable<IAcfQueryEditPart> subjects, bool isQueryingDescendants)
        {
            if (IsSuspended)
            {
                return true;
            }

            return QueryEditCore(subjects, isQueryingDescendants);
        }

        /// <summary>
        /// Queries whether a set of parts are editable.
        /// </summary>
        /// <param name="subjects">The collection of <see cref="IAcfQueryEditPart"/>s to query for
        /// editability.</param>
        /// <param name="isQueryingDescendants">A value that indicates whether the queried-for
        /// parts include all the descendants of the specified part.</param>
        /// <returns>
        /// If all the elements of <paramref name="subjects"/> are editable, true.
        /// Otherwise, false.
        /// If <paramref name="isQueryingDescendants"/> is true, returns whether the specified set
        /// of parts and all of their descendants are editable.
        /// </returns>
        protected abstract bool QueryEditCore(IEnumerable<IAcfQueryEditPart> subjects, bool isQueryingDescendants);
        #endregion

        #region protected methods

        /// <summary>
        /// Called by base class constructors.
        /// </summary>
        /// <param name="parentProvider"></param>
        protected AcfQueryEdit(IServiceProvider parentProvider) :
            base(parentProvider)
        {
        }

        #endregion
    }
}
