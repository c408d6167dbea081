/*
 * Runs the SportsScreen scene against a local game server. Server finds a free loopback port,
 * points Scenes.ServerUrl at it and starts GameServer signed in as the given id. Each test then
 * sends Director messages through Game.Play and checks the scene's output and what the server
 * printed.
 */
using System.IO;
using System.Net;
using System.Net.Sockets;
using Xunit;

public class SportsScreenTests {
	/// <summary>Starts the game server stand-in on a free loopback port, signed in as that user, and points the scene at it.</summary>
	static GameServer Server(string signedInId, TextWriter output) {
		// Port 0 lets the system choose a free port, which is read back and released so GameServer
		// can listen on it.
		TcpListener free = new TcpListener(IPAddress.Loopback, 0);
		free.Start();
		int port = ((IPEndPoint)free.LocalEndpoint).Port;
		free.Stop();
		Scenes.ServerUrl = "http://localhost:" + port + "/";
		return new GameServer(port, signedInId, output);
	}

	[Fact]
	public void User_GetUserDataKeepsTheServersUserOrLogsTheFailure() {
		GameServer server = Server("2", TextWriter.Null);
		string output = Game.Play("SportsScreen", "send Director GetUserData\nrun 1");
		server.Stop();
		Assert.Contains("Requesting UserID.\n> run 1\nReceived UserID: 2 FbId: 100002\nUserID Name: Bruno\n", output.Replace("\r", ""));
		server = Server("9", TextWriter.Null);
		output = Game.Play("SportsScreen", "send Director GetUserData\nrun 1");
		server.Stop();
		Assert.Contains("Couldn't get user data", output);
	}

	[Fact]
	public void HighScore_IsPostedOnlyOnceAUserIsKnown() {
		StringWriter printed = new StringWriter();
		GameServer server = Server("1", printed);
		string output = Game.Play("SportsScreen", "send Director SubmitHighScore 10\nrun 1\nsend Director GetUserData\nrun 1\nsend Director SubmitHighScore 42\nrun 1");
		server.Stop();
		Assert.Contains("Submiting High Score.", output);
		// The server prints only the score of 42, so the 10 sent before GetUserData is announced
		// but never posted.
		Assert.Equal("High score 42 for user 1\n", printed.ToString().Replace("\r", ""));
	}
}
