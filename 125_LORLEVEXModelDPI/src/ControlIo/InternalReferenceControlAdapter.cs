/*
 * Turns an Int32Float reference write into a CommandReference write that keeps the proxied data's
 * current command and replaces only the reference.
 */
using LORLEVEX.Model.Core;
using LORLEVEX.Model.DPI.Node;
using LORLEVEX.Utilities;

namespace LORLEVEX.Model.DPI.ControlIo
{
  internal class InternalReferenceControlAdapter : ProxyWriteTranslator<Int32Float, CommandReference>
  {
    public InternalReferenceControlAdapter(IWritableData<CommandReference> proxiedWritableData)
      : base(proxiedWritableData.WriteSource)
    {
      this.m_proxied = proxiedWritableData;
    }

    /**<inheritdoc/>*/
    protected override Result TryCreateProxyValue(Int32Float value, out CommandReference proxyValue)
    {
      // The reference is taken from the value's UInt32 view.
      proxyValue = new CommandReference(this.m_proxied.Data.Value.Command, value.UInt32);
      return Result.GetSuccessResult();
    }

    private IWritableData<CommandReference> m_proxied;
  }
}
