/*
 * Gathers what one clean run removed for a named source: deleted files, deleted 61499 binding
 * producing and consuming groups, and deleted 61499 variables, each list with a matching count.
 * Callers fill the lists through the getters, which return the stored list itself rather than a
 * copy, so an item added there raises the matching count at once.
 */
using System.Collections.Generic;

namespace ZalveLia.ObviFen
{
   public class Isa5CleanResult
   {
      #region properties
      /// <summary>
      /// Set once by the constructor; it holds null if the caller passes null.
      /// </summary>
      private readonly string _source;
      public string Source
      {
         get
         {
            return _source;
         }
      }



      /// <summary>
      /// Each list field starts as an empty list; the getter below creates a new one only if the
      /// field is null.
      /// </summary>
      private List<string> _listOfDeletedFiles = new List<string>();
      public List<string> ListOfDeletedFiles
      {
         get
         {
            return (_listOfDeletedFiles ?? (_listOfDeletedFiles = new List<string>()));
         }
      }
      /// <summary>
      /// Reads the field instead of the getter, so a null list counts as zero without being
      /// created.
      /// </summary>
      public int NumberOfDeletedFiles
      {
         get
         {
            if (_listOfDeletedFiles != null) return _listOfDeletedFiles.Count; 
            return 0;
         }
      }

      /// <summary>
      /// The two group lists and the variable list follow the same pattern as the file list.
      /// </summary>
      private List<string> _listOfDeleted61499BindingProducingGroups = new List<string>();
      public List<string> ListOfDeleted61499BindingProducingGroups
      {
         get
         {
            return (_listOfDeleted61499BindingProducingGroups ?? (_listOfDeleted61499BindingProducingGroups = new List<string>()));
         }
      }
      public int NumberOfDeleted61499BindingProducingGroups
      {
         get
         {
            if (_listOfDeleted61499BindingProducingGroups != null) return _listOfDeleted61499BindingProducingGroups.Count;
            return 0;
         }
      }

      private List<string> _listOfDeleted61499BindingConsumingGroups = new List<string>();
      public List<string> ListOfDeleted61499BindingConsumingGroups
      {
         get
         {
            return (_listOfDeleted61499BindingConsumingGroups ?? (_listOfDeleted61499BindingConsumingGroups = new List<string>()));
         }
      }
      public int NumberOfDeleted61499BindingConsumingGroups
      {
         get
         {
            if (_listOfDeleted61499BindingConsumingGroups != null) return _listOfDeleted61499BindingConsumingGroups.Count;
            return 0;
         }
      }

   
      private List<string> _listOfDeleted61499Variables = new List<string>();
      public List<string> ListOfDeleted61499Variables
      {
         get
         {
            return (_listOfDeleted61499Variables ?? (_listOfDeleted61499Variables = new List<string>()));
         }
      }
      /// <summary>
      /// Counts the entries of ListOfDeleted61499Variables.
      /// </summary>
      public int NumberOfDeleted61499BindingVariables
      {
         get
         {
            if (_listOfDeleted61499Variables != null) return _listOfDeleted61499Variables.Count;
            return 0;
         }
      }
      #endregion

      #region c'tor
      public Isa5CleanResult(string source)
      {
         _source = source;
      }
      #endregion
   }
}
