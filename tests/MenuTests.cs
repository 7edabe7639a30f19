/*
 * Exercises the menu scene that GameTest's constructor opens: what it prints, spawns and stores,
 * when the rate dialog appears, the share-link download, and the sign-in buttons. Facebook and
 * Android calls are read back through the FB and AndroidMessage fields that GameTest clears.
 */
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using UnityEngine;
using Xunit;

public class MenuTests : GameTest {
	[Fact]
	public void MenuOpensWithViewDecorationsAndSettings() {
		Run("wait 0.6");
		Assert.Contains("view: Pac Monster", printed.ToString());
		// At 0.6 s one mat clone exists; by 2.6 s there are three.
		Assert.Single(Engine.Scene(true).FindAll(go => go.name == "mat(Clone)"));
		Run("wait 2");
		Assert.Equal(3, Engine.Scene(true).FindAll(go => go.name == "mat(Clone)").Count);
		Assert.Equal(1, PlayerPrefs.GetInt("effect"));
		Assert.Equal(1, PlayerPrefs.GetInt("music"));
		Assert.Equal(1, PlayerPrefs.GetInt("rate"));
		Assert.Equal("", PlayerPrefs.GetString("link"));
	}

	[Fact]
	public void RateDialogOnFourthAndNinthOpening() {
		// The constructor has already opened the menu once, so counting starts at the second
		// opening.
		for (int opening = 2; opening <= 9; opening++) {
			AndroidMessage.lastShown = null;
			Application.LoadLevel("GameMenu");
			Run("wait 0.1");
			Assert.Equal(opening == 4 || opening == 9 ? "Like this game ? / Please give us 5 star !" : null, AndroidMessage.lastShown);
		}
	}

	/// <summary>
	/// The share link is fetched from the address MenuScript names, through a proxy on this
	/// machine that answers with the address it was asked for.
	/// </summary>
	[Fact]
	public void ShareLinkIsFetchedIntoPlayerPrefs() {
		TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
		listener.Start();
		// Port 0 lets the OS pick a free port, which is read back to build the proxy address;
		// finally restores the previous DefaultProxy even if loading throws.
		new Thread(() => Serve(listener)) { IsBackground = true }.Start();
		IWebProxy saved = HttpClient.DefaultProxy;
		HttpClient.DefaultProxy = new WebProxy("http://127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port);
		try {
			Application.LoadLevel("GameMenu");
			Run("wait 0.1");
		} finally {
			HttpClient.DefaultProxy = saved;
			listener.Stop();
		}
		Assert.Equal("http://links.example/Sharelink/Pacmonster.txt", PlayerPrefs.GetString("link"));
	}

	static void Serve(TcpListener listener) {
		try {
			while (true) {
				// Stopping the listener makes AcceptTcpClient throw SocketException, which ends
				// this loop and the thread.
				using (TcpClient client = listener.AcceptTcpClient()) {
					NetworkStream stream = client.GetStream();
					StreamReader reader = new StreamReader(stream);
					// A request sent through a proxy carries the full URL as the second word of
					// its request line; that URL becomes the reply body, and the blank line ends
					// the headers.
					string target = reader.ReadLine().Split(' ')[1];
					while (reader.ReadLine() != "") {
					}
					byte[] body = Encoding.UTF8.GetBytes(target);
					stream.Write(Encoding.ASCII.GetBytes("HTTP/1.1 200 OK\r\nContent-Length: " + body.Length + "\r\nConnection: close\r\n\r\n"));
					stream.Write(body);
				}
			}
		} catch (SocketException) {
		}
	}

	[Fact]
	public void PlayButtonLoadsGamePlay() {
		Run("click btnPlay", "wait 0.1");
		Assert.Equal("GamePlay", Application.loadedLevelName);
		Assert.NotNull(Find("Pacman"));
	}

	[Fact]
	public void LeaderboardButtonSignsInAndStoresTheAccount() {
		Run("fb 1001 Nguyễn Thị Ánh", "click btnLeaderboard", "wait 0.1");
		Assert.Equal("GameLeaderboard", Application.loadedLevelName);
		Assert.Equal("1001", PlayerPrefs.GetString("FBId"));
		// FBName is stored encoded, so it differs from the plain name but decodes back to it.
		Assert.NotEqual("Nguyễn Thị Ánh", PlayerPrefs.GetString("FBName"));
		Assert.Equal("Nguyễn Thị Ánh", CodeScript.Decode(PlayerPrefs.GetString("FBName")));
	}

	[Fact]
	public void ShareButtonSignsInAndPosts() {
		Run("fb 1001 Ana", "click btnShare");
		Assert.Equal("Ana: Pac Monster ", Facebook.FB.lastPost);
		Assert.Equal("Share / Success !", AndroidMessage.lastShown);
		AndroidMessage.lastShown = null;
		// The second share needs no new sign-in.
		Run("click btnShare");
		Assert.Equal("Share / Success !", AndroidMessage.lastShown);
	}

	[Fact]
	public void ShareWithoutAnAccountShowsNothing() {
		Run("click btnShare");
		Assert.Null(Facebook.FB.lastPost);
		Assert.Null(AndroidMessage.lastShown);
	}
}
