/*
 * Accepts result text through one plain and one asynchronous-named entry point.
 */
namespace TorvaZa.FactoryTalk.FTAManager.View
{
	public interface IResultReporter
	{
		void AddResult(string resultText);
		void AddResultAsync(string resultText);
	}
}
