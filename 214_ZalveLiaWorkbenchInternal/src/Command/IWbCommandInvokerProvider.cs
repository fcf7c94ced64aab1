namespace ZalveLia.Workbench.Internal.Command
{
	/// <summary>
	/// Workbenchの各操作に対応するコマンドを実行するインターフェースを提供します。
	/// </summary>
	public interface IWbCommandInvokerProvider
	{
		#region プロパティ
		/// <summary>
		/// 現在サポートされているコマンドインターフェースを取得します。
		/// </summary>
		IWbCommandInvoker CommandInvoker { get; }
		#endregion
	}
}
