// Stand-in for the engine's WWW and WWWForm: a real HTTP GET through HttpClient that a coroutine can wait on, then dispose.
using System.Collections.Generic;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
	/// <summary>Starts the request at once; a coroutine that yields it resumes on the next frame with the answer in.</summary>
	public partial class WWW : CustomYieldInstruction, System.IDisposable
	{
		static readonly HttpClient Client = new HttpClient { Timeout = System.TimeSpan.FromSeconds(30) };
		readonly Task<byte[]> _Task;

		public WWW(string url) => _Task = Task.Run(() => Get(url));

		static async Task<byte[]> Get(string url)
		{
			using HttpResponseMessage r = await Client.GetAsync(url);
			r.EnsureSuccessStatusCode();
			return await r.Content.ReadAsByteArrayAsync();
		}

		/// <summary>Waits for the answer (or the client's time-out), so that no run depends on the network's pace.</summary>
		public override bool keepWaiting => !((System.IAsyncResult)_Task).AsyncWaitHandle.WaitOne();

		/// <summary>The answer's body, or empty when the request failed or is not done.</summary>
		public string text => _Task.IsCompletedSuccessfully ? Encoding.UTF8.GetString(_Task.Result) : "";

		/// <summary>Frees the finished request; one still running is left to finish.</summary>
		public void Dispose() { if (_Task.IsCompleted) _Task.Dispose(); }
	}

	/// <summary>Form fields for a post; a services stand-in that sends one reads them.</summary>
	public partial class WWWForm
	{
		internal readonly Dictionary<string, object> Fields = new Dictionary<string, object>();
		public void AddField(string name, string value) => Fields[name] = value;
		public void AddBinaryData(string name, byte[] data, string fileName) => Fields[name] = data;
	}
}
