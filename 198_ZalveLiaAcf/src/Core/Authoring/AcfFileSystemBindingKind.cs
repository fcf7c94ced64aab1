using ZalveLia.Acf.Aam.Globalization;
using ZalveLia.Acf.ComponentModel;

namespace ZalveLia.Acf.Core.Authoring
{
    /// <summary>
    /// Specifies the kind of file system binding.
    /// </summary>
    public enum AcfFileSystemBindingKind
    {
        /// <summary>
        /// Active is 0, so an uninitialized field reads as Active.
        /// </summary>
        Active,
        Proposed,
        AcfElement,
        // The path of the element as the solution shows it (210 makes links relative to the project
        // from it); no file gives its value, so the next free one is taken.
        LogicalFileSystem,
        // The path under the name the element had when it was last saved (the file still on disk before a
        // rename is saved); 068's POUs ask for it. Next free value.
        NotResolved,
        // The folders and files of an element that the ObviFen online sessions (068) ask for
        // (build output, generated code, user store, storage, project file...); no file gives
        // their values, so the next free ones are taken.
        Build,
        Generation,
        UserStore,
        Storage,
        Conventional,
        Configuration,
        Binary,
        Ctf,
        Import,
        Materialization,
        Prj,
        // Places the ObviFen model's library, configurations and resources (068) ask for (document, primary
        // file, sources, target output...); no file gives their values, so the next free ones are taken.
        AcfDefinition,
        AcfProject,
        Document,
        Legacy,
        MtcGenerationPath,
        Native,
        Primary,
        SimulatedConfigurationSupport,
        Source,
        SourceControl,
        Sources,
        Target,
        // Paths 068's XML import and viewpoints ask for (editing path, standard place, file, physical, local);
        // no file gives their values, so the next free ones are taken.
        EditingPath,
        Standard,
        File,
        Physical,
        Path,
        Local,
    }
}
