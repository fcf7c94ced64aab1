using System;

namespace ZalveLia.Workbench.Internal.Command
{
  /// <summary>
  /// Workbenchの各操作に対応するコマンドを生成します。
  /// </summary>
  public interface IWbCommandFactory
  {
    #region メソッド
    /// <summary>
    /// 新規コマンドを作成します。
    /// </summary>
    /// <param name="cmdType">作成するコマンドを表す <see cref="Type"/>。</param>
    /// <returns>作成したコマンドを表す<see cref="IWbCommand"/>。</returns>
    IWbCommand CreateCommand(Type cmdType);
    #endregion
  }
}
