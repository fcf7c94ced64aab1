namespace ZalveLia.Workbench.Internal.Core
{
  /// <summary>
  /// <see cref="IWbProgressDialog"/>に関連するイベント引数です。
  /// </summary>
  public class CancelableOperationEventArgs : System.EventArgs
  {
    #region コンストラクタ
    /// <summary>
    /// インスタンスを初期化します。
    /// </summary>
    /// <param name="isCanceled">操作のキャンセル状態を示す値。</param>
    public CancelableOperationEventArgs(bool isCanceled)
    {
      // The setter is internal, so only this assembly can change the state after construction;
      // handlers elsewhere only read it.
      this.IsCanceled = isCanceled;
    }
    #endregion

    #region プロパティ
    /// <summary>
    /// 操作のキャンセル状態を取得します。
    /// </summary>
    public bool IsCanceled { get; internal set; }
    #endregion
  }
}
