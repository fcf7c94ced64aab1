/*
 * Freezable settings record with one flag, HideHidden, which can change only while unfrozen.
 * CloneUnfrozen copies the flag into an editable instance, and equality and hashing use only that
 * flag.
 */
using LORLEVEX.Model.Core;
using LORLEVEX.Utilities;
using System.Diagnostics;

namespace LORLEVEX.Model.DSI.Parameters
{
    public class ParametersCatalogData : FreezableBase
    {
        private bool m_hideHidden = false;

        public bool HideHidden
        {
            [DebuggerStepThrough]
            get
            {
                return m_hideHidden;
            }
            set
            {
                // The immutability check runs before the assignment.
                FailIfImmutable();
                m_hideHidden = value;
            }
        }

        public override IFreezable CloneUnfrozen()
        {
            return new ParametersCatalogData
            {
                HideHidden = HideHidden
            };
        }

        public override bool Equals(object obj)
        {
            var other = obj as ParametersCatalogData;
            // Null and objects of any other type compare unequal.
            if (other.IsNull())
            {
                return false;
            }

            return HideHidden == other.HideHidden;
        }

        public override int GetHashCode()
        {
            return IntHashAlgorithm.GetHashCode(HideHidden);
        }
    }
}
