// Stand-in for the game's HTTP API server: the route table. Each area of the API is a static
// class in namespace RENNETRA.Server.Api with `public static void Register(Router r)`; they are
// all found and registered at start, so a new area is just a new file under Api/.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Text.Encodings.Web;
using System.Text.Json;

namespace RENNETRA.Server
{
	public delegate ApiReply ApiHandler(ApiRequest req);

	public class Router
	{
		private class Route
		{
			public string Method;
			public string[] Segments;
			public ApiHandler Handler;
		}

		private readonly List<Route> routes = new List<Route>();

		/// <summary>
		/// method: "GET", "POST" or "*" (any). pattern: a path such as "/api/bootstrap/{app_code}/";
		/// {name} captures one segment into ApiRequest.Args. A trailing slash is optional on requests.
		/// </summary>
		public void Add(string method, string pattern, ApiHandler handler)
		{
			routes.Add(new Route { Method = method.ToUpperInvariant(), Segments = Split(pattern), Handler = handler });
		}

		public void Get(string pattern, ApiHandler handler) { Add("GET", pattern, handler); }
		public void Post(string pattern, ApiHandler handler) { Add("POST", pattern, handler); }

		/// <summary>Registers every area: static Register(Router) of the classes in RENNETRA.Server.Api.</summary>
		public void RegisterAreas(Assembly assembly)
		{
			foreach (Type type in assembly.GetTypes())
			{
				if (type.Namespace != "RENNETRA.Server.Api")
				{
					continue;
				}
				MethodInfo register = type.GetMethod("Register", BindingFlags.Public | BindingFlags.Static, null, new[] { typeof(Router) }, null);
				if (register != null)
				{
					register.Invoke(null, new object[] { this });
				}
			}
		}

		public ApiReply Dispatch(ApiRequest req)
		{
			string[] path = Split(req.Path);
			bool pathFound = false;
			foreach (Route route in routes)
			{
				var args = Match(route.Segments, path);
				if (args == null)
				{
					continue;
				}
				pathFound = true;
				if (route.Method != "*" && route.Method != req.Method)
				{
					continue;
				}
				req.Args = args;
				try
				{
					return route.Handler(req);
				}
				catch (ApiError e)
				{
					return ApiReply.Fail(e.Code, e.Message);
				}
			}
			return pathFound ? ApiReply.Fail(400, "method not allowed", 405) : ApiReply.Fail(404, "not found", 404);
		}

		private static Dictionary<string, string> Match(string[] pattern, string[] path)
		{
			if (pattern.Length != path.Length)
			{
				return null;
			}
			var args = new Dictionary<string, string>();
			for (int i = 0; i < pattern.Length; i++)
			{
				string p = pattern[i];
				if (p.Length > 2 && p[0] == '{' && p[p.Length - 1] == '}')
				{
					args[p.Substring(1, p.Length - 2)] = path[i];
				}
				else if (p != path[i])
				{
					return null;
				}
			}
			return args;
		}

		private static string[] Split(string path)
		{
			return path.Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries);
		}
	}

	/// <summary>An error reply: envelope {"code": Code, "data": {"message": Message}}.</summary>
	public class ApiError : Exception
	{
		public int Code { get; private set; }

		public ApiError(int code, string message) : base(message)
		{
			Code = code;
		}
	}

	public class ApiRequest
	{
		public string Method;
		public string Path;
		/// <summary>Query string and body fields (JSON object or form), as text; JSON objects/arrays as raw JSON.</summary>
		public Dictionary<string, string> Fields = new Dictionary<string, string>();
		/// <summary>Path segments captured by {name}.</summary>
		public Dictionary<string, string> Args = new Dictionary<string, string>();
		public State State;
		public StandInServer Server;

		public string Str(string key)
		{
			Fields.TryGetValue(key, out string value);
			return value;
		}

		/// <summary>A field that must be there and not empty, else error 400.</summary>
		public string Need(string key)
		{
			string value = Str(key);
			if (string.IsNullOrEmpty(value))
			{
				throw new ApiError(400, "missing " + key);
			}
			return value;
		}

		public int Int(string key, int defaultValue = 0)
		{
			return int.TryParse(Str(key), System.Globalization.NumberStyles.Integer, System.Globalization.CultureInfo.InvariantCulture, out int v) ? v : defaultValue;
		}

		/// <summary>An int field that must be there, else error 400.</summary>
		public int NeedInt(string key)
		{
			if (!int.TryParse(Need(key), System.Globalization.NumberStyles.Integer, System.Globalization.CultureInfo.InvariantCulture, out int v))
			{
				throw new ApiError(400, "bad " + key);
			}
			return v;
		}

		/// <summary>The account of the request's access_token, else error 104.</summary>
		public Account Auth()
		{
			Account account = State.FindByAccessToken(Str("access_token"));
			if (account == null)
			{
				throw new ApiError(104, "invalid access token");
			}
			return account;
		}
	}

	public class ApiReply
	{
		public static readonly JsonSerializerOptions JsonOptions = new JsonSerializerOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping, IncludeFields = true };

		public int Status = 200;
		public string ContentType = "application/json; charset=utf-8";
		public byte[] Body;

		/// <summary>Envelope {"code":0,"data":data}.</summary>
		public static ApiReply Ok(object data)
		{
			return Json(new Dictionary<string, object> { { "code", 0 }, { "data", data ?? new Dictionary<string, object>() } });
		}

		/// <summary>Envelope {"code":code,"data":{"message":message}}.</summary>
		public static ApiReply Fail(int code, string message, int status = 200)
		{
			ApiReply reply = Json(new Dictionary<string, object> { { "code", code }, { "data", new Dictionary<string, object> { { "message", message } } } });
			reply.Status = status;
			return reply;
		}

		/// <summary>Any value as a raw JSON body (no envelope).</summary>
		public static ApiReply Json(object value)
		{
			return Text(JsonSerializer.Serialize(value, JsonOptions));
		}

		public static ApiReply Text(string body, string contentType = "application/json; charset=utf-8")
		{
			return new ApiReply { Body = System.Text.Encoding.UTF8.GetBytes(body), ContentType = contentType };
		}

		public static ApiReply Bytes(byte[] body, string contentType = "application/octet-stream")
		{
			return new ApiReply { Body = body, ContentType = contentType };
		}
	}
}
