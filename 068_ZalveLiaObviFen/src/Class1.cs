/*
 * Creates the exception objects used for link, comment, overflow, IO device, connection, SFC
 * action and version-control check-out failures, and keeps a per-row cache of the library
 * reference that a referent row points to. The companion reads the row and the owning project
 * database through the two delegates it is given, so it always sees their current state. It
 * resolves the reference lazily from the row's RefLibrary id. From that reference it picks which
 * database, its own or the library's, holds the effective project structure.
 */
namespace ZalveLia.ObviFen
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Linq;

    using ZalveLia.Acf;
    using ZalveLia.ObviFen.Control;
    using ZalveLia.ObviFen.Control.Iec61131;
    using ZalveLia.ObviFen.Core.Authoring;
    using ZalveLia.ObviFen.Globalization;

    internal static class Isa5ExceptionBuilder
    {
        static readonly Func<IAcfElement, bool> IsInNamedPart = part => part is IAcfNamedPart;
        static readonly Func<IAcfNamedPart, string> GetFullName = part => part.FullName;
        /// <summary>
        /// Used as an unseeded Aggregate step, so the first name is the start value and each later
        /// one is added after a new line and a tab; names A and B give "A", new line, tab, "B".
        /// </summary>
        static readonly Func<string, string, string> AppendDisplayString =
            (workingString, partFullName) => workingString += Environment.NewLine + "\t" + partFullName;
        static readonly Func<IAcfElement, bool> IsPersistedAcfElementPart = element => element.Id is IAcfPersistId;
        static readonly Func<IAcfElement, IAcfId> GetPersistedAcfElementId = element => element.Id;

        internal static Exception InvalidLinkConnectionException()
        {
            return new ArgumentException(Validation.InvalidLinkConnection);
        }

        internal static Exception InvalidCommentException()
        {
            return new FormatException(Validation.InvalidComment);
        }

        internal static Exception OperationOverflowException()
        {
            return new OverflowException("The operation results in an overflow.");
        }

        internal static Exception InvalidIoDeviceInstanceException(string paramName)
        {
            return new ArgumentException("The specified IO device instance is invalid.", paramName);
        }

        internal static Exception InvalidConnectionInfoException()
        {
            return new InvalidOperationException("The connection info is invalid.");
        }

        internal static Exception DuplicateSfcActionsException()
        {
            return new InvalidOperationException("Duplicate SFC actions not allowed.");
        }

        internal static Exception VscAccessDeniedException(
            IEnumerable<IAcfElement> elementsInvolvedInDeniedVscOperation)
        {
            // The sequence is materialized once because both the message and the id query below
            // enumerate it.
            var elements = elementsInvolvedInDeniedVscOperation.ToList();

            // The element list is added to the message only when every element has a full name;
            // otherwise the generic text without the list is used.
            var message =
                elements.All(IsInNamedPart)
                    ? string.Format(
                        Acf.Globalization.Vsc.CheckOutFailedForOneOfTheseElementsFollowedByListOfElements
                        + Environment.NewLine
                        + Environment.NewLine
                        + "\t{0}",
                        elements.Cast<IAcfNamedPart>().Select(GetFullName).Aggregate(AppendDisplayString))
                    : Acf.Globalization.Vsc.CheckOutFailedForOneOfTheseElements;
            // Only elements whose id is a persist id are passed on; other elements appear at most
            // in the message.
            var persistedAcfElementIds =
                elements.Where(IsPersistedAcfElementPart).Select(GetPersistedAcfElementId).Cast<IAcfPersistId>();
            return new Isa5VscAccessDeniedException(message, persistedAcfElementIds);
        }
    }

    /// <summary>
    /// Holds the library reference cache for one referent row, reaching the row and the project
    /// database only through delegates.
    /// </summary>
    public class Isa5LibraryReferentCompanion
    {
        private IIsa5LibraryReference _libraryReference;
        private readonly Func<ProjectStructure> _databaseGetter;
        private readonly Func<IIsa5LibraryReferentRow> _rowGetter;

        internal Isa5LibraryReferentCompanion(Func<ProjectStructure> databaseGetter, Func<IIsa5LibraryReferentRow> rowGetter)
        {
            this._databaseGetter = databaseGetter;
            this._rowGetter = rowGetter;
        }

        /// <summary>
        /// Clears the cache first so the next GetLibraryReference re-resolves from the new
        /// RefLibrary value; a null argument nulls the column.
        /// </summary>
        public void SetLibraryReference(Isa5LibraryReference libraryReference)
        {
            this.ResetLibraryReference();

            if (libraryReference == null)
            {
                this._rowGetter().SetRefLibraryNull();
                return;
            }

            this._rowGetter().RefLibrary = libraryReference.GetRow().RefLibrary;
        }

        public IIsa5LibraryReference GetLibraryReference()
        {
            // Lazy: when the lookup finds nothing the cache stays null, so the lookup runs again
            // on every call until a match exists.
            return this._libraryReference ?? this.InitializeLibraryReference();
        }

        public void ResetLibraryReference()
        {
            this._libraryReference = null;
        }

        private bool IsLibraryReferenceExists()
        {
            // A null column and an id of 0 both count as having no library reference.
            return !this._rowGetter().IsRefLibraryNull() && this._rowGetter().RefLibrary != 0;
        }

        /// <summary>
        /// Returns the own database when no reference is set, and the library's database when one
        /// is. It returns null when the reference cannot be resolved, its library is not an
        /// Isa5Library, or types are being purged.
        /// </summary>
        internal ProjectStructure GetEffectiveProjectStructure()
        {
            if (!this.IsLibraryReferenceExists())
            {
                return this._databaseGetter();
            }

            var libraryReference = this.GetLibraryReference();
            if (libraryReference == null)
            {
                return null;
            }

            var library = libraryReference.Library as Isa5Library;
            if (library == null)
            {
                return null;
            }

            if (((Isa5LibraryReference)libraryReference).IsTypesPurging)
            {
                return null;
            }

            return ((IIsa5DatabaseWrapper)library).GetDatabase();
        }

        private IIsa5LibraryReference InitializeLibraryReference()
        {
            this._libraryReference = this.GetInitialLibraryReference();

            return this._libraryReference;
        }

        private IIsa5LibraryReference GetInitialLibraryReference()
        {
            if (this._rowGetter().IsRefLibraryNull())
            {
                return null;
            }

            var associatedLibraryReferences =
                this._databaseGetter().Libraries.Where(
                    row => row.RowState != DataRowState.Deleted && row.RefLibrary == this._rowGetter().RefLibrary)
                              .Select(row => row.GetWrapper());
            return associatedLibraryReferences.FirstOrDefault();
        }
    }
}
