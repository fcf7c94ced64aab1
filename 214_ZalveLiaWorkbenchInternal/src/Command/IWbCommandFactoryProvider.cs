namespace ZalveLia.Workbench.Internal.Command
{
  /// <summary>
  /// Workbenchの各操作に対応するコマンドを生成するコマンドファクトリを提供します。
  /// </summary>
  public interface IWbCommandFactoryProvider
  {
    #region プロパティ
    /// <summary>
    /// 現在サポートされているコマンド ファクトリを取得します。
    /// </summary>
    IWbCommandFactory CommandFactory { get; }
    #endregion
  }
}
