// A stand-in for the alliance server, which cannot be had here; it is not the real server.
// It takes what SendToServer posts (one planet and its unsent spy reports a request), checks the
// one login and password it was started with, and keeps the planets and reports in a text file:
// a PLANET line a position (newer data replaces older) and a REPORT line a report, tab separated.
//
// usage: AllianceServer PORT LOGIN PASSWORD DATAFILE
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;

namespace AllianceServer
{
	public class Program
	{
		static string login, password, data_file;

		public static void Main(string[] args)
		{
			if(args.Length != 4)
			{
				Console.Error.WriteLine("usage: AllianceServer PORT LOGIN PASSWORD DATAFILE");
				Environment.Exit(2);
			}
			login = args[1];
			password = args[2];
			data_file = args[3];

			HttpListener listener = new HttpListener();
			listener.Prefixes.Add("http://127.0.0.1:" + args[0] + "/");
			listener.Start();
			Console.WriteLine("Listening on http://127.0.0.1:" + args[0] + "/");
			while(true)
			{
				HttpListenerContext context = listener.GetContext();
				int status = 200;
				string answer;
				try
				{
					answer = Store(ReadForm(context.Request));
				}
				catch(UnauthorizedAccessException e)
				{
					status = 403;
					answer = e.Message;
				}
				catch(Exception e)
				{
					status = 400;
					answer = e.Message;
				}
				byte[] bytes = Encoding.UTF8.GetBytes(answer);
				context.Response.StatusCode = status;
				context.Response.OutputStream.Write(bytes, 0, bytes.Length);
				context.Response.Close();
			}
		}

		static Dictionary<string, string> ReadForm(HttpListenerRequest request)
		{
			string body = new StreamReader(request.InputStream, Encoding.UTF8).ReadToEnd();
			Dictionary<string, string> form = new Dictionary<string, string>();
			foreach(string pair in body.Split('&'))
			{
				string[] parts = pair.Split('=');
				if(parts.Length == 2)
					form[Decode(parts[0])] = Decode(parts[1]);
			}
			return form;
		}

		static string Decode(string text)
		{
			return Uri.UnescapeDataString(text.Replace('+', ' '));
		}

		static string Store(Dictionary<string, string> form)
		{
			string user, pass;
			if(!form.TryGetValue("login", out user) || !form.TryGetValue("password", out pass) || user != login || pass != password)
				throw new UnauthorizedAccessException("Bad login or password");

			string cords = form["cords"];
			List<string> lines = new List<string>();
			if(File.Exists(data_file))
				lines.AddRange(File.ReadAllLines(data_file));
			lines.RemoveAll(line => line.StartsWith("PLANET\t" + cords + "\t"));
			lines.Add(string.Join("\t", "PLANET", cords, form["name"], form["tag"], form["player"], form["moon"]));

			int reports = int.Parse(form["reports"]);
			for(int i = 0; i < reports; i++)
			{
				string r = "report" + i + "_";
				lines.Add(string.Join("\t", "REPORT", cords, form[r + "moon"], form[r + "date"], form[r + "metal"], form[r + "crystal"],
					form[r + "deuterium"], form[r + "energy"], form[r + "level"], form[r + "data"]));
			}
			File.WriteAllLines(data_file, lines.ToArray());
			return "OK " + cords + ", reports: " + reports;
		}
	}
}
