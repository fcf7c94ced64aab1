/*
 * Flags for setting status; only None, which is zero, is defined.
 */
using System;

namespace ZalveLia.Workbench.Mlge.Aam.Setting
{
  [System.Flags]
  public enum WbSettingStatus
  {
    None = 0x00
  }
}
