namespace ZalveLia.Workbench.Internal.Command
{
  /// <summary>
  /// Workbenchの各操作に対応するコマンドを実行します。
  /// </summary>
  public interface IWbCommandInvoker
  {
    /// <summary>
    ///  コマンドの操作を実行します。
    /// </summary>
    /// <param name="wbCommand">実行するコマンド。</param>
    void Do(IWbCommand wbCommand);

    /// <summary>
    /// 直前のコマンドを取り消し、取り消されたコマンドは再実行のリプレイリストに保存されます。
    /// </summary>
    void Undo();

    /// <summary>
    /// 取り消されたコマンドを再実行し、その後リプレイリストから削除します。
    /// </summary>
    void Redo();
  }
}
