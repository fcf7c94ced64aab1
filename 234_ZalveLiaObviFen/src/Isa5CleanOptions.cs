/*
 * Option flags for cleaning files and the database, and for adding cleaned files to the file
 * system tombstone; all start false.
 */
namespace ZalveLia.ObviFen
{
   public class Isa5CleanOptions
   {
      #region Properties

      public bool CleanFiles { get; set; }

      public bool AddCleanedFileToFileSystemTombstone { get; set; }

      public bool CleanDatabase { get; set; }

      #endregion

      #region c'tor
      public Isa5CleanOptions()
      {}
      #endregion
   }
}
