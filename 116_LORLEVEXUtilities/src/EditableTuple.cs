/*
 * Mutable, class-based tuples of two to seven items whose equality, hashing and ordering come from
 * the current item values rather than from reference identity. Each arity repeats one pattern. The
 * object Equals passes into the typed Equals, which compares items pairwise with Object.Equals,
 * and GetHashCode feeds the raw items to IntHashAlgorithm. The explicit IStructuralEquatable and
 * IStructuralComparable members walk the items the same way, but let a caller-supplied comparer
 * decide each item, while IComparable orders tuples lexicographically with each type's default
 * comparer. Because every item has a public setter, an instance's hash and ordering change
 * whenever an item is reassigned.
 */
using System;
using System.Collections;
using System.Collections.Generic;
namespace LORLEVEX.Utilities
{
    /// <summary>
    /// Three-item tuple with only the implicit parameterless constructor, so a new instance holds
    /// default(T1), default(T2) and default(T3) until the setters are used; two distinct instances
    /// with equal contents compare as equal.
    /// </summary>
    public class EditableTuple<T1, T2, T3> : IEquatable<EditableTuple<T1, T2, T3>>, IStructuralEquatable, IStructuralComparable, IComparable
    {
        /// <summary>
        /// The settable items feed GetHashCode, so changing one after the tuple has been stored as
        /// a Dictionary or HashSet key leaves it filed under its old hash, and lookups with the
        /// current contents miss it.
        /// </summary>
        public T1 Item1 { get; set; }
        public T2 Item2 { get; set; }
        public T3 Item3 { get; set; }
        /// <summary>
        /// An argument that is not an EditableTuple&lt;T1, T2, T3&gt; (or a type derived from it)
        /// becomes null through the as cast before it reaches the typed Equals, so matching item
        /// values in some other tuple type do not count.
        /// </summary>
        public override bool Equals(object obj)
        {
            return Equals(obj as EditableTuple<T1, T2, T3>);
        }
        public override int GetHashCode()
        {
            // Hashes the raw item values through IntHashAlgorithm as the counterpart of the
            // Object.Equals checks in the typed Equals; tuples that Equals accepts must yield the
            // same hash here, so any change to how items are compared has to be mirrored in this
            // call.
            return IntHashAlgorithm.GetHashCode(Item1, Item2, Item3);
        }
        public bool Equals(EditableTuple<T1, T2, T3> other)
        {
            if (other.IsNull())
                return false;
            // Object.Equals treats two null items as equal and otherwise calls the first item's
            // Equals, so a null Item1 does not throw; the && chain stops at the first mismatch,
            // e.g. (1, "a", 2) against (1, "b", 2) stops at Item2 and never inspects Item3.
            return Object.Equals(Item1, other.Item1)
                && Object.Equals(Item2, other.Item2)
                && Object.Equals(Item3, other.Item3);
        }
        /// <summary>
        /// Structural equality as used by StructuralComparisons.StructuralEqualityComparer: the
        /// supplied comparer decides each item pair, so StringComparer.OrdinalIgnoreCase makes
        /// ("A", x, y) equal ("a", x, y); the comparer is not checked, so a null one throws
        /// NullReferenceException once other is a matching tuple.
        /// </summary>
        bool IStructuralEquatable.Equals(object other, IEqualityComparer comparer)
        {
            var o = other as EditableTuple<T1, T2, T3>;
            if (o.IsNull())
                return false;
            return comparer.Equals(Item1, o.Item1)
                && comparer.Equals(Item2, o.Item2)
                && comparer.Equals(Item3, o.Item3);
        }
        /// <summary>
        /// Each item is first hashed by the supplied comparer, and only those ints are combined, so
        /// tuples that the comparer calls equal item by item get equal hashes; pair it with the
        /// same comparer used for the structural Equals.
        /// </summary>
        int IStructuralEquatable.GetHashCode(IEqualityComparer comparer)
        {
            return IntHashAlgorithm.GetHashCode(
                comparer.GetHashCode(Item1),
                comparer.GetHashCode(Item2),
                comparer.GetHashCode(Item3));
        }
        /// <summary>
        /// Orders lexicographically: Item1 decides unless it ties, then Item2, then Item3. For (1,
        /// 5, 0) against (1, 3, 9), Item1 gives 0 and Item2 gives a positive value, which is
        /// returned without reading Item3. Comparer&lt;T&gt;.Default ranks a null item below any
        /// non-null item and throws ArgumentException when two distinct non-null items implement no
        /// IComparable. As an explicit implementation this is reached only through IComparable,
        /// e.g. by non-generic sorting or Comparer&lt;EditableTuple&lt;T1, T2, T3&gt;&gt;.Default.
        /// </summary>
        int IComparable.CompareTo(object obj)
        {
            var o = obj as EditableTuple<T1, T2, T3>;
            // Anything that is not a matching tuple, null included, gets -1, which places this
            // instance before it.
            if (o.IsNull())
                return -1;
            var result = Comparer<T1>.Default.Compare(Item1, o.Item1);
            if (result != 0)
                return result;
            result = Comparer<T2>.Default.Compare(Item2, o.Item2);
            if (result != 0)
                return result;
            result = Comparer<T3>.Default.Compare(Item3, o.Item3);
            if (result != 0)
                return result;
            // Reached only when all three items tie, so the ordering agrees with Equals as long as
            // each default comparer agrees with its item type's Equals.
            return 0;
        }
        /// <summary>
        /// Same lexicographic walk as IComparable.CompareTo, but all three items go through the one
        /// non-generic comparer passed in, which must therefore handle values of every item type; a
        /// null comparer throws NullReferenceException once the type check passes.
        /// </summary>
        int IStructuralComparable.CompareTo(object other, IComparer comparer)
        {
            var o = other as EditableTuple<T1, T2, T3>;
            if (o.IsNull())
                return -1;
            var result = comparer.Compare(Item1, o.Item1);
            if (result != 0)
                return result;
            result = comparer.Compare(Item2, o.Item2);
            if (result != 0)
                return result;
            result = comparer.Compare(Item3, o.Item3);
            if (result != 0)
                return result;
            return 0;
        }
    }
    /// <summary>
    /// Four-item variant that follows the three-item pattern exactly, with Item4 appended as the
    /// last equality check, hash input and ordering key.
    /// </summary>
    public class EditableTuple<T1, T2, T3, T4> : IEquatable<EditableTuple<T1, T2, T3, T4>>, IStructuralEquatable, IStructuralComparable, IComparable
    {
        public T1 Item1 { get; set; }
        public T2 Item2 { get; set; }
        public T3 Item3 { get; set; }
        public T4 Item4 { get; set; }
        public override bool Equals(object obj)
        {
            return Equals(obj as EditableTuple<T1, T2, T3, T4>);
        }
        public override int GetHashCode()
        {
            // Item4 joins the hash input, so reassigning any of the four items changes the hash of
            // an instance already held in a hashed collection.
            return IntHashAlgorithm.GetHashCode(Item1, Item2, Item3, Item4);
        }
        public bool Equals(EditableTuple<T1, T2, T3, T4> other)
        {
            if (other.IsNull())
                return false;
            return Object.Equals(Item1, other.Item1)
                && Object.Equals(Item2, other.Item2)
                && Object.Equals(Item3, other.Item3)
                && Object.Equals(Item4, other.Item4);
        }
        /// <summary>
        /// The supplied comparer decides all four pairs, and the first mismatch ends the chain.
        /// </summary>
        bool IStructuralEquatable.Equals(object other, IEqualityComparer comparer)
        {
            var o = other as EditableTuple<T1, T2, T3, T4>;
            if (o.IsNull())
                return false;
            return comparer.Equals(Item1, o.Item1)
                && comparer.Equals(Item2, o.Item2)
                && comparer.Equals(Item3, o.Item3)
                && comparer.Equals(Item4, o.Item4);
        }
        int IStructuralEquatable.GetHashCode(IEqualityComparer comparer)
        {
            return IntHashAlgorithm.GetHashCode(
                comparer.GetHashCode(Item1),
                comparer.GetHashCode(Item2),
                comparer.GetHashCode(Item3),
                comparer.GetHashCode(Item4));
        }
        /// <summary>
        /// Item4 is consulted only when the first three items tie: (1, 1, 1, 2) sorts before (1, 1,
        /// 1, 3), yet after (0, 9, 9, 9), because Item1 settles that case on its own.
        /// </summary>
        int IComparable.CompareTo(object obj)
        {
            var o = obj as EditableTuple<T1, T2, T3, T4>;
            if (o.IsNull())
                return -1;
            var result = Comparer<T1>.Default.Compare(Item1, o.Item1);
            if (result != 0)
                return result;
            result = Comparer<T2>.Default.Compare(Item2, o.Item2);
            if (result != 0)
                return result;
            result = Comparer<T3>.Default.Compare(Item3, o.Item3);
            if (result != 0)
                return result;
            result = Comparer<T4>.Default.Compare(Item4, o.Item4);
            if (result != 0)
                return result;
            return 0;
        }
        int IStructuralComparable.CompareTo(object other, IComparer comparer)
        {
            var o = other as EditableTuple<T1, T2, T3, T4>;
            if (o.IsNull())
                return -1;
            var result = comparer.Compare(Item1, o.Item1);
            if (result != 0)
                return result;
            result = comparer.Compare(Item2, o.Item2);
            if (result != 0)
                return result;
            result = comparer.Compare(Item3, o.Item3);
            if (result != 0)
                return result;
            result = comparer.Compare(Item4, o.Item4);
            if (result != 0)
                return result;
            return 0;
        }
    }
    /// <summary>
    /// Five-item variant with the same members and rules; Item5 is the last item compared, hashed
    /// and ordered.
    /// </summary>
    public class EditableTuple<T1, T2, T3, T4, T5> : IEquatable<EditableTuple<T1, T2, T3, T4, T5>>, IStructuralEquatable, IStructuralComparable, IComparable
    {
        public T1 Item1 { get; set; }
        public T2 Item2 { get; set; }
        public T3 Item3 { get; set; }
        public T4 Item4 { get; set; }
        public T5 Item5 { get; set; }
        public override bool Equals(object obj)
        {
            return Equals(obj as EditableTuple<T1, T2, T3, T4, T5>);
        }
        public override int GetHashCode()
        {
            // All five raw items feed the hash, matching the five Object.Equals checks in the
            // typed Equals.
            return IntHashAlgorithm.GetHashCode(Item1, Item2, Item3, Item4, Item5);
        }
        public bool Equals(EditableTuple<T1, T2, T3, T4, T5> other)
        {
            if (other.IsNull())
                return false;
            return Object.Equals(Item1, other.Item1)
                && Object.Equals(Item2, other.Item2)
                && Object.Equals(Item3, other.Item3)
                && Object.Equals(Item4, other.Item4)
                && Object.Equals(Item5, other.Item5);
        }
        bool IStructuralEquatable.Equals(object other, IEqualityComparer comparer)
        {
            var o = other as EditableTuple<T1, T2, T3, T4, T5>;
            if (o.IsNull())
                return false;
            return comparer.Equals(Item1, o.Item1)
                && comparer.Equals(Item2, o.Item2)
                && comparer.Equals(Item3, o.Item3)
                && comparer.Equals(Item4, o.Item4)
                && comparer.Equals(Item5, o.Item5);
        }
        int IStructuralEquatable.GetHashCode(IEqualityComparer comparer)
        {
            return IntHashAlgorithm.GetHashCode(
                comparer.GetHashCode(Item1),
                comparer.GetHashCode(Item2),
                comparer.GetHashCode(Item3),
                comparer.GetHashCode(Item4),
                comparer.GetHashCode(Item5));
        }
        /// <summary>
        /// Trace of the five-step chain: (2, 0, 0, 0, 7) against (2, 0, 0, 0, 4) ties on the first
        /// four items and returns the positive result from Item5.
        /// </summary>
        int IComparable.CompareTo(object obj)
        {
            var o = obj as EditableTuple<T1, T2, T3, T4, T5>;
            if (o.IsNull())
                return -1;
            var result = Comparer<T1>.Default.Compare(Item1, o.Item1);
            if (result != 0)
                return result;
            result = Comparer<T2>.Default.Compare(Item2, o.Item2);
            if (result != 0)
                return result;
            result = Comparer<T3>.Default.Compare(Item3, o.Item3);
            if (result != 0)
                return result;
            result = Comparer<T4>.Default.Compare(Item4, o.Item4);
            if (result != 0)
                return result;
            result = Comparer<T5>.Default.Compare(Item5, o.Item5);
            if (result != 0)
                return result;
            return 0;
        }
        /// <summary>
        /// A non-matching argument returns -1 before the comparer is touched, so a null comparer
        /// only fails against a real five-item tuple.
        /// </summary>
        int IStructuralComparable.CompareTo(object other, IComparer comparer)
        {
            var o = other as EditableTuple<T1, T2, T3, T4, T5>;
            if (o.IsNull())
                return -1;
            var result = comparer.Compare(Item1, o.Item1);
            if (result != 0)
                return result;
            result = comparer.Compare(Item2, o.Item2);
            if (result != 0)
                return result;
            result = comparer.Compare(Item3, o.Item3);
            if (result != 0)
                return result;
            result = comparer.Compare(Item4, o.Item4);
            if (result != 0)
                return result;
            result = comparer.Compare(Item5, o.Item5);
            if (result != 0)
                return result;
            return 0;
        }
    }
    /// <summary>
    /// Six-item variant repeating the same equality, hashing and lexicographic ordering, with Item6
    /// as the final key.
    /// </summary>
    public class EditableTuple<T1, T2, T3, T4, T5, T6> : IEquatable<EditableTuple<T1, T2, T3, T4, T5, T6>>, IStructuralEquatable, IStructuralComparable, IComparable
    {
        public T1 Item1 { get; set; }
        public T2 Item2 { get; set; }
        public T3 Item3 { get; set; }
        public T4 Item4 { get; set; }
        public T5 Item5 { get; set; }
        public T6 Item6 { get; set; }
        public override bool Equals(object obj)
        {
            return Equals(obj as EditableTuple<T1, T2, T3, T4, T5, T6>);
        }
        public override int GetHashCode()
        {
            return IntHashAlgorithm.GetHashCode(Item1, Item2, Item3, Item4, Item5, Item6);
        }
        public bool Equals(EditableTuple<T1, T2, T3, T4, T5, T6> other)
        {
            if (other.IsNull())
                return false;
            return Object.Equals(Item1, other.Item1)
                && Object.Equals(Item2, other.Item2)
                && Object.Equals(Item3, other.Item3)
                && Object.Equals(Item4, other.Item4)
                && Object.Equals(Item5, other.Item5)
                && Object.Equals(Item6, other.Item6);
        }
        bool IStructuralEquatable.Equals(object other, IEqualityComparer comparer)
        {
            var o = other as EditableTuple<T1, T2, T3, T4, T5, T6>;
            if (o.IsNull())
                return false;
            return comparer.Equals(Item1, o.Item1)
                && comparer.Equals(Item2, o.Item2)
                && comparer.Equals(Item3, o.Item3)
                && comparer.Equals(Item4, o.Item4)
                && comparer.Equals(Item5, o.Item5)
                && comparer.Equals(Item6, o.Item6);
        }
        /// <summary>
        /// Six comparer-produced hashes are combined, so the comparer has to accept values of all
        /// six item types.
        /// </summary>
        int IStructuralEquatable.GetHashCode(IEqualityComparer comparer)
        {
            return IntHashAlgorithm.GetHashCode(
                comparer.GetHashCode(Item1),
                comparer.GetHashCode(Item2),
                comparer.GetHashCode(Item3),
                comparer.GetHashCode(Item4),
                comparer.GetHashCode(Item5),
                comparer.GetHashCode(Item6));
        }
        /// <summary>
        /// Six items are checked in declaration order, and each later item matters only while every
        /// earlier one ties.
        /// </summary>
        int IComparable.CompareTo(object obj)
        {
            var o = obj as EditableTuple<T1, T2, T3, T4, T5, T6>;
            if (o.IsNull())
                return -1;
            var result = Comparer<T1>.Default.Compare(Item1, o.Item1);
            if (result != 0)
                return result;
            result = Comparer<T2>.Default.Compare(Item2, o.Item2);
            if (result != 0)
                return result;
            result = Comparer<T3>.Default.Compare(Item3, o.Item3);
            if (result != 0)
                return result;
            result = Comparer<T4>.Default.Compare(Item4, o.Item4);
            if (result != 0)
                return result;
            result = Comparer<T5>.Default.Compare(Item5, o.Item5);
            if (result != 0)
                return result;
            result = Comparer<T6>.Default.Compare(Item6, o.Item6);
            if (result != 0)
                return result;
            return 0;
        }
        int IStructuralComparable.CompareTo(object other, IComparer comparer)
        {
            var o = other as EditableTuple<T1, T2, T3, T4, T5, T6>;
            if (o.IsNull())
                return -1;
            var result = comparer.Compare(Item1, o.Item1);
            if (result != 0)
                return result;
            result = comparer.Compare(Item2, o.Item2);
            if (result != 0)
                return result;
            result = comparer.Compare(Item3, o.Item3);
            if (result != 0)
                return result;
            result = comparer.Compare(Item4, o.Item4);
            if (result != 0)
                return result;
            result = comparer.Compare(Item5, o.Item5);
            if (result != 0)
                return result;
            result = comparer.Compare(Item6, o.Item6);
            if (result != 0)
                return result;
            return 0;
        }
    }
    /// <summary>
    /// Seven-item variant, the largest arity here, with the same rules; Item7 is the last key in
    /// equality, hashing and ordering.
    /// </summary>
    public class EditableTuple<T1, T2, T3, T4, T5, T6, T7> : IEquatable<EditableTuple<T1, T2, T3, T4, T5, T6, T7>>, IStructuralEquatable, IStructuralComparable, IComparable
    {
        public T1 Item1 { get; set; }
        public T2 Item2 { get; set; }
        public T3 Item3 { get; set; }
        public T4 Item4 { get; set; }
        public T5 Item5 { get; set; }
        public T6 Item6 { get; set; }
        public T7 Item7 { get; set; }
        public override bool Equals(object obj)
        {
            return Equals(obj as EditableTuple<T1, T2, T3, T4, T5, T6, T7>);
        }
        public override int GetHashCode()
        {
            // Seven raw items are hashed, so mutating any of them after the tuple is stored as a
            // key strands it under its old hash.
            return IntHashAlgorithm.GetHashCode(Item1, Item2, Item3, Item4, Item5, Item6, Item7);
        }
        public bool Equals(EditableTuple<T1, T2, T3, T4, T5, T6, T7> other)
        {
            if (other.IsNull())
                return false;
            return Object.Equals(Item1, other.Item1)
                && Object.Equals(Item2, other.Item2)
                && Object.Equals(Item3, other.Item3)
                && Object.Equals(Item4, other.Item4)
                && Object.Equals(Item5, other.Item5)
                && Object.Equals(Item6, other.Item6)
                && Object.Equals(Item7, other.Item7);
        }
        bool IStructuralEquatable.Equals(object other, IEqualityComparer comparer)
        {
            var o = other as EditableTuple<T1, T2, T3, T4, T5, T6, T7>;
            if (o.IsNull())
                return false;
            return comparer.Equals(Item1, o.Item1)
                && comparer.Equals(Item2, o.Item2)
                && comparer.Equals(Item3, o.Item3)
                && comparer.Equals(Item4, o.Item4)
                && comparer.Equals(Item5, o.Item5)
                && comparer.Equals(Item6, o.Item6)
                && comparer.Equals(Item7, o.Item7);
        }
        int IStructuralEquatable.GetHashCode(IEqualityComparer comparer)
        {
            return IntHashAlgorithm.GetHashCode(
                comparer.GetHashCode(Item1),
                comparer.GetHashCode(Item2),
                comparer.GetHashCode(Item3),
                comparer.GetHashCode(Item4),
                comparer.GetHashCode(Item5),
                comparer.GetHashCode(Item6),
                comparer.GetHashCode(Item7));
        }
        /// <summary>
        /// Up to seven default-comparer calls run, and the chain returns at the first non-zero
        /// result.
        /// </summary>
        int IComparable.CompareTo(object obj)
        {
            var o = obj as EditableTuple<T1, T2, T3, T4, T5, T6, T7>;
            if (o.IsNull())
                return -1;
            var result = Comparer<T1>.Default.Compare(Item1, o.Item1);
            if (result != 0)
                return result;
            result = Comparer<T2>.Default.Compare(Item2, o.Item2);
            if (result != 0)
                return result;
            result = Comparer<T3>.Default.Compare(Item3, o.Item3);
            if (result != 0)
                return result;
            result = Comparer<T4>.Default.Compare(Item4, o.Item4);
            if (result != 0)
                return result;
            result = Comparer<T5>.Default.Compare(Item5, o.Item5);
            if (result != 0)
                return result;
            result = Comparer<T6>.Default.Compare(Item6, o.Item6);
            if (result != 0)
                return result;
            result = Comparer<T7>.Default.Compare(Item7, o.Item7);
            if (result != 0)
                return result;
            return 0;
        }
        int IStructuralComparable.CompareTo(object other, IComparer comparer)
        {
            var o = other as EditableTuple<T1, T2, T3, T4, T5, T6, T7>;
            if (o.IsNull())
                return -1;
            var result = comparer.Compare(Item1, o.Item1);
            if (result != 0)
                return result;
            result = comparer.Compare(Item2, o.Item2);
            if (result != 0)
                return result;
            result = comparer.Compare(Item3, o.Item3);
            if (result != 0)
                return result;
            result = comparer.Compare(Item4, o.Item4);
            if (result != 0)
                return result;
            result = comparer.Compare(Item5, o.Item5);
            if (result != 0)
                return result;
            result = comparer.Compare(Item6, o.Item6);
            if (result != 0)
                return result;
            result = comparer.Compare(Item7, o.Item7);
            if (result != 0)
                return result;
            return 0;
        }
    }
    /// <summary>
    /// Two-item variant; its comparison methods return the Item2 result directly instead of testing
    /// it for zero, which gives the same outcome as the longer chains.
    /// </summary>
    public class EditableTuple<T1, T2> : IEquatable<EditableTuple<T1, T2>>, IStructuralEquatable, IStructuralComparable, IComparable
    {
        public T1 Item1 { get; set; }
        public T2 Item2 { get; set; }
        public override bool Equals(object obj)
        {
            return Equals(obj as EditableTuple<T1, T2>);
        }
        public override int GetHashCode()
        {
            // Two-item hash over the raw values, kept consistent with the two Object.Equals checks
            // below.
            return IntHashAlgorithm.GetHashCode(Item1, Item2);
        }
        public bool Equals(EditableTuple<T1, T2> other)
        {
            if (other.IsNull())
                return false;
            return Object.Equals(Item1, other.Item1)
                && Object.Equals(Item2, other.Item2);
        }
        /// <summary>
        /// Structural equality over both items with the caller's comparer; a non-matching or null
        /// argument yields false before the comparer is used.
        /// </summary>
        bool IStructuralEquatable.Equals(object other, IEqualityComparer comparer)
        {
            var o = other as EditableTuple<T1, T2>;
            if (o.IsNull())
                return false;
            return comparer.Equals(Item1, o.Item1)
                && comparer.Equals(Item2, o.Item2);
        }
        int IStructuralEquatable.GetHashCode(IEqualityComparer comparer)
        {
            return IntHashAlgorithm.GetHashCode(
                comparer.GetHashCode(Item1),
                comparer.GetHashCode(Item2));
        }
        /// <summary>
        /// Example: (3, null) against (3, "x") ties on Item1 and returns a negative value, because
        /// Comparer&lt;T2&gt;.Default ranks null first.
        /// </summary>
        int IComparable.CompareTo(object obj)
        {
            var o = obj as EditableTuple<T1, T2>;
            if (o.IsNull())
                return -1;
            var result = Comparer<T1>.Default.Compare(Item1, o.Item1);
            if (result != 0)
                return result;
            result = Comparer<T2>.Default.Compare(Item2, o.Item2);
            return result;
        }
        /// <summary>
        /// Item2's comparer result is returned as is, so zero here means both items tied under the
        /// supplied comparer.
        /// </summary>
        int IStructuralComparable.CompareTo(object other, IComparer comparer)
        {
            var o = other as EditableTuple<T1, T2>;
            if (o.IsNull())
                return -1;
            var result = comparer.Compare(Item1, o.Item1);
            if (result != 0)
                return result;
            result = comparer.Compare(Item2, o.Item2);
            return result;
        }
    }
}
