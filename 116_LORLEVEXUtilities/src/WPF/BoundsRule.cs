/*
 * A validation rule that stores one bound for a named property: a Bounds kind plus a limit of type
 * T. GetBoundsRuleLimit finds these rules by name, by T and by kind.
 */
using System;

namespace LORLEVEX.Utilities.WPF
{
    public class BoundsRule<T> : AbstractValidationRule
    {
        readonly Bounds m_boundsType;
        readonly T m_boundsLimit;

        public BoundsRule(string propertyName, Bounds boundsType, 
            T boundsLimit, ValidationSource sourceLayer = ValidationSource.DataLayer) : 
                base(propertyName, sourceLayer)
        {
            m_boundsType = boundsType;
            m_boundsLimit = boundsLimit;
        }

        public Bounds Type
        {
            get
            {
                return this.m_boundsType;
            }
        }

        public T Limit
        {
            get
            {
                return this.m_boundsLimit;
            }
        }
    }
}
