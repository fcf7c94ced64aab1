using System.Collections.Generic;
using ZalveLia.Acf;
using ZalveLia.Workbench.Aam.Dictionary;

namespace ZalveLia.Workbench.Internal.Dictionary
{
  /// <summary>
  /// アクティブなデータ  グリッドの表示オプション（列の非表示パラメーター）を保持します。
  /// </summary>
  public interface IWbGridOptionsProvider2 : IWbGridOptionsProvider, IAcfPart
  {
    /// <summary>
    /// 指定したグリッドの種類でデフォルトで非表示にする列のリストを取得します。
    /// </summary>
    /// <param name="gridType">Instance generic <see cref="WbGridType"/>を取得するためのグリッドタイプを指定します。</param>
    /// <returns>非表示の列名を含む文字列の要素のIEnumerableコレクション。</returns>
    IEnumerable<string> GetDefaultHiddenListOfColumns(WbGridType gridType);
  }
}
