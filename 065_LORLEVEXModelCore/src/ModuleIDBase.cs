/*
 * Defines module identifiers as a type code, a version and a subclass-supplied list of
 * header-character/number parts, with value equality, cached hashing and a text form. AllIdParts
 * puts a 'T' part carrying the type ahead of the parts from GetAllIdParts. ToString writes each
 * part as its header character, hex number and '_'. Protected helpers walk a tree of
 * DatabaseV2Searcher levels, collecting databases or following a path of header characters.
 * NativeTypeId is an empty, undefined-type id, while UnknownId rebuilds an id from raw parts that
 * must start with the type part.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Text;
using LORLEVEX.Utilities;

namespace LORLEVEX.Model.Core
{
   [DebuggerDisplay("{BaseIdType}, {Version}")]
   public abstract class ModuleId : IEquatable<ModuleId>
   {
      public ModuleIdType BaseIdType
      {
         get
         {
            return m_type;
         }
      }

      public Version Version
      {
         get
         {
            return m_version;
         }
      }

      /// <summary>
      /// Built on first access and cached in m_idParts2. The leading 'T' part holds the numeric
      /// ModuleIdType, followed by the subclass's parts in their order.
      /// </summary>
      public List<ObjectCatalogIdPart> AllIdParts
      {
         get
         {
            if (m_idParts2 == null)
            {
               m_idParts2 = new List<ObjectCatalogIdPart>();
               m_idParts2.Add(new ObjectCatalogIdPart(ModuleIdTypeChar, (ulong)m_type));
               m_idParts2.AddRange(GetAllIdParts());
            }
            return m_idParts2;
         }
      }

      public const char ModuleIdTypeChar = 'T';

      /// <summary>
      /// Emits major, minor, build and revision parts in that order, stopping at the first negative
      /// component, since System.Version uses -1 for unset build and revision. For example, new
      /// Version(2, 5) gives only the parts M 2 and m 5.
      /// </summary>
      protected List<ObjectCatalogIdPart> VersionParts
      {
         get
         {
            List<ObjectCatalogIdPart> parts = new List<ObjectCatalogIdPart>();
            if (m_version.Major < 0)
            {
               return parts;
            }
            parts.Add(new ObjectCatalogIdPart(MajorRevChar, (ulong)m_version.Major));

            if (m_version.Minor < 0)
            {
               return parts;
            }
            parts.Add(new ObjectCatalogIdPart(MinorRevChar, (ulong)m_version.Minor));

            if (m_version.Build < 0)
            {
               return parts;
            }

            parts.Add(new ObjectCatalogIdPart(BuildChar, (ulong)m_version.Build));

            if (m_version.Revision < 0)
            {
               return parts;
            }

            parts.Add(new ObjectCatalogIdPart(RevisionChar, (ulong)m_version.Revision));
            return parts;
         }
      }

      public const char MajorRevChar = 'M';
      public const char MinorRevChar = 'm';
      public const char BuildChar = 'b';
      public const char RevisionChar = 'r';

      protected ModuleId(ModuleIdType type, Version version)
      {
         m_type = type;
         m_version = version;
      }

      protected abstract List<ObjectCatalogIdPart> GetAllIdParts();

      /// <summary>
      /// Depth-first walk with an explicit stack that returns the start level and every descendant
      /// whose HasDatabase is true. Children are pushed in order, so later siblings are visited
      /// first.
      /// </summary>
      protected static List<DatabaseV2Searcher> GetAllDatabases(DatabaseV2Searcher parentLevel)
      {
         List<DatabaseV2Searcher> retList = new List<DatabaseV2Searcher>();
         Stack<DatabaseV2Searcher> searchLayers = new Stack<DatabaseV2Searcher>();

         searchLayers.Push(parentLevel);

         while (searchLayers.Count > 0)
         {
            DatabaseV2Searcher thisLevel = searchLayers.Pop();
            if (thisLevel.HasDatabase)
            {
               retList.Add(thisLevel);
            }
            foreach (var subLevel in thisLevel.SubLevels.Values)
            {
               searchLayers.Push(subLevel);
            }
         }
         return retList;
      }

      /// <summary>
      /// Descends one layer per character in subLevels, keeping only children whose HeaderChar
      /// equals that character, then returns the final layer's levels that have a database. With
      /// 'a','b' it keeps the 'a' children of parentLevel, then their 'b' children. An empty
      /// subLevels checks parentLevel alone.
      /// </summary>
      protected static List<DatabaseV2Searcher> GetAllDatabases(DatabaseV2Searcher parentLevel, IList<char> subLevels)
      {
         List<DatabaseV2Searcher> retList = new List<DatabaseV2Searcher>();

         List<DatabaseV2Searcher> searchList = new List<DatabaseV2Searcher>();
         List<DatabaseV2Searcher> nextLayerSearch = new List<DatabaseV2Searcher>();

         searchList.Add(parentLevel);
         foreach (var levelChar in subLevels)
         {
            // Swaps the two lists so that nextLayerSearch holds the layer just found and
            // searchList is emptied to collect the next one.
            List<DatabaseV2Searcher> temp = nextLayerSearch;
            nextLayerSearch = searchList;
            searchList = temp;
            searchList.Clear();
            foreach (var searchCat in nextLayerSearch)
            {
               foreach (var level in searchCat.SubLevels.Values)
               {
                  if (level.CurrentLevel.HeaderChar == levelChar)
                  {
                     searchList.Add(level);
                  }
               }
            }
         }

         foreach (var result in searchList)
         {
            if (result.HasDatabase)
            {
               retList.Add(result);
            }
         }
         return retList;
      }

      protected static DatabaseV2Searcher GetFirstDatabase(DatabaseV2Searcher parentLevel, IList<char> subLevels)
      {
         return GetFirstDbRecursive(parentLevel, subLevels, 0);
      }

      protected static DatabaseV2Searcher GetLastDatabase(DatabaseV2Searcher parentLevel, IList<char> subLevels)
      {
         return GetLastDbRecursive(parentLevel, subLevels, 0);
      }

      /// <summary>
      /// Follows the subLevels path starting from the highest-indexed child and backtracks out of
      /// any branch that ends without a database. The result is therefore the last matching
      /// database at full path depth in child order, or null.
      /// </summary>
      private static DatabaseV2Searcher GetLastDbRecursive(DatabaseV2Searcher parentLevel, IList<char> subLevels, int thisLevel)
      {
         if (thisLevel >= subLevels.Count)
         {
            if (parentLevel.HasDatabase)
            {
               return parentLevel;
            }
            return null;
         }

         for (int i = parentLevel.SubLevels.Count - 1; i >= 0; i--)
         {
            DatabaseV2Searcher curLevel = parentLevel.SubLevels.Values[i];
            if (curLevel.CurrentLevel.HeaderChar == subLevels[thisLevel])
            {
               var ret = GetLastDbRecursive(curLevel, subLevels, thisLevel + 1);
               if (ret != null)
               {
                  return ret;
               }
            }
         }
         return null;
      }

      /// <summary>
      /// Mirror of GetLastDbRecursive that tries children in enumeration order, returning the
      /// earliest matching database at full depth, or null.
      /// </summary>
      static DatabaseV2Searcher GetFirstDbRecursive(DatabaseV2Searcher parentLevel, IList<char> subLevels, int thisLevel)
      {
         if (thisLevel >= subLevels.Count)
         {
            if (parentLevel.HasDatabase)
            {
               return parentLevel;
            }
            return null;
         }

         foreach (DatabaseV2Searcher curLevel in parentLevel.SubLevels.Values)
         {
            if (curLevel.CurrentLevel.HeaderChar == subLevels[thisLevel])
            {
               var ret = GetFirstDbRecursive(curLevel, subLevels, thisLevel + 1);
               if (ret != null)
               {
                  return ret;
               }
            }
         }
         return null;
      }

      public override sealed bool Equals(object obj)
      {
         return Equals(obj as ModuleId);
      }

      /// <summary>
      /// A right side that is not a ModuleId fails the 'as' cast and compares unequal, while two
      /// null references compare equal.
      /// </summary>
      public static bool operator ==(ModuleId baseID1, object baseID2)
      {
         if (ReferenceEquals(baseID1, baseID2))
         {
            return true;
         }
         if (ReferenceEquals(baseID1, null))
         {
            return false;
         }
         return baseID1.Equals(baseID2 as ModuleId);
      }

      public static bool operator !=(ModuleId baseID1, object baseID2)
      {
         return !(baseID1 == baseID2);
      }

      public static bool operator ==(ModuleId baseID1, ModuleId baseID2)
      {
         if (ReferenceEquals(baseID1, baseID2))
         {
            return true;
         }
         if (ReferenceEquals(baseID1, null))
         {
            return false;
         }
         return baseID1.Equals(baseID2);
      }

      public static bool operator !=(ModuleId baseID1, ModuleId baseID2)
      {
         return !(baseID1 == baseID2);
      }

      /// <summary>
      /// Equal only for the same runtime type, an equal Version and element-wise equal
      /// GetAllIdParts lists. The 'T' part added by AllIdParts is not compared here.
      /// </summary>
      public bool Equals(ModuleId other)
      {
         if (ReferenceEquals(other, null) || !(other.GetType() == this.GetType()) || other.m_version != m_version)
         {
            return false;
         }

         var myIDs = GetAllIdParts();
         var otherIDs = other.GetAllIdParts();
         if (myIDs.Count != otherIDs.Count)
         {
            return false;
         }
         for (int i = 0; i < myIDs.Count; i++)
         {
            if (!myIDs[i].Equals(otherIDs[i]))
            {
               return false;
            }
         }

         return true;
      }

      /// <summary>
      /// Combines the GetAllIdParts entries through IntHashAlgorithm and caches the result. Zero
      /// doubles as the not-yet-computed marker, so an id whose hash is zero recomputes it on each
      /// call.
      /// </summary>
      public override sealed int GetHashCode()
      {
         if (m_hash == 0)
         {
            int hashcode = 0;
            foreach (var idPart in GetAllIdParts())
            {
               hashcode = IntHashAlgorithm.GetNextHashCode(hashcode, idPart);
            }
            m_hash = hashcode;
         }
         return m_hash;
      }

      public override string ToString()
      {
         StringBuilder sb = new StringBuilder();

         foreach (var part in AllIdParts)
         {
            sb.Append(part.HeaderChar);
            sb.Append(Math2.ToHexString(part.Number));
            sb.Append('_');
         }

         return sb.ToString();
      }

      private ModuleIdType m_type;
      /// <summary>
      /// Excluded from serialization, so after deserialization it is null and AllIdParts rebuilds
      /// it.
      /// </summary>
      [NonSerialized]
      private List<ObjectCatalogIdPart> m_idParts2;
      private int m_hash;
      private Version m_version;

   }

   /// <summary>
   /// Carries the Undefined type, a 0.0 version and no parts, so any two instances compare equal.
   /// </summary>
   public class NativeTypeId : ModuleId
   {
      public NativeTypeId()
         : base(ModuleIdType.Undefined, new Version())
      {

      }

      protected override List<ObjectCatalogIdPart> GetAllIdParts()
      {
         return new List<ObjectCatalogIdPart>();
      }
   }

   [SuppressMessage("Microsoft.Performance", "CA1812:AvoidUninstantiatedInternalClasses", Justification = "We can be called by reflection")]
   [DebuggerDisplay("{DebugString}")]
   public sealed class UnknownId : ModuleId
   {
      /// <summary>
      /// GetIdType runs first and throws unless the first part has header 'T'. That part's number
      /// becomes the type and the part is removed, so AllIdParts rebuilds the original sequence.
      /// </summary>
      public UnknownId(IEnumerable<ObjectCatalogIdPart> parts)
         : base(GetIdType(parts), Math2.Version0)
      {
         m_parts = new List<ObjectCatalogIdPart>(parts);
         m_parts.RemoveAt(0);
      }

      /// <summary>
      /// Returns a copy so that callers cannot change the stored parts.
      /// </summary>
      protected override List<ObjectCatalogIdPart> GetAllIdParts()
      {
         return new List<ObjectCatalogIdPart>(m_parts);
      }

      /// <summary>
      /// Unlike the base version, this writes only the stored parts and leaves out the 'T' type
      /// part.
      /// </summary>
      public override string ToString()
      {
         StringBuilder sb = new StringBuilder();

         foreach (var part in m_parts)
         {
            sb.Append(part.HeaderChar);
            sb.Append(Math2.ToHexString(part.Number));
            sb.Append('_');
         }

         return sb.ToString();
      }

      private static ModuleIdType GetIdType(IEnumerable<ObjectCatalogIdPart> parts)
      {
         var firstPart = parts.FirstOrDefault();
         if (ReferenceEquals(firstPart, null) || firstPart.HeaderChar != ModuleIdTypeChar)
         {
            throw new Exception("Invalid ID parts");
         }

         return (ModuleIdType)firstPart.Number;
      }


      /// <summary>
      /// Compares the full AllIdParts lists, type part included, by header character and number
      /// against any ModuleId subclass. Unlike Equals, it ignores runtime type and Version.
      /// </summary>
      public bool EquivalentTo(ModuleId id)
      {
         if (id.IsNull())
         {
            return false;
         }

         var parts = id.AllIdParts;

         var myParts = AllIdParts;

         if (parts.Count != myParts.Count)
         {
            return false;
         }

         for (int i = 0; i < myParts.Count; i++)
         {
            if ((parts[i].HeaderChar != myParts[i].HeaderChar) || (parts[i].Number != myParts[i].Number))
            {
               return false;
            }
         }

         return true;
      }

      /// <summary>
      /// Backs the DebuggerDisplay attribute on this class.
      /// </summary>
      private string DebugString
      {
         get
         {
            return ToString();
         }
      }

      private List<ObjectCatalogIdPart> m_parts;

   }
}
