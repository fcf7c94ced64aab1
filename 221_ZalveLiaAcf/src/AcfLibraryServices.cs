using System.Collections.Generic;
using ZalveLia.Acf.Aam;
using ZalveLia.Acf.Core;
using ZalveLia.Acf.Core.Authoring;
namespace ZalveLia.Acf
{
    /// <summary>
    /// Defines user view of a logic project privacy modifiers.
    /// </summary>
    public enum AcfUserAccessModifier
    {
        /// <summary>
        /// Logic user can see and edit project definition.
        /// </summary>
        Unprotected,

        /// <summary>
        /// Logic user can see project definition but cannot edit it.
        /// </summary>
        Protected,

        /// <summary>
        /// Logic user cannot see project definition and
        /// cannot edit it.
        /// </summary>
        Hidden,

        /// <summary>
        /// Logic user can only force the element while the controller runs a run-mode change (the
        /// unused-variable delete of 021 asks for it); no file gives its value, so the next one is taken.
        /// </summary>
        ForcibleOnly,

        /// <summary>
        /// The element is a constant (the LCD display (184) leaves constants out); no file gives its
        /// value, so the next one is taken.
        /// </summary>
        Constant,
    }

    /// <summary>
    /// Provides library reference information.
    /// </summary>
    public interface IAcfLibraryReferenceInfoProvider : IAcfPart
    {
        /// <summary>
        /// Gets library dependencies.
        /// </summary>
        IAcfCollection<IAcfLibrary> LibraryDependencies { get; }

        /// <summary>
        /// Gets library owner list.
        /// </summary>
        IAcfCollection<IAcfLibrary> LibraryOwners { get; }

        /// <summary>
        /// Indicates if is project library.
        /// </summary>
        bool IsProjectLibrary { get; }

        /// <summary>
        /// Indicates if is dependency of project.
        /// </summary>
        bool IsDependencyLibrary { get; }

    }

    /// <summary>
    /// Gets dependencies symbolic element collection.
    /// </summary>
    public interface IDependenciesSymbolicElementCollectionsProvider
    {
        /// <summary>
        /// Gets the dependencies symbolic element collection.
        /// </summary>
        /// <returns>
        /// Enumerable collection of dependencies symbolic element collection.
        /// </returns>
        IEnumerable<IAcfCollection> GetDependenciesSymbolicElementCollections();
    }

    /// <summary>
    /// Represents a notification suspend owner object. This is a mechanism
    /// to suspend notification for certain object in an acf.
    /// </summary>
    public interface INotificationSuspendOwner
    {
        /// <summary>
        /// Remove the suspend owner with token passed by this method.
        /// </summary>
        /// <param name="token">
        /// Specific token of the suspend owner requested to be destroyed.
        /// </param>
        void RemoveNotificationSuspendToken(AcfNotificationSuspendToken token);
    }
}
