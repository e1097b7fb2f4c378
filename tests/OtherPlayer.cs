/*
 * Opens a second SmartFox connection inside the test process to act as another player. The
 * constructor connects to the test server's port, sends a login with the access token as user name
 * in zone RENNETRA, and blocks until login. SmartFox events only fire when ProcessEvents is
 * called, so the loop pumps them every 20 milliseconds and fails after ten seconds. Afterwards
 * Send and Disconnect never pump events, so server replies to this player go unread.
 */
using System.Diagnostics;
using System.Threading;
using Sfs2X;
using Sfs2X.Core;
using Sfs2X.Entities.Data;
using Sfs2X.Requests;
using Xunit;

namespace RENNETRA.Tests
{
	/// <summary>
	/// Another player's game-server connection, through the same SmartFox client library, logged in
	/// with an account's access token.
	/// </summary>
	public sealed class OtherPlayer
	{
		private readonly SmartFox smartFox = new SmartFox();
		private bool loggedIn;

		public OtherPlayer(string accessToken)
		{
			// Both listeners are added before Connect, so the connection and login events are not
			// missed.
			smartFox.AddEventListener(SFSEvent.CONNECTION, e => smartFox.Send(new LoginRequest(accessToken, "", "RENNETRA")));
			smartFox.AddEventListener(SFSEvent.LOGIN, e => loggedIn = true);
			smartFox.Connect("127.0.0.1", Game.Server.Sfs.Port);
			Stopwatch clock = Stopwatch.StartNew();
			while (!loggedIn)
			{
				Assert.True(clock.Elapsed.TotalSeconds < 10, "the other player could not log in");
				Thread.Sleep(20);
				smartFox.ProcessEvents();
			}
		}

		public void Send(string command, ISFSObject parameters)
		{
			smartFox.Send(new ExtensionRequest(command, parameters));
		}

		public void Disconnect()
		{
			smartFox.Disconnect();
		}
	}
}
