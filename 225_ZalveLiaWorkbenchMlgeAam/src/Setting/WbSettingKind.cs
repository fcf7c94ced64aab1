/*
 * Flags for setting kinds; Normal is zero, meaning neither Global nor Default.
 */
using System;

namespace ZalveLia.Workbench.Mlge.Aam.Setting
{
  [System.Flags]
  public enum WbSettingKind
  {
    Normal = 0x00,
    Global = 0x01,
    Default = 0x02
  }
}
