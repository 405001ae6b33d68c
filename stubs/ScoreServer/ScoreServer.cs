// Stand-in for the game's high-score web site (not to be had): written from HScontroller's and GetInfoFromWeb's calls.
// GET /addscore.php?name=..&score=..&hash=..  stores the score when hash = md5(name + score + secret key), else 403.
// GET /display.php                            the stored scores as text, one "name score" line each, best first.
// GET /website.txt                            this server's base address, the text GetInfoFromWeb puts in PlayerPrefs "website".
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

public class ScoreServer {
	readonly List<(string name, int score)> scores = new();
	HttpListener listener;
	string key, site;

	// Listens on 127.0.0.1:port; secretKey is the value HScontroller hashes with.
	public void Start(int port, string secretKey) {
		key = secretKey;
		site = "http://127.0.0.1:" + port + "/";
		listener = new HttpListener();
		listener.Prefixes.Add(site);
		listener.Start();
		Task.Run(Serve);
	}

	public void Stop() { listener.Close(); }

	async Task Serve() {
		while (listener.IsListening) {
			HttpListenerContext context;
			try { context = await listener.GetContextAsync(); } catch (Exception) { return; }
			try { Answer(context); } catch (Exception e) { Console.Error.WriteLine(e); }
		}
	}

	void Answer(HttpListenerContext context) {
		Dictionary<string, string> query = Query(context.Request.Url.Query);
		string body;
		int status = 200;
		switch (context.Request.Url.AbsolutePath) {
			case "/addscore.php":
				string name = query.GetValueOrDefault("name", ""), score = query.GetValueOrDefault("score", "");
				if (!int.TryParse(score, out int value)) { status = 400; body = "bad score"; }
				else if (!string.Equals(Md5(name + score + key), query.GetValueOrDefault("hash"), StringComparison.OrdinalIgnoreCase)) { status = 403; body = "bad hash"; }
				else {
					lock (scores) scores.Add((name, value));
					body = "ok";
				}
				break;
			case "/display.php":
				lock (scores) body = string.Concat(scores.OrderByDescending(s => s.score).Select(s => s.name + " " + s.score + "\n"));
				break;
			case "/website.txt":
				body = site;
				break;
			default:
				status = 404; body = "not found";
				break;
		}
		byte[] bytes = Encoding.UTF8.GetBytes(body);
		context.Response.StatusCode = status;
		context.Response.ContentType = "text/plain; charset=utf-8";
		context.Response.OutputStream.Write(bytes);
		context.Response.Close();
	}

	static Dictionary<string, string> Query(string query) {
		Dictionary<string, string> pairs = new();
		foreach (string part in query.TrimStart('?').Split('&', StringSplitOptions.RemoveEmptyEntries)) {
			string[] kv = part.Split('=', 2);
			pairs[WebUtility.UrlDecode(kv[0])] = kv.Length > 1 ? WebUtility.UrlDecode(kv[1]) : "";
		}
		return pairs;
	}

	static string Md5(string s) { return Convert.ToHexString(MD5.HashData(Encoding.UTF8.GetBytes(s))).ToLowerInvariant(); }

	// dotnet run --project stubs/ScoreServer -- <port> <secret key>  (or SCORE_PORT / SCORE_KEY in the environment)
	public static void Main(string[] args) {
		string port = args.Length > 0 ? args[0] : Environment.GetEnvironmentVariable("SCORE_PORT");
		string key = args.Length > 1 ? args[1] : Environment.GetEnvironmentVariable("SCORE_KEY");
		if (port == null || key == null) { Console.Error.WriteLine("usage: ScoreServer <port> <secret key>"); Environment.Exit(2); }
		ScoreServer server = new ScoreServer();
		server.Start(int.Parse(port), key);
		Console.WriteLine("Score server on " + server.site + " (Ctrl+C stops it)");
		Thread.Sleep(Timeout.Infinite);
	}
}
