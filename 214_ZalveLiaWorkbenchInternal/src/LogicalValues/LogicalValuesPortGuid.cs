using System;

namespace ZalveLia.Workbench.Internal.LogicalValues
{
  /// <summary>
  /// ポートのID(GUID)を表します。
  /// </summary>
  public sealed class LogicalValuesPortGuid
  {
    #region 静的メンバー
    #region フィールド
    /// <summary>
    /// 論理値ポート GUID文字列 ("78e6c15d-7493-4626-bd25-efa50e79bd82")
    /// </summary>
    public const string ServiceGuidString = "78e6c15d-7493-4626-bd25-efa50e79bd82";

    /// <summary>
    /// 論理値ポート GUID ("78e6c15d-7493-4626-bd25-efa50e79bd82")
    /// </summary>
    public static readonly Guid ServiceGuid = new Guid(ServiceGuidString);
    #endregion

    #region コンストラクタ
    /// <summary>
    /// <see cref="LogicalValuesPortGuid"/> クラスのインスタンスを初期化します。
    /// </summary>
    private LogicalValuesPortGuid()
    {
    }
    #endregion
    #endregion
  }
}
