/*
 * Turns a 32-bit command value into a CommandReference write by pairing it with the reference
 * already held by the proxied data, so only the command half changes.
 */
using System;
using LORLEVEX.Model.Core;
using LORLEVEX.Model.DPI.Node;
using LORLEVEX.Utilities;

namespace LORLEVEX.Model.DPI.ControlIo
{
  internal class CommandControlAdapter : ProxyWriteTranslator<UInt32, CommandReference>
  {
    public CommandControlAdapter(IDpiControlIoClass manager, IWritableData<CommandReference> proxiedWritableData)
      : base(proxiedWritableData.WriteSource)
    {
      this.m_manager = manager;
      this.m_proxied = proxiedWritableData;
    }

    /**<inheritdoc/>*/
    protected override Result TryCreateProxyValue(uint value, out CommandReference proxyValue)
    {
      // The proxied Data is read at call time, so the reference comes from the latest known value;
      // for example, command 5 over a stored reference of 100 gives (5, 100).
      proxyValue = new CommandReference(value, this.m_proxied.Data.Value.Reference);
      return Result.GetSuccessResult();
    }

    private IWritableData<CommandReference> m_proxied;

    private IDpiControlIoClass m_manager;
  }
}
