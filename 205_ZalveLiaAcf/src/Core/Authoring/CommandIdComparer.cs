/*
 * Orders CommandID values by command-group Guid first and then by numeric ID, so IDs from one
 * group sort next to each other.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Design;

namespace ZalveLia.Acf.Core.Authoring
{
  internal class CommandIdComparer : IComparer<CommandID>
  {
    #region IComparer<CommandID> Members

    public int Compare(CommandID x, CommandID y)
    {
      int compare = x.Guid.CompareTo(y.Guid);
      if (compare != 0)
        return compare;
      return (x.ID).CompareTo(y.ID);
    }

    #endregion
  }
}
