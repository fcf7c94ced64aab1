/*
 * Immutable record of one service operation, passed in arrays to Framework.initializeProxy and
 * ClientProxy.open; its readonly fields are set only by the constructor.
 */
using System;
using Google.ProtocolBuffers;

namespace Fenlevio.ServiceFramework.Messaging
{
  /// <summary>
  /// Describes a service method.
  /// </summary>
  public struct ServiceMethod
  {
    public readonly string name;
    public readonly int index;
    public readonly string callPattern;
    public readonly IMessage messagePrototype;
    public readonly ExceptionFactory exceptionFactory;

    /// <summary>
    /// Arguments come in a different order from the fields: index first, then name.
    /// </summary>
    public ServiceMethod(int index, String name, string callPattern, IMessage messagePrototype, ExceptionFactory exceptionFactory)
    {
      this.name = name;
      this.index = index;
      this.callPattern = callPattern;
      this.messagePrototype = messagePrototype;
      this.exceptionFactory = exceptionFactory;
    }
  }
}
