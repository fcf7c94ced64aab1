/*
 * Converts a scaled double reference into a CommandReference write, using the current reference
 * feedback data to produce the internal reference while keeping the proxied command unchanged.
 */
using LORLEVEX.Model.Core;
using LORLEVEX.Model.DPI.Node;
using LORLEVEX.Utilities;

namespace LORLEVEX.Model.DPI.ControlIo
{
  internal class ScaledReferenceControlAdapter : ProxyWriteTranslator<double, CommandReference>
  {
    public ScaledReferenceControlAdapter(IDpiControlIoClass manager, IWritableData<CommandReference> proxiedWritableData)
      : base(proxiedWritableData.WriteSource)
    {
      this.m_manager = manager;
      this.m_proxied = proxiedWritableData;
    }

    /**<inheritdoc/>*/
    protected override Result TryCreateProxyValue(double value, out CommandReference proxyValue)
    {
      Result result;

      Datum<Int32Float> refValue;
      // The scaled value is wrapped with empty text and DateTime.MinValue before conversion by the
      // feedback data.
      result = this.m_manager.ReferenceFeedback.Data.Value.TryGetReferenceInternal(new Datum<double>(value, string.Empty, System.DateTime.MinValue), out refValue);
      if (!result.IsSuccess())
      {
        // When the conversion fails, its error result is passed on and proxyValue is left at its
        // default.
        proxyValue = default(CommandReference);
        return result;
      }

      // The converted value's UInt32 view becomes the new reference.
      proxyValue = new CommandReference(this.m_proxied.Data.Value.Command, refValue.Value.UInt32);
      return Result.GetSuccessResult();
    }

    private IWritableData<CommandReference> m_proxied;

    private IDpiControlIoClass m_manager;
  }
}
