using System;

namespace ZalveLia.Acf.Core.Rights
{
    /// <summary>
    /// Built by combining two <see cref="IAcfId"/>s.
    /// Unlike an array, it combines two <see cref="IAcfId"/>s at an object level.
    /// This allows the <see cref="Id1"/> and <see cref="Id2"/> to themselves be <see cref="CombinedId"/>s.
    /// Thus, you can build arbitrarily complicated <see cref="IAcfId"/>s.
    /// </summary>
    public class CombinedId : IAcfId
    {
        public IAcfId Id1 { get; private set; }
        public IAcfId Id2 { get; private set; }

        /// <summary>
        /// Initialize to two id instances. Make sure neither is null!
        /// </summary>
        /// <param name="id1"></param>
        /// <param name="id2"></param>
        public CombinedId(IAcfId id1, IAcfId id2)
        {
            // Neither part is checked for null; hashing, equality and printing dereference both.
            Id1 = id1;
            Id2 = id2;
        }

        #region IAcfId Members

        /// <summary>
        /// Throws NotImplimentedException
        /// </summary>
        /// <returns></returns>
        public long ToInt64()
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Throws NotImplimentedException
        /// </summary>
        /// <returns></returns>
		public string Serialize()
		{
			throw new NotImplementedException();
		}
        #endregion

        #region Object overrides
        /// <summary>
        /// XORs the Id1's hash code with Id2's hash code.
        /// </summary>
        /// <returns></returns>
        public override int GetHashCode()
        {
            // XOR is symmetric, so swapped halves share a hash code even though Equals treats them
            // as different.
            return Id1.GetHashCode() ^ Id2.GetHashCode();
        }

        /// <summary>
        /// Returns true if obj is a CombinedId whose Id1 and Id2 are equal to
        /// this instance's Id1 and Id2.
        /// Equality of the halves is determined by <see cref="IAcfId"/>.<see cref="object.Equals(object)"/>.
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public override bool Equals(object obj)
        {
            bool equal = false;
            var cid = obj as CombinedId;
            if (cid != null)
            {
                // Order matters: Id1 is matched with Id1 and Id2 with Id2.
                equal = Id1.Equals(cid.Id1) && Id2.Equals(cid.Id2);
            }
            return equal;
        }

        /// <summary>
        /// Returns id1 printable string + " + " + id2 printable string.
        /// </summary>
        /// <returns>A printable string.</returns>
        public override string ToString()
        {
            // A null half prints as an empty string here.
            return Id1 + " + " + Id2;
        }
        #endregion

        #region Operator overloads.
        /// <summary>
        /// Equality.
        /// </summary>
        /// <param name="a"></param>
        /// <param name="b"></param>
        /// <returns></returns>
        public static bool operator ==(CombinedId a, CombinedId b)
        {
            bool equal = false;
            object objA = a;
            object objB = b;
            if (objA == null && objB == null)
            {
                equal = true;
            }
            else if (objA != null && objB != null)
            {
                    equal = a.Equals(b);
            }
            return equal;
        }

        /// <summary>
        /// NotEqual.
        /// </summary>
        /// <param name="a"></param>
        /// <param name="b"></param>
        /// <returns></returns>
        public static bool operator !=(CombinedId a, CombinedId b)
        {
            return !(a == b);
        }
        #endregion

    }
}
