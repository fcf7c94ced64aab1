using System;

namespace ZalveLia.Utility
{
    /// <summary>
    /// Marks a parameter, field or return value that must never be null (a code-analysis hint; no run-time check).
    /// </summary>
    [AttributeUsage(AttributeTargets.Parameter | AttributeTargets.Field | AttributeTargets.Property | AttributeTargets.Method | AttributeTargets.ReturnValue)]
    public sealed class NotNullAttribute : Attribute
    {
    }
}
