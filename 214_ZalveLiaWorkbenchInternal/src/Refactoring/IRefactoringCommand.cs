using System.Collections.Generic;

namespace ZalveLia.Workbench.Internal.Refactoring
{
  /// <summary>
  /// リファクタリング コマンドを表します。
  /// </summary>
  public interface IRefactoringCommand
  {
    /// <summary>
    /// コマンドのコンテキストメニュー名称を取得します。
    /// </summary>
    string Instruction { get; }

    /// <summary>
    /// コマンドの説明を取得します。
    /// </summary>
    string Description { get; }

    /// <summary>
    /// リファクタリング コマンドに指定が必要な引数を設定または取得します。
    /// </summary>
    object Context { get; set; }

    /// <summary>
    /// リファクタリング コマンドの操作に影響を受ける<see cref="ZalveLia.Acf.IAcfSymbolicElement"/>のリストを取得します。
    /// </summary>
    /// <returns>影響を受ける<see cref="ZalveLia.Acf.IAcfSymbolicElement"/>の列挙子。</returns>
    IEnumerable<ZalveLia.Acf.IAcfSymbolicElement> GetListOfAffectedElements();

    /// <summary>
    /// リファクタリングを実行します。
    /// </summary>
    /// <param name="selectedElements">リファクタリングの操作の対象となる<see cref="ZalveLia.Acf.IAcfSymbolicElement"/>の列挙子。
    /// 操作対象が指定無しの場合は <see langword="null"/>。</param>
    /// <returns>リファクタリングの影響の要約</returns>
    IEnumerable<IWbRefactoringResult> Execute(IEnumerable<ZalveLia.Acf.IAcfSymbolicElement> selectedElements);

    #region プロパティ
    /// <summary>
    /// リファクタリング コマンドに指定されるヘルプコンテキストを設定または取得します。
    /// </summary>
    string HelpContext { get; set; }
    #endregion
  }

  /// <summary>
  /// リファクタリングの影響を表します。
  /// </summary>
  public interface IWbRefactoringResult
  {
    /// <summary>
    /// リファクタリングの影響を受けた項目を取得します。
    /// </summary>
    ZalveLia.Acf.IAcfSymbolicElement Source { get; }

    /// <summary>
    /// 影響を受けた項目の要約を取得します。
    /// </summary>
    string Message { get; }
  }
}
