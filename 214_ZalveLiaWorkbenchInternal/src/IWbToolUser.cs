using System;
using System.Collections.Generic;
using ZalveLia.Acf.Core.Authoring;

namespace ZalveLia.Workbench.Internal
{
  /// <summary>
  /// Workbenchツールのユーザーを表します。
  /// </summary>
  public interface IWbToolUser
  {
    /// <summary>
    /// Workbenchのツールボックスで項目がダブルクリックされたときに呼び出されます。
    /// </summary>
    /// <param name="clickObject">ダブルクリックされていた項目を表す<see cref="Object"/>。</param>
    void OnToolDoubleClick(object clickObject);

    /// <summary>
    /// 使用可能なステンシルのコレクションを取得します。
    /// </summary>
    /// <returns><see cref="IAcfStencilPart"/> 型の列挙子。</returns>
    IEnumerable<IAcfStencilPart> GetAvailableStencilParts();

    /// <summary>
    /// ステンシルがサポートされているかどうかを判断します。
    /// </summary>
    /// <param name="stencil">判定対象のステンシル。</param>
    /// <returns>サポートされていれば<see langword="true"/>、それ以外は<see langword="false"/>。</returns>
    /// <seealso cref="GetAvailableStencilParts"/>
    bool IsSupported(IAcfStencilPart stencil);
  }
}
