namespace Ccw.Simulator.Interface
{
	public interface IInterfaceFileManager
	{
		void StopRefreshThread();
		bool IsFault { get; }
	}
}
