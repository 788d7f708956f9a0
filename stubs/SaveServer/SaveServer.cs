// Stand-in for the game's save server (connect.savegame.example); plain, written from the three calls DataSave makes:
// POST /unitysave.php (form instanceGame, instanceUser, data), GET /unityget.php?instanceGame=&instanceUser= (the data,
// empty when none) and GET /unitydelete.php with the same ids. An HTTP listener on 127.0.0.1; each user's data is kept
// in memory. Start it with `new SaveServer()` (on a free port); its Url is the game's server address.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using System.Web;

public class SaveServer : IDisposable
{
	readonly HttpListener listener = new HttpListener();
	readonly Dictionary<string, string> saves = new Dictionary<string, string>();

	/// <summary>The address to give the game, e.g. http://127.0.0.1:5123 (no trailing slash).</summary>
	public string Url { get; }

	public SaveServer()
	{
		TcpListener free = new TcpListener(IPAddress.Loopback, 0);
		free.Start();
		int port = ((IPEndPoint)free.LocalEndpoint).Port;
		free.Stop();
		Url = "http://127.0.0.1:" + port;
		listener.Prefixes.Add(Url + "/");
		listener.Start();
		Task.Run(Serve);
	}

	/// <summary>The data the server keeps for that game and user, or null.</summary>
	public string Get(string instanceGame, string instanceUser)
	{
		lock (saves)
		{
			string data;
			return saves.TryGetValue(instanceGame + "\n" + instanceUser, out data) ? data : null;
		}
	}

	async Task Serve()
	{
		while (listener.IsListening)
		{
			HttpListenerContext context;
			try { context = await listener.GetContextAsync(); }
			catch (Exception) { return; }
			try { Answer(context); }
			catch (Exception e) { Console.Error.WriteLine("SaveServer: " + e.Message); }
		}
	}

	void Answer(HttpListenerContext context)
	{
		HttpListenerRequest request = context.Request;
		var fields = request.QueryString;
		if (request.HttpMethod == "POST")
		{
			using (StreamReader reader = new StreamReader(request.InputStream, Encoding.UTF8))
				fields = HttpUtility.ParseQueryString(reader.ReadToEnd());
		}
		string key = fields["instanceGame"] + "\n" + fields["instanceUser"];
		string answer;
		int status = 200;
		lock (saves)
		{
			switch (request.Url.AbsolutePath)
			{
				case "/unitysave.php":
					saves[key] = fields["data"] ?? string.Empty;
					answer = "saved";
					break;
				case "/unityget.php":
					string data;
					answer = saves.TryGetValue(key, out data) ? data : string.Empty;
					break;
				case "/unitydelete.php":
					answer = saves.Remove(key) ? "deleted" : "not found";
					break;
				default:
					status = 404;
					answer = "not found";
					break;
			}
		}
		byte[] body = Encoding.UTF8.GetBytes(answer);
		context.Response.StatusCode = status;
		context.Response.ContentType = "text/plain; charset=utf-8";
		context.Response.ContentLength64 = body.Length;
		context.Response.OutputStream.Write(body, 0, body.Length);
		context.Response.Close();
	}

	public void Dispose()
	{
		listener.Close();
	}
}
