/*
 * Power-cycles ports, each given as a tuple of a port number and a Boolean flag; the outcome
 * returns as a Result.
 */
using LORLEVEX.Model.Core;
using LORLEVEX.Utilities;
using System;
using System.Collections.Generic;

namespace LORLEVEX.Model.DPI.DeviceInfo
{
  public interface IDpiPowerCycleAdapter : IReadable, IWritable<Boolean>
  {
    Result PowerCyclePorts(TaskToken token,
                           IEnumerable<Tuple<Byte, Boolean>> ports);
  }
}
