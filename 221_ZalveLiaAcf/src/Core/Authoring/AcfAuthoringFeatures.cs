/*
 * Exposes five fixed Guid identifiers: adding, removing or editing a tag, and adding or removing a
 * tag reference; being static readonly, each is created once and shared by all callers.
 */
using System;

namespace ZalveLia.Acf.Core.Authoring
{
    public class AcfAuthoringFeatures
    {
        #region Fields

        public static readonly Guid AddTag = new Guid("E857817F-B560-4000-B240-A28EF9E3D0FE");
        public static readonly Guid RemoveTag = new Guid("94CDEEA5-0551-4067-BBF0-7AE91D2005E3");
        public static readonly Guid EditTag = new Guid("F7F14D09-5C98-4665-A5C2-44F2E0631CA0");
        public static readonly Guid AddTagReference = new Guid("8835309F-9283-46EB-8667-690F445B533A");
        public static readonly Guid RemoveTagReference = new Guid("E0BA6087-2F16-4AB6-9407-F8E1A45AD937");

        #endregion Fields
    }
}
