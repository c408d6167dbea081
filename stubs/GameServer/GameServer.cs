// Stand-in for the game's PHP server (not the server): answers the game's posted forms on a loopback port.
// Its users are "id;fbid;first name;picture link" lines in users.txt beside it; which user is signed in is
// its setting, since sign-in is not rebuilt. Start: dotnet run --project stubs/GameServer -- PORT USER_ID
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;

public class GameServer {
	const string ErrorPage = "<html><body>error</body></html>";

	private Dictionary<string, string> m_scores = new Dictionary<string, string>();
	private HttpListener m_listener = new HttpListener();
	private string m_signedIn;
	private string m_usersFile;
	private TextWriter m_out;

	public GameServer(int port, string signedInId, TextWriter output) {
		m_signedIn = signedInId;
		m_out = output;
		m_usersFile = Path.Combine(AppContext.BaseDirectory, "users.txt");
		m_listener.Prefixes.Add("http://localhost:" + port + "/");
		m_listener.Start();
		new Thread(Serve) { IsBackground = true }.Start();
	}

	public void Stop() {
		m_listener.Stop();
	}

	static void Main(string[] args) {
		new GameServer(int.Parse(args[0]), args[1], Console.Out);
		Console.WriteLine("Game server stand-in on http://localhost:" + args[0] + "/, signed in: user " + args[1]);
		Thread.Sleep(Timeout.Infinite);
	}

	void Serve() {
		while(m_listener.IsListening) {
			HttpListenerContext context;
			try {
				context = m_listener.GetContext();
			} catch(HttpListenerException) {
				return;
			}
			string body = new StreamReader(context.Request.InputStream).ReadToEnd();
			byte[] reply = Encoding.UTF8.GetBytes(Answer(ParseForm(body)));
			context.Response.OutputStream.Write(reply, 0, reply.Length);
			context.Response.Close();
		}
	}

	static Dictionary<string, string> ParseForm(string body) {
		Dictionary<string, string> form = new Dictionary<string, string>();
		foreach(string pair in body.Split('&', StringSplitOptions.RemoveEmptyEntries)) {
			string[] kv = pair.Split('=', 2);
			form[WebUtility.UrlDecode(kv[0])] = kv.Length > 1 ? WebUtility.UrlDecode(kv[1]) : "";
		}
		return form;
	}

	string Answer(Dictionary<string, string> form) {
		string user = File.ReadAllLines(m_usersFile).FirstOrDefault(l => l.Split(';')[0] == m_signedIn);
		string action;
		form.TryGetValue("action", out action);
		if(null == user) {
			return ErrorPage;
		}
		if(action == "GetUser") {
			return user;
		}
		if(action == "SubmitHighScore" && form.ContainsKey("val")) {
			lock(m_scores) {
				m_scores[m_signedIn] = form["val"];
			}
			m_out.WriteLine("High score " + form["val"] + " for user " + m_signedIn);
			return "ok";
		}
		return ErrorPage;
	}
}
