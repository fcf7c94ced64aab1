using System.Runtime.InteropServices;
using ZalveLia.Acf.Control.Imperative;

namespace ZalveLia.Workbench.Internal.VariableSelector
{
  /// <summary>
  /// ワークベンチの変数セレクタを提供するインターフェースを表します。
  /// </summary>
  [Guid("3335CEF6-6E4D-49AA-8BA8-8F81F5A8F019")]
  public interface IWbVariableSelector : Workbench.Aam.IWbSelectionManager
  {
    /// <summary>
    /// ユーザーの選択を促す変数セレクタを表示します。
    /// </summary>
    /// <param name="arguments">変数セレクタの動作に影響を与える引数。</param>
    /// <returns>選択された変数。</returns>
    IAcfVariableAccess ShowVariableSelector(IWbVariableSelectorArguments arguments);

    /// <summary>
    /// 対象になる項目(<see cref="ZalveLia.Acf.IAcfElement"/>)の変数セレクタの引数を作成します。
    /// </summary>
    /// <param name="context">引数の元となるAcfの項目。</param>
    /// <returns>変数セレクタの引数。</returns>
    IWbVariableSelectorArguments CreateVariableSelectorArguments(ZalveLia.Acf.IAcfElement context);
  }

  /// <summary>
  /// ワークベンチの変数セレクタを表示するための引数を保持するインターフェースを表わします。
  /// </summary>
  public interface IWbVariableSelectorArguments
  {
    /// <summary>
    /// 変数セレクタを開く際に、変数セレクタのプロジェクトおよびモジュールのコンテキストの決定に使用される<see cref="ZalveLia.Acf.IAcfElement"/>を取得します。
    /// </summary>
    ZalveLia.Acf.IAcfElement Context { get; }

    /// <summary>
    /// 表示が可能な<see cref="ZalveLia.Workbench.Aam.Dictionary.WbVisibleGridType"/>を設定または取得します。
    /// </summary>
    ZalveLia.Workbench.Aam.Dictionary.WbVisibleGridType GridsToShow { get; set; }

    /// <summary>
    /// 表示可能なデータ型を表す<see cref="ZalveLia.Acf.Control.IAcfDataType"/>型のリストを取得します。
    /// </summary>
    System.Collections.Generic.IList<ZalveLia.Acf.Control.IAcfDataType> DataTypesToShow { get; }

    /// <summary>
    /// 変数セレクタに初期状態で選択されて表示する変数を<see cref="ZalveLia.Acf.Control.Imperative.IAcfVariableAccess"/>を取得または設定します。
    /// </summary>
    ZalveLia.Acf.Control.Imperative.IAcfVariableAccess VariableToInitiallySelect { get; set; }
  }
}
