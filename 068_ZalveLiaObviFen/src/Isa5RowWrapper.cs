/*
 * Queues file-system entries for deletion and deletes them in one batch when Commit or Dispose
 * runs; it also maps ADO.NET DataRow states onto AcfElementStatus flags. Before deleting, the
 * queue drops every entry whose path equals or lies under another queued entry's path, so only the
 * topmost entries reach FileSystem.DeleteFileSystemInfo. The status helpers change the status
 * passed by ref and also return it.
 */
using System;
using System.Collections.Generic;
using ZalveLia.Acf;
using System.Data;
using System.Linq;
using ZalveLia.Acf.VsxBase.Utility;
using System.IO;


namespace ZalveLia.ObviFen
{
  /// <summary>
  /// Row Wrapper (DataRow) - A set of functions dealing with states of the
  ///   underlying DataRow is available via static functions in this class.
  /// </summary>
  internal class Isa5RowWrapper
  {

    // Functions traslating 3 states in ADO.NET to states in VSX
    public static AcfElementStatus UpdateDeletedStatus(ref AcfElementStatus status)
    {
      // Clears the two lowest flag bits before Deleted is set, so whatever those bits held is
      // dropped.
      status = (AcfElementStatus)((int)status & ~0x3);
      status = (AcfElementStatus)((int)status | (int)AcfElementStatus.Deleted);
      return status;
    }
    private static bool HasForeignKeyConstraint(DataTable table)
    {
      bool hasFkyConstraint = table.Constraints.OfType<ForeignKeyConstraint>().Any();
      return hasFkyConstraint;
    }
    public static AcfElementStatus UpdateStatus(DataRow row, ref AcfElementStatus status)
    {
      // A null row is treated as Deleted.
      DataRowState state =  row == null ? DataRowState.Deleted : row.RowState;
      switch (state)
      {
        case DataRowState.Added:
          status |= AcfElementStatus.Modified;
          break;
        case DataRowState.Deleted:
          status |= AcfElementStatus.Deleted;
          status &= unchecked((AcfElementStatus)~AcfElementStatus.InModification);
          status &= unchecked((AcfElementStatus)~1);
          break;
        case DataRowState.Detached:
          // Deleted is added only when the row's table has a foreign key constraint and the status
          // already carries Modified.
          if (HasForeignKeyConstraint(row.Table) &&
            AcfElementStatus.Modified == (status & AcfElementStatus.Modified))
            status |= AcfElementStatus.Deleted;
          break;
        case DataRowState.Modified:
          status |= AcfElementStatus.Modified;
          break;
        case DataRowState.Unchanged:
          status &=
            unchecked((AcfElementStatus)~AcfElementStatus.Modified);
          break;
        // This combined value matches none of the single-state cases above and leaves the status
        // untouched.
        case DataRowState.Unchanged | DataRowState.Detached:
          break;
      }
      return status;
    }
  }

  /// <summary>
  /// Encapsulation for FileSystemInfo elements
  /// </summary>
  public class Isa5FileSystemTombstoneQueue : Queue<FileSystemInfo>, IDisposable
  {
    public void Commit()
    {
      if (this.Any())
      {
        FileSystem.DeleteFileSystemInfo(ToArrayDistinct());
        // Clearing after the delete keeps a later Commit, such as the one from Dispose, from
        // deleting the same entries again.
        this.Clear();
      }
    }
    private FileSystemInfo[] ToArrayDistinct()
    {
      // a batch is a FileSystemInfo[] of files to delete
      List<FileSystemInfo> batch = this.ToArray().ToList();
      // filter elements not to be deleted if:
      // - the parented
      foreach(FileSystemInfo i in this) {
        // An entry already removed is skipped; its own children are still removed through the
        // ancestor that covered it.
        if(batch.Contains(i))
        {
          foreach(FileSystemInfo j in this)
          {
            if(batch.Contains(j) && object.ReferenceEquals(i, j)==false)
            {
              string iFileName = i.FullName;
              string jFileName = j.FullName;
              // Example: with i "C:\a", j "C:\a\b.txt" is removed, but j "C:\ab" fails the
              // boundary check and stays. Of two distinct objects with the same path, the one met
              // first removes the other.
              if (iFileName.Length <= jFileName.Length && IsSameOrChildPath(iFileName, jFileName))
              {
                // We need case insensitive to compare Windows names
                if (String.Compare(j.FullName.Substring(0, iFileName.Length),
                  iFileName, /*ignCase=*/true)==0)
                  batch.Remove(j);
              }
            }
          }
        }
      }
      return batch.ToArray();
    }
    private static bool IsSameOrChildPath(string parentName, string childName)
    {
      // Equal lengths or an empty parent skip the boundary check, and the caller's prefix
      // comparison still decides.
      if (childName.Length == parentName.Length || parentName.Length == 0)
        return true;
      char last = parentName[parentName.Length - 1];
      if (last == Path.DirectorySeparatorChar || last == Path.AltDirectorySeparatorChar)
        return true;
      // The child is longer here, so this index is in range. The child must have a separator right
      // where the parent ends.
      char next = childName[parentName.Length];
      return next == Path.DirectorySeparatorChar || next == Path.AltDirectorySeparatorChar;
    }
    // Implement IDisposable
    public void Dispose() {
      // Disposing commits, so a using block deletes whatever is still queued when it ends.
      Commit();
    }
  }  // Isa5FileSystemTombstoneQueue
}
