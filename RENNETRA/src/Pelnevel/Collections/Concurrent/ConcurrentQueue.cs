namespace Pelnevel.Collections.Concurrent
{
	/// <summary>
	/// Thread-safe FIFO queue; the framework's own queue under the name the code uses.
	/// </summary>
	public class ConcurrentQueue<T> : System.Collections.Concurrent.ConcurrentQueue<T>
	{
	}
}
