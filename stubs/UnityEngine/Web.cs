// Stand-in for Unity's web classes (UnityEngine.WWW, WWWForm, UnityEngine.Networking.UnityWebRequest) over one shared HttpClient; the harness's ServerBase (STANDIN_SERVER for the start) redirects every request.
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using StandIn;

namespace UnityEngine
{
	public sealed class WWWForm
	{
		readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();

		public void AddField(string fieldName, string value)
		{
			fields.Add(new KeyValuePair<string, string>(fieldName, value));
		}

		public void AddField(string fieldName, int i)
		{
			AddField(fieldName, i.ToString());
		}

		public byte[] data
		{
			get
			{
				var parts = fields.ConvertAll(f => WebUtility.UrlEncode(f.Key) + "=" + WebUtility.UrlEncode(f.Value ?? ""));
				return Encoding.UTF8.GetBytes(string.Join("&", parts));
			}
		}

		public Dictionary<string, string> headers => new Dictionary<string, string> { ["Content-Type"] = "application/x-www-form-urlencoded" };
	}

	public sealed class WWW : CustomYieldInstruction
	{
		readonly WebCall call;

		public WWW(string url)
		{
			call = WebCall.Start(url, "GET", null, null);
		}

		public string error => call.done ? call.error : null;
		public byte[] bytes => call.done && call.body != null ? call.body : new byte[0];
		public string text => Encoding.UTF8.GetString(bytes);
		public override bool keepWaiting => !call.done;

		public static string EscapeURL(string s)
		{
			return Uri.EscapeDataString(s).Replace("%20", "+");
		}

		public static string UnEscapeURL(string s)
		{
			return Uri.UnescapeDataString(s.Replace('+', ' '));
		}
	}
}

namespace UnityEngine.Networking
{
	public class DownloadHandler
	{
		internal byte[] bytes;

		public string text => bytes == null ? "" : Encoding.UTF8.GetString(bytes);
	}

	public sealed class UnityWebRequest : IDisposable
	{
		readonly string url, method;
		Dictionary<string, string> headers;
		byte[] body;
		WebCall call;

		UnityWebRequest(string url, string method)
		{
			this.url = url;
			this.method = method;
		}

		public DownloadHandler downloadHandler { get; } = new DownloadHandler();
		public bool isDone => call != null && call.done;
		public string error => isDone ? call.error : null;
		public bool isNetworkError => isDone && call.error != null && call.code == 0;
		public bool isHttpError => isDone && call.code >= 400;

		public static UnityWebRequest Get(string uri)
		{
			return new UnityWebRequest(uri, "GET");
		}

		public static UnityWebRequest Post(string uri, WWWForm formData)
		{
			return new UnityWebRequest(uri, "POST") { body = formData.data, headers = formData.headers };
		}

		public AsyncOperation SendWebRequest()
		{
			var op = new AsyncOperation();
			call = WebCall.Start(url, method, body, headers);
			call.onDone = () =>
			{
				// On an HTTP error the response body is dropped here, so downloadHandler.text is
				// empty; Unity keeps the server's body in the download handler.
				downloadHandler.bytes = call.error == null ? call.body : null;
				op.done = true;
			};
			return op;
		}

		public void Dispose()
		{
		}
	}
}

namespace StandIn
{
	sealed class WebCall
	{
		static readonly HttpClient client = new HttpClient { Timeout = Timeout.InfiniteTimeSpan };
		internal Task task;
		internal bool done;
		internal long code;
		internal byte[] body;
		internal string error;
		internal Action onDone;
		long taskCode;
		byte[] taskBody;
		string taskError;

		internal static string Redirect(string url)
		{
			string b = Engine.ServerBase;
			int scheme = url.IndexOf("://", StringComparison.Ordinal);
			if (string.IsNullOrEmpty(b) || scheme < 0)
				return url;
			int rest = url.IndexOfAny(new[] { '/', '?' }, scheme + 3);
			// Every URL with a scheme goes to ServerBase here: scheme and host are replaced, path
			// and query are kept, and a URL with neither becomes the base plus "/"; Unity sends
			// the request to the URL as given.
			return b.TrimEnd('/') + (rest < 0 ? "/" : url.Substring(rest));
		}

		internal static WebCall Start(string url, string method, byte[] body, Dictionary<string, string> headers)
		{
			var c = new WebCall();
			string target = Redirect(url);
			c.task = Task.Run(async () =>
			{
				try
				{
					using var req = new HttpRequestMessage(new HttpMethod(method), target);
					if (body != null)
						req.Content = new ByteArrayContent(body);
					foreach (var h in headers ?? new Dictionary<string, string>())
						if (!req.Headers.TryAddWithoutValidation(h.Key, h.Value) && req.Content != null)
							req.Content.Headers.TryAddWithoutValidation(h.Key, h.Value);
					// A request gives up after 60 seconds here; UnityWebRequest has no timeout
					// unless one is set.
					using var cts = new CancellationTokenSource(TimeSpan.FromSeconds(60));
					using var resp = await client.SendAsync(req, cts.Token);
					c.taskCode = (long)resp.StatusCode;
					var data = await resp.Content.ReadAsByteArrayAsync(cts.Token);
					if (resp.IsSuccessStatusCode)
						c.taskBody = data;
					else
						c.taskError = "HTTP/1.1 " + (int)resp.StatusCode + " " + resp.ReasonPhrase;
				}
				catch (Exception e)
				{
					c.taskError = e is OperationCanceledException ? "Request timeout" : "Cannot connect to destination host";
				}
			});
			lock (Engine.web)
				Engine.web.Add(c);
			return c;
		}

		internal void Complete()
		{
			code = taskCode;
			body = taskBody;
			error = taskError;
			done = true;
			onDone?.Invoke();
		}
	}
}
