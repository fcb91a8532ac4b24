/*
 * Tests Galaxy > Send to server against the alliance server program, started as a child process
 * for each test. The constructor picks a free loopback port, passes the port, the accepted login
 * and a temporary data file to the server, and waits until it prints its first line. Each test
 * pastes data, sends through the menu dialog, then reads the dialog's text boxes and the lines the
 * server stored.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Windows.Forms;
using Xunit;
using GalaxyMaster.Interface;

namespace GalaxyMaster.Tests
{
	/// <summary>
	/// Galaxy > Send to server against the stand-in alliance server, started on a free loopback port.
	/// </summary>
	public class SendTests : Window
	{
		string data = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".txt");
		string url;
		Process server;

		public SendTests()
		{
			// Port 0 lets the system choose a free port. The listener is stopped at once so the
			// server can bind that port.
			TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
			probe.Start();
			int port = ((IPEndPoint)probe.LocalEndpoint).Port;
			probe.Stop();
			url = "http://127.0.0.1:" + port + "/";

			string exe = typeof(AllianceServer.Program).Assembly.Location;
			string args = port + " gracz tajne \"" + data + "\"";
			// Under Mono the server assembly is run through the mono executable; otherwise it is
			// started directly.
			ProcessStartInfo start = Type.GetType("Mono.Runtime") != null
				? new ProcessStartInfo("mono", "\"" + exe + "\" " + args)
				: new ProcessStartInfo(exe, args);
			start.UseShellExecute = false;
			start.RedirectStandardOutput = true;
			server = Process.Start(start);
			// Blocks until the server prints its first line, which serves as the sign that it has
			// started.
			server.StandardOutput.ReadLine();
		}

		public override void Dispose()
		{
			base.Dispose();
			server.Kill();
			// Waits for the process to end before the data file is deleted.
			server.WaitForExit();
			File.Delete(data);
		}

		/// <summary>
		/// Opens the dialog from the menu, points it at the stand-in and clicks send once a login.
		/// </summary>
		void Send(Action<SendToServer> after, params string[] logins)
		{
			WhenShown<SendToServer>(dialog =>
			{
				// Sets the private server_url field by reflection so the dialog posts to the local
				// port.
				typeof(SendToServer).GetField("server_url", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(dialog, url);
				foreach(string login in logins)
				{
					// Each login is written as "login/password" and split at '/', so "/" gives two
					// empty strings.
					Find<TextBox>(dialog, "textbox_login").Text = login.Split('/')[0];
					Find<TextBox>(dialog, "textbox_pass").Text = login.Split('/')[1];
					Raise(Find<Button>(dialog, "button_send"), "OnClick");
					after(dialog);
				}
			});
			Menu("Wyślij na serwer...");
		}

		[Fact]
		public void PlanetsAndNewReportsAreStored()
		{
			Open();
			Paste(Texts.GalaxyView);
			Paste(Texts.TwoSpyReports);
			string sent = null;
			int reports = -1;
			string[] lines = null;
			Send(dialog =>
			{
				sent = Find<TextBox>(dialog, "textbox_sent_planets").Text;
				lines = File.ReadAllLines(data);
				reports = lines.Count(line => line.StartsWith("REPORT"));
			}, "gracz/tajne", "gracz/tajne");

			// All 15 places of system 1:2 are counted as sent planets.
			Assert.Equal("15", sent);
			// After two sends the file still holds 15 planet lines and 2 report lines, so the
			// second send stored nothing twice.
			Assert.Equal(15 + 2, lines.Length);
			Assert.Equal(2, reports);
			Assert.Contains("PLANET\t100203\tKolonia\tALFA\tNowicjusz (s)\t1", lines);
			// The game text carries no year, so the stored date takes the current year.
			Assert.Contains(lines, line => line.StartsWith("REPORT\t100203\t0\t" + DateTime.Now.Year + "-12-14 10:20:30\t1234567\t20000\t3000\t150\t2\t0;0;"));
			Assert.Contains(lines, line => line.StartsWith("REPORT\t100203\t1\t" + DateTime.Now.Year + "-12-14 10:25:00\t100\t200\t300\t0\t0\t"));
		}

		[Fact]
		public void NothingIsStoredWithoutTheRightLogin()
		{
			Open();
			Paste(Texts.TwoSpyReports);
			string log = null, sent = null;
			Send(dialog =>
			{
				log = Find<TextBox>(dialog, "textBoxLogger").Text;
				sent = Find<TextBox>(dialog, "textbox_sent_planets").Text;
			}, "/", "gracz/zle");

			// An empty login stops with "Podaj login!", and the wrong password gets status 403
			// while sending 1:2:3.
			Assert.StartsWith("Podaj login!", log);
			Assert.Contains("1:2:3: ", log);
			Assert.Contains("403", log);
			Assert.Equal("0", sent);
			// Nothing was stored, so the data file was never created.
			Assert.False(File.Exists(data));
		}
	}
}
