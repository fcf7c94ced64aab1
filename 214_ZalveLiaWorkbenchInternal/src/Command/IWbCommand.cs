namespace ZalveLia.Workbench.Internal.Command
{
  /// <summary>
  /// Workbenchの各操作に対応するコマンドのインターフェースを表します。
  /// </summary>
  public interface IWbCommand
  {
    /// <summary>
    /// 操作を実行します。
    /// </summary>
    void Execute();

    /// <summary>
    /// 操作を取り消します。
    /// </summary>
    void Reverse();
  }
}
