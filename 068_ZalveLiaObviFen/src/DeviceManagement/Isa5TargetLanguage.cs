/*
 * Wraps one row of the project dataset's TargetLanguageSupport table as a symbolic element under
 * an Isa5Target. The name comes from the row's linked language definition, or else from a fixed
 * table of reference ids, and renaming is refused. Re-parenting drives the dataset: attaching to a
 * target adds a detached row linked to that target, and detaching deletes the row and fixes the
 * reported status at a deleted value. SetRow must run before any other member, since each one
 * dereferences the row; most access is serialized on SyncRoot.
 */
using ZalveLia.Acf;
using ZalveLia.ObviFen;
using ZalveLia.DotNet.Util;
using ZalveLia.ObviFen.ComponentModel;
using ZalveLia.ObviFen.DeviceManagement;
using ZalveLia.ObviFen.FeatureMatrix;
using System;
using System.Diagnostics.CodeAnalysis;
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.Acf.VsxBase.Utility;

namespace ZalveLia.ObviFen.DeviceManagement
{
   public sealed class Isa5TargetLanguage : AcfSymbolicElement,
                                            IIsa5TargetLanguage,
                                            IIsa5DatabaseWrapper
   {
      /// <summary>
      /// Backing row supplied through SetRow; every member reads it, so a wrapper without a row
      /// fails on first use.
      /// </summary>
      private ProjectStructure.TargetLanguageSupportRow _row;
      // Set once the element is detached; reported instead of the status inherited from the parent.
      private AcfElementStatus? _deletedStatus;

      ///<summary>Defines a new instance of the class.</summary>
      public Isa5TargetLanguage()
      {
      }

      ///<summary>Sets the associated <see cref="Isa5TargetLanguage"/> row of the wrapper.</summary>
      ///<param name="row">Specifies the row to use.</param>
      internal void SetRow(ProjectStructure.TargetLanguageSupportRow row)
      {
         lock (SyncRoot)
            _row = row;
      }

      ///<summary>Gets the associated <see cref="Isa5TargetLanguage"/> row of the wrapper.</summary>
      ///<returns>A <see cref="Isa5TargetLanguage"/>.</returns>
      internal ProjectStructure.TargetLanguageSupportRow GetRow()
      {
         return _row;
      }


      protected override string GetNameCore()
      {
         lock (SyncRoot)
         {
            // A linked definition row supplies the name; otherwise ids 1 to 9 select a fixed
            // abbreviation, so an unlinked row with reference 4 reads as "FBD" and reference 12
            // reads as an empty name.
            if (_row.TargetLanguageDefinitionRow != null)
               return _row.TargetLanguageDefinitionRow.Name;

            switch (_row.RefTargetLanguageDefinition)
            {
               case 1:
                  return "ST";
               case 2:
                  return "IL";
               case 3:
                  return "LD";
               case 4:
                  return "FBD";
               case 5:
                  return "SAMA";
               case 6:
                  return "61499";
               case 7:
                  return "SFC";
               case 8:
                  return "FC";
               case 9:
                  return "C";
               default:
                  return string.Empty;
            }
         }
      }

      protected override void SetNameCore(string newName)
      {
         // The name is derived from the row's definition, so there is nothing to rename.
         throw new NotSupportedException();
      }


      public Isa5Language Language
      {
         get
         {
            // The first read casts and caches the language; later reads return the cached value
            // without locking.
            return _language ?? InitializeLanguage();
         }
      }

      private Isa5Language? _language = null;
      private Isa5Language InitializeLanguage()
      {
         lock (SyncRoot)
         {
            try
            {
               // When RefLanguage is not an Isa5Language, the cast message goes to the output
               // window and the exception is rethrown, leaving the cache empty so the next read
               // retries.
               _language = (Isa5Language)_row.TargetLanguageDefinitionRow.RefLanguage;
            }
            catch (InvalidCastException ex)
            {
               VsOutput.PrintToOutputWindow(ex.Message, true);
               throw;
            }
         }
         return _language.Value;
      }

      public bool IsSupported
      {
         get
         {
            lock (SyncRoot)
            {
               return _row.IsSupported;
            }
         }
         set
         {
            lock (SyncRoot)
            {
               _row.IsSupported = value;
            }
         }
      }

      ProjectStructure IIsa5DatabaseWrapper.GetDatabase()
      {
         lock (SyncRoot)
            return (ProjectStructure)_row.Table.DataSet;
      }

      protected override void SetParentCore(IAcfElement newParent)
      {
         // The dataset is changed before the base update, so Parent below still holds the old
         // parent.
         if (newParent == null)
         {
            DetachFromTarget();
         }
         else
         {
            AttachToTarget((Isa5Target)newParent);
         }

         // If we detach the element, force status to deleted
         if (Parent != null && newParent == null)
         {
            AcfElementStatus status = Status;
            _deletedStatus = Isa5RowWrapper.UpdateDeletedStatus(ref status);
         }

         base.SetParentCore(newParent);
      }

      protected override AcfElementStatus GetStatusCore()
      {
         // Once captured, the detached status overrides whatever the base class would report.
         return _deletedStatus ?? base.GetStatusCore();
      }

      private void AttachToTarget(Isa5Target target)
      {
         // A row that is already in a table is left as it is, so re-parenting an attached element
         // does not relink it to the new target.
         if (_row.RowState != System.Data.DataRowState.Detached)
            return; //already attached to a target
         ProjectStructure database = ((IIsa5DatabaseWrapper)this).GetDatabase();

         // The link is set before the add, so the row enters the table already pointing at its
         // target.
         _row.RefTarget = target.GetRow().RefTarget;
         database.TargetLanguageSupport.AddTargetLanguageSupportRow(_row);
      }

      private void DetachFromTarget()
      {
         // DataRow.Delete detaches a row that was only added, and marks any other row Deleted;
         // only the detached case passes the RowState check in AttachToTarget again.
         _row.Delete();

      }
   }
}
