/*
 * Maps module ids to database package files in a shared data folder, copies those files and their
 * custom-data subfolders into and out of a node package, and tracks on-disk changes to that
 * folder. Each id's parts become nested folders, and the parts are folded into a 32-bit hash that
 * names the file "D_" plus 8 hex digits plus ".iudx". A file system watcher marks levels of a
 * lazily built DatabaseV2Searcher tree as stale. A 1.5-second timer then raises DatabasesUpdated
 * once after a burst of changes. The searcher builds its folder path and hash in the same way as
 * GetHashForParts, so its DatabasePathV2 matches PathForDatabase for the same parts.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using System.Timers;
using LORLEVEX.Model.Core.Iuxml;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.Message;

#endregion

namespace LORLEVEX.Model.Core
{
  public static class DatabasesV2
  {
    /// <summary>
    /// Walks the searcher tree from the root, one part at a time, and invalidates the deepest level
    /// that exists without touching its children. For example, with parts [A, B, C] where folder C
    /// is new, B is invalidated, so B's next SubLevels read rescans and finds C. Each SubLevels
    /// read may itself rescan a stale level.
    /// </summary>
    public static void InvalidateDatabaseLevel(IList<ObjectCatalogIdPart> parts)
    {
      var curSearch = DefaultSearcher;
      DatabaseV2Searcher tempsub;

      foreach (var part in parts)
      {
        // A part with no matching sub level ends the walk, and its parent is invalidated instead.
        if (!curSearch.SubLevels.TryGetValue(part, out tempsub))
        {
          curSearch.InvalidateLevel(false);
          return;
        }

        curSearch = tempsub;
      }

      curSearch.InvalidateLevel(false);
    }

    #region PathForDatabase

    /// <summary>
    /// Gives the folder (data directory plus each part and a backslash, ending in a backslash) and
    /// the file name separately; UpdatePackageWithAllDb and UpdateModuleDatabase need the two
    /// pieces apart.
    /// </summary>
    internal static void PathForDatabase(IList<ObjectCatalogIdPart> parts, out string subFolder, out string fileName)
    {
      var builder = new StringBuilder(m_DatabaseDirectory);

      uint hash = GetHashForParts(parts, builder);
      subFolder = builder.ToString();
      fileName = s_DatabasePrefix + hash.ToString("X8", CultureInfo.InvariantCulture) + DbFileExtension;
    }

    public static string PathForDatabase(IList<ObjectCatalogIdPart> parts, bool includeExtension)
    {
      var builder = new StringBuilder(m_DatabaseDirectory);

      uint hash = GetHashForParts(parts, builder);

      // With includeExtension false, the result is the full path without ".iudx".
      // UpdateCustomDatabase uses that as the folder holding custom data for this database. The
      // builder ends in a backslash, so the prefix joins directly.
      return builder + s_DatabasePrefix + hash.ToString("X8", CultureInfo.InvariantCulture) + (includeExtension ? DbFileExtension : string.Empty);
    }

    /// <summary>
    /// The builder is passed only because GetHashForParts appends to it; the path it collects is
    /// discarded.
    /// </summary>
    public static string DatabaseName(IList<ObjectCatalogIdPart> parts, bool includeExtension)
    {
      var builder = new StringBuilder();

      // Example of the format: hash 0x1F gives "D_0000001F", since X8 pads to 8 uppercase hex
      // digits.
      uint hash = GetHashForParts(parts, builder);

      return s_DatabasePrefix + hash.ToString("X8", CultureInfo.InvariantCulture) + (includeExtension ? DbFileExtension : string.Empty);
    }

    #endregion

    #region Allow ModuleStore access to files.

    /// <summary>
    /// Succeeds only when a shared package can be opened at the database's full path; otherwise
    /// store is null.
    /// </summary>
    public static bool TryGetExistingModuleDb(ModuleId id, out ModuleStore store)
    {
      Guard.ArgumentNotNull(id, "id");

      PackageManager2 pack;
      if (PackageManager2.TryOpenSharedPackage(PathForDatabase(id.AllIdParts, true), out pack))
      {
        store = new ModuleStore(pack);
        return true;
      }

      store = null;
      return false;
    }

    /// <summary>
    /// Folds each part into the hash, starting from 0, and appends each part and a backslash to
    /// pathBuilder. The int is then reinterpreted as unsigned, so a result of -1 becomes FFFFFFFF
    /// in the file name. An empty list gives hash 0 and adds nothing to the path.
    /// </summary>
    private static uint GetHashForParts(IList<ObjectCatalogIdPart> parts, StringBuilder pathBuilder)
    {
      int hash = 0;

      foreach (ObjectCatalogIdPart part in parts)
      {
        // The order of parts matters: the same parts in another order can give another hash, and
        // they do give another folder.
        hash = hash.GetNextHashCode(part);
        pathBuilder.Append(part + @"\");
      }
      return (uint)hash;
    }

    /// <summary>
    /// Uses the module's path within its node as the path recorded in the header of a new package.
    /// </summary>
    public static ModuleStore GetModuleDB(IModule module, bool forceEmptyPackage)
    {
      Guard.ArgumentNotNull(module, "module");
      return GetModuleDB(module.ModuleId, forceEmptyPackage, module.Node.GetPathToModule(module));
    }

    /// <summary>
    /// When forceEmptyPackage is true, an unshared package is created instead of the shared one at
    /// the database path, and it always gets a fresh header.
    /// </summary>
    public static ModuleStore GetModuleDB(ModuleId id, bool forceEmptyPackage, string path = "")
    {
      Guard.ArgumentNotNull(id, "module");
      Guard.ArgumentNotNull(path, "path");


      PackageManager2 pack;
      ModuleStore store;
      bool isNewPackage = false;
      if (forceEmptyPackage)
      {
        pack = PackageManager2.CreateUnsharedPackage();
        store = new ModuleStore(pack);
        isNewPackage = true;
      }
      else
      {
        // The return value tells whether the shared package had to be created. Only then is the
        // header written, so an existing database keeps its header.
        isNewPackage = PackageManager2.GetOrCreateSharedPackage(PathForDatabase(id.AllIdParts, true), out pack);
        store = new ModuleStore(pack);
      }

      if (isNewPackage)
      {
        store.SetHeaderFileDB(id, RecordTypes.Database, path);
      }
      return store;
    }

    #endregion

    #region Updating from package!

    /// <summary>
    /// Copies each module's database file into the node package under
    /// "/DatabaseData/Database_{i}/", where i is the module's index in hex. Each custom-data file
    /// goes one folder deeper, under its custom folder name. A failure on one file is logged and
    /// the loop moves on.
    /// </summary>
    public static void UpdatePackageWithAllDb(this NodeStore nodeStore, IList<ModuleId> modules)
    {
      Guard.ArgumentNotNull(nodeStore, "nodeStore");
      Guard.ArgumentNotNull(modules, "modules");
      for (int i = 0; i < modules.Count; ++i)
      {
        ModuleId curMod = modules[i];
        Guard.ArgumentNotNull(curMod, "id");

        string folderPath, filename;
        PathForDatabase(curMod.AllIdParts, out folderPath, out filename);

        try
        {
          using (var fileStream = PackageManager2.GetPackageAsStream(folderPath + filename))
          {
            if (fileStream.IsNull())
            {
              // This continue leaves the for loop's current iteration, so a module with no
              // database stream also has its custom folders skipped.
              continue;
            }
            string path = string.Format(CultureInfo.InvariantCulture, "/DatabaseData/Database_{0}/{1}", i.ToHexString(), filename);
            nodeStore.Package.WritePreCompressedStream(path, fileStream);
          }
        }
        catch (Exception e)
        {
          Logger.Instance.Error("Unable to save DB file: " + folderPath + filename, e);
        }

        // Custom data lives in a folder beside the database file, named like the file without
        // ".iudx", for example "D_0000001F".
        var folderName = Path.GetFileNameWithoutExtension(filename);

        //The following grabs all custom files in the folder.
        if (Directory.Exists(folderPath + folderName))
        {
          foreach (string subDirPath in Directory.EnumerateDirectories(folderPath + folderName))
          {
            var subDirName = Path.GetFileName(subDirPath);

            Guid dataGuid;
            // Only subfolders whose names map back to a custom-data Guid are copied; any other
            // folder is ignored.
            if (!CustomDefinitionData.TryGetGuidForCustomDatabaseFolderName(subDirName, out dataGuid))
            {
              continue;
            }

            foreach (string curPath in Directory.EnumerateFiles(subDirPath))
            {
              try
              {
                using (var fileStream = PackageManager2.GetPackageAsStream(curPath))
                {
                  if (fileStream.IsNull())
                  {
                    continue;
                  }
                  string path = string.Format(CultureInfo.InvariantCulture, "/DatabaseData/Database_{0}/{1}/{2}", i.ToHexString(), subDirName, Path.GetFileName(curPath));
                  nodeStore.Package.WritePreCompressedStream(path, fileStream);
                }
              }
              catch (Exception e)
              {
                Logger.Instance.Error("Unable to save custom file: " + curPath ?? "<NULL>", e);
              }
            }
          }
        }
      }
    }

    /// <summary>
    /// The UDC save file has Database and Custom Database data in it. So this method takes all that and updates the appropriate database data.
    /// </summary>
    /// <param name="nodeStore"></param>
    public static void UpdateAllDbFromPackage(this NodeStore nodeStore)
    {
      // Any exception outside the per-file custom handling ends the whole import and is only
      // logged.
      try
      {
        PackageDir udcDbDir;
        if (!nodeStore.Package.Root.SubDirectories.TryGetValue("DatabaseData", out udcDbDir))
        {
          return;
        }

        // The folder names "Database_{i}" are not used to find the module. The id comes from the
        // header inside each database part.
        foreach (var database in udcDbDir.SubDirectories.Values)
        {
          ModuleId id;
          foreach (var databaseFile in database.Files.Values)
          {
            using (var databasePart = nodeStore.Package.TryReadPartDynamic(databaseFile.FullName))
            {
              if (databasePart.IsNull())
              {
                continue;
              }

              // Merges into the local database, or creates it, and yields the id that the custom
              // files below are stored under.
              id = UpdateModuleDatabase(databasePart, true);
            }

            // The custom subfolders are processed inside the loop over database files, after the
            // id from the current file is known. A database part that cannot be read skips them
            // through the continue above.
            foreach (var customDBSub in database.SubDirectories.Values)
            {
              Guid dataGuid;

              if (!CustomDefinitionData.TryGetGuidForCustomDatabaseFolderName(customDBSub.Name, out dataGuid))
              {
                continue;
              }

              foreach (var file in customDBSub.Files.Values)
              {
                try
                {
                  using (var stream = nodeStore.Package.TryReadPartDynamic(file.FullName))
                  {
                    UpdateCustomDatabase(id, dataGuid, file.Name, stream, true);
                  }
                }
                catch (Exception e)
                {
                  string fullName = "_Unknown_";
                  if (file.IsNotNull() && file.FullName.IsNotNull())
                  {
                    fullName = file.FullName;
                  }
                  Logger.Instance.Error("Error updating custom file: " + fullName, e);
                }
              }
            }
          }
        }
      }
      catch (Exception e)
      {
        Logger.Instance.Error("Error updating set of Node files", e);
      }
    }

    /// <param name="databaseStream">Unclosed stream has position set to start, and stream is not closed.</param>
    public static ModuleId UpdateModuleDatabase(Stream databaseStream, bool merge)
    {

      // Reads the incoming package only to get its header and module id; the stream is copied raw
      // below when no local database exists.
      var dataPackage = PackageManager2.GetPackageForReading(databaseStream);

      var dbStore = new ModuleStore(dataPackage);
      UdcStoreHeader header;
      UdcHeaderStoreModuleCore core;
      dbStore.GetHeaderFile(RecordTypes.Database, out header, out core);

      ModuleStore localDb;
      // When there is no local database, the bytes are written as is to the path derived from the
      // header's id, and no merge takes place.
      if (!TryGetExistingModuleDb(header.ModuleId, out localDb))
      {
        var filename = new FileInfo(PathForDatabase(header.ModuleId.AllIdParts, true));
        filename.Directory.Create();
        using (var newFile = filename.Create())
        {
          // Reading the header moved the stream, so it is rewound to copy the whole file.
          databaseStream.Position = 0;
          databaseStream.CopyTo(newFile);
          // Marks the searcher level stale, so HasDatabase and SubLevels see the new file without
          // waiting for the watcher.
          InvalidateDatabaseLevel(header.ModuleId.AllIdParts);
        }
        return header.ModuleId;
      }

      // The local database is saved only when LoadData returns true.
      if (localDb.LoadData(dbStore, merge))
      {
        UdcStoreHeader saveDatabaseHeader;
        UdcHeaderStoreModuleCore saveDatabaseCore;
        localDb.GetHeaderFile(RecordTypes.Database, out saveDatabaseHeader, out saveDatabaseCore);
        String fullDirPath, filename;
        PathForDatabase(saveDatabaseHeader.ModuleId.AllIdParts, out fullDirPath, out filename);

        // A mismatch between the computed file name and the name stored in the header is logged,
        // but the save still goes to the computed path.
        if (filename != saveDatabaseCore.FileName)
        {
          var message = string.Format(CultureInfo.InvariantCulture, "Saving database when disk location doesn't match file content: {0} vs. {1}", filename, saveDatabaseCore.FileName);
          Logger.Instance.Error(message);
        }

        localDb.Save(fullDirPath + filename);
      }

      return header.ModuleId;
    }

    /// <summary>
    /// Use this to update the core package DB for a specific type of Custom Database.
    /// This will not update the real Database itself.
    /// </summary>
    /// <param name="customDataStream"></param>
    /// <param name="merge"></param>
    public static void UpdateCustomDatabase(Stream customDataStream, bool merge)
    {
      // The position is saved and restored around the header read, so the overload below receives
      // the stream where the caller left it.
      long startPosition = customDataStream.Position;
      var dbStore = new ModuleDataStore(PackageManager2.GetPackageForReading(customDataStream));
      UdcStoreHeader header;
      UdcHeaderStoreModuleDataCore core;

      dbStore.GetHeaderFile(RecordTypes.CustomDatabase, out header, out core);
      customDataStream.Position = startPosition;
      UpdateCustomDatabase(header.ModuleId, core.DataGuid, core.FileName, customDataStream, merge);
    }

    /// <param name="databaseStream">Unclosed stream, will have position changed, but will not be closed.</param>
    public static void UpdateCustomDatabase(ModuleId moduleId, Guid moduleDataGuid, string file, Stream databaseStream, bool merge)
    {
      // Example: parts [A, B] and custom folder X give "<data dir>A\B\D_xxxxxxxx\X\" followed by
      // the file name.
      string customFolder = PathForDatabase(moduleId.AllIdParts, false) + @"\" + CustomDefinitionData.GetCustomDatabaseFolderName(moduleDataGuid) + @"\";
      var targetFile = new FileInfo(customFolder + file);

      // Rejects a file name that resolves outside this folder or into a subfolder of it, such as
      // "..\other.iudx" or "sub\file". Such a name throws ArgumentException before anything is
      // written.
      if (!IsDirectlyInFolder(targetFile, customFolder))
      {
        throw new ArgumentException("Custom database file name does not refer to a file in its database folder: " + file, "file");
      }

      PackageManager2 localCustomData;
      ModuleDataStore localDb;
      ModuleDataStore importDb;

      // A missing target file is created from the raw stream bytes, and no merge takes place.
      if (!targetFile.Exists)
      {
        targetFile.Directory.Create();
        using (var newFile = targetFile.Open(FileMode.Create, FileAccess.Write, FileShare.None))
        {
          databaseStream.Position = 0;
          databaseStream.CopyTo(newFile);
        }
        return;
      }

      // The existing file is opened as a shared package, and the import stream is read as a
      // separate package to merge into it.
      PackageManager2.GetOrCreateSharedPackage(targetFile.FullName, out localCustomData);
      PackageManager2 data = PackageManager2.GetPackageForReading(databaseStream);

      localDb = new ModuleDataStore(localCustomData);
      importDb = new ModuleDataStore(data);

      // The merged result is written back over the target file only when LoadData returns true.
      if (localDb.LoadData(importDb, merge))
      {
        localDb.Save(targetFile.FullName);
      }
    }

    /// <summary>
    /// Example: folder "C:\Data\A\" and file "C:\Data\A\x.iudx" both reduce to "C:\Data\A", so this
    /// returns true. For "C:\Data\A\sub\x.iudx" the file's directory is "C:\Data\A\sub", so it
    /// returns false.
    /// </summary>
    private static bool IsDirectlyInFolder(FileInfo file, string folder)
    {
      // Trailing separators are trimmed on both sides and case is ignored, since file system paths
      // compare that way on Windows.
      // The paths are built with backslashes; they are compared with the platform's separator so
      // the test also holds where the backslash is not one (Mono).
      char sep = Path.DirectorySeparatorChar;
      string folderFullPath = Path.GetFullPath(folder.Replace('\\', sep)).TrimEnd(sep);
      string fileDirectory = Path.GetDirectoryName(Path.GetFullPath(file.FullName.Replace('\\', sep)));
      return fileDirectory != null && string.Equals(fileDirectory.TrimEnd(sep), folderFullPath, StringComparison.OrdinalIgnoreCase);
    }

    #endregion

    #region Watching updates to Databases

    /// <summary>
    /// Debounce timer in milliseconds. Each handled directory change restarts it, so
    /// DatabasesUpdated fires once, 1.5 s after the last change in a burst.
    /// </summary>
    private static System.Timers.Timer m_dirEventTimer = new System.Timers.Timer(1500);
    private static FileSystemWatcher m_fileWatcher = null;

    internal const string DbFileExtension = ".iudx";
    internal const string ConfigExtension = ".iucx";

    internal const string s_DatabasePrefix = "D_";
    /// <summary>
    /// Always ends in a backslash. The StartsWith, Substring and Trim checks in this class rely on
    /// that, and so do the paths built by appending parts directly.
    /// </summary>
    internal static readonly string m_DatabaseDirectory = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + @"\Fenlevio\IDF\Data\";

    /// <summary>
    /// Holds the handlers added through DatabasesUpdated. The event is raised with a null sender
    /// from the timer's thread.
    /// </summary>
    private static LORLEVEX.Utilities.WeakEvent<EventArgs> s_databasesUpdated = new LORLEVEX.Utilities.WeakEvent<EventArgs>();

    public static event System.EventHandler<System.EventArgs> DatabasesUpdated
    {
      [System.Diagnostics.DebuggerStepThrough]
      add
      {
        s_databasesUpdated.Add(value);
      }

      [System.Diagnostics.DebuggerStepThrough]
      remove
      {
        s_databasesUpdated.Remove(value);
      }
    }

    /// <summary>
    /// Root of the searcher tree for the data directory. Only the static constructor sets it, and
    /// InvalidateDatabaseLevel and FileWatcherUpdate start their walks here.
    /// </summary>
    private static DatabaseV2Searcher s_defaultSearcher;

    public static DatabaseV2Searcher DefaultSearcher
    {
      [System.Diagnostics.DebuggerStepThrough]
      get
      {
        return s_defaultSearcher;
      }
    }

    /// <summary>
    /// Static field initializers, including m_DatabaseDirectory, run before this body, so the
    /// searcher and the watcher get the final directory.
    /// </summary>
    static DatabasesV2()
    {
      s_defaultSearcher = new DatabaseV2Searcher(m_DatabaseDirectory);

      m_dirEventTimer.Elapsed += DirectoryWaitTImerExpired;

      UpdateFileWatcher();
    }

    private static void UpdateFileWatcher()
    {
      // Rebuilds the watcher when there is none or the data directory has vanished. The directory
      // is created first, because FileSystemWatcher throws for a path that does not exist.
      if (!Directory.Exists(m_DatabaseDirectory) || m_fileWatcher == null)
      {
        Directory.CreateDirectory(m_DatabaseDirectory);
        if (m_fileWatcher != null)
        {
          m_fileWatcher.Dispose();
        }
        m_fileWatcher = new FileSystemWatcher(m_DatabaseDirectory);
        m_fileWatcher.IncludeSubdirectories = true;
        // Changed events are not subscribed. Only creation, deletion, rename and watcher errors
        // cause a level to be invalidated.
        m_fileWatcher.Created += FileWatcherUpdate;
        m_fileWatcher.Deleted += FileWatcherUpdate;
        m_fileWatcher.Renamed += FileWatcherUpdate;
        m_fileWatcher.Error += FileWatcherUpdate;
        m_fileWatcher.EnableRaisingEvents = true;
      }
    }

    /// <summary>
    /// Checks the disk directly on each call, without the searcher's cached HasDatabase.
    /// </summary>
    public static bool DoesDatabaseExist(ModuleId id)
    {
      if (id.IsNull())
      {
        return false;
      }

      if (File.Exists(PathForDatabase(id.AllIdParts, true)))
      {
        return true;
      }
      return false;
    }

    /// <summary>
    /// After a watcher error, events may have been lost. The watcher is rebuilt, and the whole tree
    /// is invalidated from the root.
    /// </summary>
    private static void FileWatcherUpdate(Object sender, ErrorEventArgs e)
    {
      m_fileWatcher.Dispose();
      m_fileWatcher = null;
      UpdateFileWatcher();
      // For the root directory, GetPartsForPath_TopParentOnly returns an empty list, so the walk
      // stays at the root and every level below it is invalidated.
      FileWatcherUpdate(m_DatabaseDirectory, true);
    }

    /// <summary>
    /// Invalidates the folder holding the new name, together with its sub levels.
    /// </summary>
    private static void FileWatcherUpdate(Object sender, RenamedEventArgs e)
    {
      FileWatcherUpdate(Directory.GetParent(e.FullPath).FullName, true);
    }

    private static void FileWatcherUpdate(Object sender, FileSystemEventArgs e)
    {
      if (e.ChangeType == WatcherChangeTypes.Deleted)
      {
        //Deleted event also gets called when a folder is moved?
        UpdateFileWatcher();
        // The data folder itself may have been deleted, so the watcher is rebuilt before the
        // parent level and its children are invalidated.
        FileWatcherUpdate(Directory.GetParent(e.FullPath).FullName, true);
      }
      else if (e.ChangeType == WatcherChangeTypes.Created)
      {
        //Updated event doesn't need to be called if created
        //hopefully, all package writes wait to update the
        //core database/file updated until the file write has finished.
        FileWatcherUpdate(Directory.GetParent(e.FullPath).FullName, false);
      }
    }

    /// <summary>
    /// Resolves the changed directory to a level in the searcher tree, invalidates that level, and
    /// restarts the debounce timer. Paths outside the data directory, and paths whose first folder
    /// is not a valid part, return early without restarting the timer.
    /// </summary>
    private static void FileWatcherUpdate(string changedDirectory, bool updateSubLevels)
    {
      var dirInfo = new DirectoryInfo(changedDirectory);

      if (dirInfo.Exists)
      {
        changedDirectory = dirInfo.FullName; //Get proper case of path
      }

      if (!Directory.Exists(changedDirectory))
      {
        if (Logger.Instance.IsErrorEnabled)
        {
          Logger.Instance.Error("Changed Directory doesn't exist: " + changedDirectory);
        }
        return;
      }

      // A trailing backslash is added before the prefix test, so the data directory itself, which
      // may come without one, still matches.
      if (!(changedDirectory.TrimEnd('\\') + @"\").StartsWith(m_DatabaseDirectory, StringComparison.OrdinalIgnoreCase))
      {
        return;
      }

      List<ObjectCatalogIdPart> pathParts = GetPartsForPath_TopParentOnly(changedDirectory);

      if (pathParts == null)
      {
        return;
      }

      DatabaseV2Searcher searchLevel = s_defaultSearcher;

      foreach (var part in pathParts)
      {
        // The walk stops at the first part not in the tree, and the null check below guards
        // against that lookup leaving searchLevel null.
        if (!searchLevel.SubLevels.TryGetValue(part, out searchLevel))
        {
          break;
        }
      }

      // When searchLevel is null, no level is invalidated, but the timer below is still restarted.
      if (searchLevel != null)
      {
        searchLevel.InvalidateLevel(updateSubLevels);
      }

      // Stopping and starting again resets the 1.5-second countdown.
      m_dirEventTimer.Stop();
      m_dirEventTimer.Start();
    }

    private static void DirectoryWaitTImerExpired(Object sender, ElapsedEventArgs e)
    {
      // Stopping the timer here keeps it from repeating; a new change has to start it again.
      m_dirEventTimer.Stop();
      s_databasesUpdated.Invoke(null, EventArgs.Empty);
    }

    /// <summary>
    /// Turns a directory under the data folder into the id parts it names. An empty list means the
    /// directory is outside the data folder or is the data folder itself. Null means its first
    /// folder is not a valid part. Otherwise the parts run up to the first folder that fails to
    /// parse.
    /// </summary>
    private static List<ObjectCatalogIdPart> GetPartsForPath_TopParentOnly(string fullDirectoryPath)
    {
      var curDir = new DirectoryInfo(fullDirectoryPath);
      // The data directory is compared without its trailing backslash, so the data folder itself
      // passes this test and is handled by the next check.
      if (!curDir.Exists || !curDir.FullName.StartsWith(m_DatabaseDirectory.Trim('\\'), StringComparison.OrdinalIgnoreCase))
      {
        if (Logger.Instance.IsWarnEnabled)
        {
          Logger.Instance.Warn("directory path is not part of Database Directory structure: " + fullDirectoryPath);
        }
        return new List<ObjectCatalogIdPart>();
      }
      if (curDir.FullName.Trim('\\') == m_DatabaseDirectory.Trim('\\'))
      {
        if (Logger.Instance.IsWarnEnabled)
        {
          Logger.Instance.Warn("Called GetPartsForPath with path = DatabaseDirectory = " + m_DatabaseDirectory);
        }
        return new List<ObjectCatalogIdPart>();
      }

      // Example: "<data dir>A\B\C" gives the segments ["A", "B", "C"].
      string[] pathparts = curDir.FullName.Substring(m_DatabaseDirectory.Length).Split(new[] { '\\' }, StringSplitOptions.RemoveEmptyEntries);
      ObjectCatalogIdPart idPart;
      var parsedPathParts = new List<ObjectCatalogIdPart>();

      foreach (var part in pathparts)
      {
        // With segments ["A", "B", "x"], where x does not parse, [A, B] is returned; if "A" does
        // not parse, null is returned.
        if (!ObjectCatalogIdPart.TryParse(part, out idPart))
        {
          if (parsedPathParts.Count > 0)
          {
            return parsedPathParts;
          }

          return null;
        }

        parsedPathParts.Add(idPart);
      }

      return parsedPathParts;
    }

    #endregion
  }

  /// <summary>
  /// One node of a lazily built tree that mirrors the data folder: each child is a subfolder whose
  /// name parses as an id part. Listings and the existence of the database file are cached, and
  /// InvalidateLevel or the DataUpdatedSinceLastRead setter mark them stale. Cached reads and
  /// invalidation take a lock on the instance.
  /// </summary>
  public sealed class DatabaseV2Searcher
  {
    private SortedList<ObjectCatalogIdPart, DatabaseV2Searcher> m_subLevels = new SortedList<ObjectCatalogIdPart, DatabaseV2Searcher>();
    private ObjectCatalogIdPart m_currentLevel = ObjectCatalogIdPart.Root;

    /// <summary>
    /// Starts true, so the first SubLevels read scans the folder.
    /// </summary>
    private bool m_dataUpdatedSinceLastRead = true;

    public DatabaseV2Searcher ParentLevel { get; private set; }

    public ObjectCatalogIdPart CurrentLevel
    {
      [System.Diagnostics.DebuggerStepThrough]
      get
      {
        return m_currentLevel;
      }
    }

    private ReadOnlySortedList<ObjectCatalogIdPart, DatabaseV2Searcher> m_roSubLevels;
    /// <summary>
    /// Set on every ancestor when a level below is invalidated; DataUpdatedSinceLastRead reports
    /// it.
    /// </summary>
    private bool m_subDirUpdatedSinceLastRead = true;

    /// <summary>
    /// Null means the existence of the database file is not yet known, and HasDatabase checks the
    /// disk again.
    /// </summary>
    private bool? m_hasDatabase;

    private string m_databasePathV2;
    private string m_folderPath;
    private uint m_hash;

    public string FolderPath
    {
      [System.Diagnostics.DebuggerStepThrough]
      get
      {
        return m_folderPath;
      }
    }

    public DatabaseV2Searcher(string basePath)
    {
      m_folderPath = basePath;
    }

    /// <summary>
    /// Only SubLevels creates child levels, one for each parsed subfolder name.
    /// </summary>
    private DatabaseV2Searcher(DatabaseV2Searcher parent, ObjectCatalogIdPart id)
    {
      m_currentLevel = id;
      ParentLevel = parent;

      // Built in the same way as the folder part of PathForDatabase, for example "<data dir>A\B\"
      // for parts [A, B].
      m_folderPath = parent.m_folderPath + id + @"\";

      // Continues the parent's hash, and the root starts at 0, so this matches GetHashForParts for
      // the same parts.
      m_hash = (uint)((int)parent.m_hash).GetNextHashCode(id);
    }

    /// <summary>
    /// Rescans the folder only when the level is stale. Otherwise the cached listing is returned.
    /// </summary>
    public ReadOnlySortedList<ObjectCatalogIdPart, DatabaseV2Searcher> SubLevels
    {
      get
      {
        lock (this)
        {
          if (m_dataUpdatedSinceLastRead)
          {
            m_dataUpdatedSinceLastRead = false;

            // Child searchers for folders that still exist are reused, so their cached state and
            // their own children survive the rescan. Children of removed folders are dropped.
            SortedList<ObjectCatalogIdPart, DatabaseV2Searcher> previousSubLevels = m_subLevels;
            m_subLevels = new SortedList<ObjectCatalogIdPart, DatabaseV2Searcher>();
            m_roSubLevels = new ReadOnlySortedList<ObjectCatalogIdPart, DatabaseV2Searcher>(m_subLevels);

            DirectoryInfo dir = new DirectoryInfo(m_folderPath);

            if (dir.Exists)
            {
              ObjectCatalogIdPart catalogPart;
              DatabaseV2Searcher reuseSearcher;
              //This might throw an exception when old Network Compile Databases were moved to their correct location and the watcher
              //signaled this change, while things were in locks so that this method didn't update that subdatabase. Now this method is called,
              //but it is no longer possible.
              //
              //It really shouldn't happen frequently at all, but should still handle this situation.
              try
              {
                foreach (var subDir in dir.GetDirectories())
                {
                  if (ObjectCatalogIdPart.TryParse(subDir.Name, out catalogPart))
                  {
                    // The flag is cleared before the scan, so a listing cut short by an exception
                    // below stays cached until the next invalidation.
                    if (previousSubLevels.TryGetValue(catalogPart, out reuseSearcher))
                    {
                      m_subLevels[catalogPart] = reuseSearcher;
                    }
                    else
                    {
                      m_subLevels[catalogPart] = new DatabaseV2Searcher(this, catalogPart);
                    }
                  }
                }
              }
              catch (FileNotFoundException e)
              {
                Logger.Instance.Debug("warning: accessed folder after it was deleted", e);
              }
              catch (DirectoryNotFoundException e)
              {
                Logger.Instance.Debug("warning: accessed directory after it was deleted", e);
              }
              catch (Exception e)
              {
                Logger.Instance.Debug("warning: random exception probably related to deleting folders.", e);
              }
            }
          }

          return m_roSubLevels;
        }
      }
    }

    /// <summary>
    /// Marks this level stale and clears its cached HasDatabase, then flags every ancestor. With
    /// invalidateChildren, it also recurses through the children that are currently cached. It does
    /// not rescan the disk to find new children.
    /// </summary>
    public void InvalidateLevel(bool invalidateChildren)
    {
      lock (this)
      {
        m_dataUpdatedSinceLastRead = true;

        for (var curParent = ParentLevel; curParent != null; curParent = curParent.ParentLevel)
        {
          curParent.m_subDirUpdatedSinceLastRead = true;
        }

        m_hasDatabase = null;

        if (invalidateChildren)
        {
          foreach (var subLevel in m_subLevels.Values)
          {
            subLevel.InvalidateLevel(invalidateChildren);
          }
        }
      }
    }

    /// <summary>
    /// Reports true when this level's own listing is stale or when any level below has been
    /// invalidated.
    /// </summary>
    public bool DataUpdatedSinceLastRead
    {
      [System.Diagnostics.DebuggerStepThrough]
      get
      {
        return m_dataUpdatedSinceLastRead || m_subDirUpdatedSinceLastRead;
      }

      // Setting true works like InvalidateLevel(false). Setting false only clears the flag, so the
      // next SubLevels read returns the cached listing without a rescan.
      set
      {
        lock (this)
        {
          m_dataUpdatedSinceLastRead = value;

          if (m_dataUpdatedSinceLastRead)
          {
            for (DatabaseV2Searcher curParent = ParentLevel; curParent != null; curParent = curParent.ParentLevel)
            {
              curParent.m_subDirUpdatedSinceLastRead = true;
            }

            m_hasDatabase = null;
          }
        }
      }
    }

    /// <summary>
    /// The file check is cached until the level is invalidated.
    /// </summary>
    public bool HasDatabase
    {
      get
      {
        lock (this)
        {
          if (!m_hasDatabase.HasValue)
          {
            m_hasDatabase = File.Exists(DatabasePathV2);
          }

          return m_hasDatabase.Value;
        }
      }
    }

    /// <summary>
    /// Get the path to the database package.
    /// </summary>
    private string DatabasePathV2
    {
      get
      {
        lock (this)
        {
          if (m_databasePathV2 == null)
          {
            // Built once, since the folder path and hash of a level never change after
            // construction; for parts [A, B] this is "<data dir>A\B\D_" plus the 8 hex digits and
            // ".iudx".
            m_databasePathV2 = m_folderPath + DatabasesV2.s_DatabasePrefix + m_hash.ToString("X8", CultureInfo.InvariantCulture) + DatabasesV2.DbFileExtension;
          }
        }
        return m_databasePathV2;
      }
    }
  }
}
