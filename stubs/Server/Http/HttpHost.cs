// Stand-in for the game's HTTP API server: HttpListener on 127.0.0.1, turning each request into an
// ApiRequest (query string + JSON or form body) and answering it through the Router under State.Lock.
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Text.Json;
using System.Threading.Tasks;

namespace RENNETRA.Server
{
	public class HttpHost
	{
		private readonly StandInServer server;
		private HttpListener listener;

		public HttpHost(StandInServer server)
		{
			this.server = server;
		}

		public void Start(int port)
		{
			listener = new HttpListener();
			listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
			listener.Start();
			Task.Run(AcceptLoop);
		}

		public void Stop()
		{
			try { listener?.Close(); } catch (Exception) { }
			listener = null;
		}

		private async Task AcceptLoop()
		{
			HttpListener l = listener;
			while (l != null && l.IsListening)
			{
				HttpListenerContext context;
				try
				{
					context = await l.GetContextAsync();
				}
				catch (Exception)
				{
					return;
				}
				_ = Task.Run(() => Handle(context));
			}
		}

		private void Handle(HttpListenerContext context)
		{
			ApiReply reply;
			try
			{
				ApiRequest req = Read(context.Request);
				lock (server.State.Lock)
				{
					reply = server.Router.Dispatch(req);
				}
				if (server.Verbose)
				{
					Console.WriteLine("[HTTP] " + req.Method + " " + req.Path + " -> " + reply.Status);
				}
			}
			catch (ApiError e)
			{
				reply = ApiReply.Fail(e.Code, e.Message);
			}
			catch (Exception e)
			{
				Console.WriteLine("[HTTP] error: " + e);
				reply = ApiReply.Fail(400, e.Message, 500);
			}
			try
			{
				HttpListenerResponse response = context.Response;
				response.StatusCode = reply.Status;
				response.ContentType = reply.ContentType;
				response.ContentLength64 = reply.Body.Length;
				response.OutputStream.Write(reply.Body, 0, reply.Body.Length);
				response.Close();
			}
			catch (Exception)
			{
			}
		}

		private ApiRequest Read(HttpListenerRequest request)
		{
			var req = new ApiRequest
			{
				Method = request.HttpMethod.ToUpperInvariant(),
				Path = request.Url.AbsolutePath,
				State = server.State,
				Server = server
			};
			ReadForm(request.Url.Query, req);
			if (request.HasEntityBody)
			{
				string body;
				using (var reader = new StreamReader(request.InputStream, Encoding.UTF8))
				{
					body = reader.ReadToEnd();
				}
				string trimmed = body.TrimStart();
				if (trimmed.StartsWith("{"))
				{
					ReadJson(trimmed, req);
				}
				else
				{
					ReadForm(body, req);
				}
			}
			return req;
		}

		private static void ReadForm(string text, ApiRequest req)
		{
			if (string.IsNullOrEmpty(text))
			{
				return;
			}
			foreach (string part in text.TrimStart('?').Split('&'))
			{
				if (part.Length == 0)
				{
					continue;
				}
				int eq = part.IndexOf('=');
				string key = eq < 0 ? part : part.Substring(0, eq);
				string value = eq < 0 ? "" : part.Substring(eq + 1);
				req.Fields[Uri.UnescapeDataString(key.Replace('+', ' '))] = Uri.UnescapeDataString(value.Replace('+', ' '));
			}
		}

		private static void ReadJson(string body, ApiRequest req)
		{
			using (JsonDocument doc = JsonDocument.Parse(body))
			{
				foreach (JsonProperty p in doc.RootElement.EnumerateObject())
				{
					switch (p.Value.ValueKind)
					{
						case JsonValueKind.String: req.Fields[p.Name] = p.Value.GetString(); break;
						case JsonValueKind.Null: req.Fields[p.Name] = null; break;
						case JsonValueKind.True: req.Fields[p.Name] = "true"; break;
						case JsonValueKind.False: req.Fields[p.Name] = "false"; break;
						default: req.Fields[p.Name] = p.Value.GetRawText(); break;
					}
				}
			}
		}
	}
}
