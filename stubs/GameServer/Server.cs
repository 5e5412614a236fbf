// Part of the stand-in for the game's server: the listener on 127.0.0.1, its state and the reply envelope.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Threading;
using System.Web;

namespace GameServer
{
	public partial class Server : IDisposable
	{
		public JsonObject Master { get; }
		public JsonArray Areas { get; }
		public JsonArray Guilds { get; }
		public JsonObject Player { get; }
		public JsonObject StarterBundles { get; }
		public List<string> ErrorLogs { get; } = new List<string>();
		public List<string> Requests { get; } = new List<string>();

		readonly object sync = new object();
		readonly Dictionary<string, Func<Request, string>> routes;
		HttpListener listener;

		public Server()
		{
			Master = Load("master.json").AsObject();
			Areas = Load("areas.json").AsArray();
			Guilds = Load("guilds.json").AsArray();
			Player = Load("player.json").AsObject();
			StarterBundles = Load("bundles.json").AsObject();
			foreach (JsonObject g in Guilds)
			{
				Sync(g);
			}
			routes = new Dictionary<string, Func<Request, string>>();
			foreach (System.Reflection.MethodInfo m in GetType().GetMethods(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic))
			{
				if (m.Name.EndsWith("Routes") && m.ReturnType == routes.GetType())
				{
					foreach (KeyValuePair<string, Func<Request, string>> r in (Dictionary<string, Func<Request, string>>)m.Invoke(this, null))
					{
						routes.Add(r.Key, r.Value);
					}
				}
			}
		}

		static JsonNode Load(string name)
		{
			using Stream s = typeof(Server).Assembly.GetManifestResourceStream(name);
			return JsonNode.Parse(s, null, new JsonDocumentOptions { CommentHandling = JsonCommentHandling.Skip });
		}

		public string Start()
		{
			for (int i = 0; ; i++)
			{
				int p = FreePort();
				HttpListener l = new HttpListener();
				l.Prefixes.Add("http://127.0.0.1:" + p + "/");
				try
				{
					l.Start();
				}
				catch (HttpListenerException) when (i < 5)
				{
					l.Close();
					continue;
				}
				listener = l;
				new Thread(() => Loop(l)) { IsBackground = true }.Start();
				return "http://127.0.0.1:" + p;
			}
		}

		static int FreePort()
		{
			TcpListener t = new TcpListener(IPAddress.Loopback, 0);
			t.Start();
			int p = ((IPEndPoint)t.LocalEndpoint).Port;
			t.Stop();
			return p;
		}

		public void Dispose()
		{
			listener?.Close();
			listener = null;
		}

		void Loop(HttpListener l)
		{
			while (true)
			{
				HttpListenerContext c;
				try
				{
					c = l.GetContext();
				}
				catch (Exception)
				{
					return;
				}
				ThreadPool.QueueUserWorkItem(_ => Handle(c));
			}
		}

		void Handle(HttpListenerContext c)
		{
			try
			{
				if (!routes.TryGetValue(c.Request.Url.Segments.Last().Trim('/'), out Func<Request, string> route))
				{
					c.Response.StatusCode = 404;
					return;
				}
				NameValueCollection form = null;
				if (c.Request.HasEntityBody)
				{
					using StreamReader r = new StreamReader(c.Request.InputStream, Encoding.UTF8);
					form = HttpUtility.ParseQueryString(r.ReadToEnd());
				}
				string body;
				try
				{
					lock (sync)
					{
						Requests.Add(c.Request.Url.Segments.Last());
						body = route(new Request(HttpUtility.ParseQueryString(c.Request.Url.Query), form));
					}
				}
				catch (Exception e)
				{
					body = Escape(new JsonObject { ["code"] = 2, ["msg"] = e.Message });
				}
				byte[] bytes = Encoding.ASCII.GetBytes(body);
				c.Response.ContentType = "text/plain; charset=utf-8";
				c.Response.ContentLength64 = bytes.Length;
				c.Response.OutputStream.Write(bytes);
			}
			catch (Exception)
			{
			}
			finally
			{
				c.Response.Close();
			}
		}

		static string Escape(JsonNode envelope) => Uri.EscapeDataString(envelope.ToJsonString());

		static string Ok(JsonNode datas, string key = "datas") => Escape(new JsonObject { ["code"] = 1, [key] = datas?.DeepClone() });

		static string Zipped(JsonNode datas)
		{
			MemoryStream ms = new MemoryStream();
			using (GZipStream gz = new GZipStream(ms, CompressionLevel.Optimal, true))
			{
				gz.Write(Encoding.ASCII.GetBytes(new JsonObject { ["code"] = 1, ["datas"] = datas.DeepClone() }.ToJsonString()));
			}
			return Uri.EscapeDataString(Convert.ToBase64String(ms.ToArray()));
		}

		class Fail : Exception
		{
			public Fail(string message) : base(message)
			{
			}
		}

		class Request
		{
			readonly NameValueCollection query, form;

			public Request(NameValueCollection query, NameValueCollection form)
			{
				this.query = query;
				this.form = form;
			}

			public int Int(string key) => int.TryParse(query[key], out int v) ? v : throw new Fail("bad parameter " + key);

			public string Text(string key) => query[key];

			public string Field(string key, bool required = true)
			{
				string v = form?[key];
				if (v == null)
				{
					return required ? throw new Fail("missing field " + key) : null;
				}
				return Uri.UnescapeDataString(v.Replace('+', ' '));
			}

			public JsonObject Json(string key) => JsonNode.Parse(Field(key)) as JsonObject ?? throw new Fail("bad field " + key);
		}
	}
}
