/*
 * Holds one fixed Guid, exposed as the error list provider identifier.
 */
using System;

namespace ZalveLia.MLConverter
{
  internal static class GuidList
  {
    public static readonly Guid ErrorListProviderGuid = new Guid("0BA8BB0D-D517-45ae-966C-864C536454F1");
  }
}
