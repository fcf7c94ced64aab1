namespace ZalveLia.ObviFen
{
    using System;

    /// <summary>
    /// Marks the element lists that have a menu of their own, by element kind.
    /// </summary>
    public static class ObviFenMenuIds
    {
        public static class Iec61131
        {
            public static class Resource
            {
                /// <summary>The menu of the user/system variable list of a resource.</summary>
                [AttributeUsage(AttributeTargets.Property)]
                public sealed class UserSystemVariableListAttribute : Attribute
                {
                }
            }
        }
    }
}
