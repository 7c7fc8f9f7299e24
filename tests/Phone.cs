using System;
using System.Diagnostics;
using System.IO;
using System.Text.Json.Nodes;

[assembly: Xunit.CollectionBehavior (DisableTestParallelization = true)]

namespace Evmetor.Android.Tests
{
	/// <summary>
	/// One phone: the example program (the app on the device stand-in) run as a process with its own
	/// data folder, fed device commands on stdin. Each Run is one launch of the app.
	/// </summary>
	public sealed class Phone
	{
		public const string SignOn = "type user_name jsmith\ntype password haul2024\nclick login\n";
		public const string SignOnRemembered = "type user_name jsmith\ntype password haul2024\nclick remember_me\nclick login\n";

		public readonly string Home = Path.Combine (Path.GetTempPath (), "evmetor-" + Guid.NewGuid ().ToString ("N"));

		public string Data => Path.Combine (Home, "Documents");

		public Phone () => Directory.CreateDirectory (Home);

		public string Run (string commands)
		{
			var info = new ProcessStartInfo ("dotnet", "exec \"" + Path.Combine (AppContext.BaseDirectory, "Example.dll") + "\"") {
				RedirectStandardInput = true, RedirectStandardOutput = true, RedirectStandardError = true,
			};
			info.Environment ["HOME"] = Home;
			info.Environment.Remove ("EVMETOR_PORTAL_STATE");
			using var process = Process.Start (info);
			var error = process.StandardError.ReadToEndAsync ();
			process.StandardInput.Write (commands);
			process.StandardInput.Close ();
			string output = process.StandardOutput.ReadToEnd ();
			if (!process.WaitForExit (120000))
				process.Kill (true);
			return output + error.Result;
		}

		/// <summary>The web service replacement's seed data, as a fresh service starts from.</summary>
		public static JsonNode Seed => JsonNode.Parse (typeof (androidServer.DriverPortal).Assembly.GetManifestResourceStream ("DriverPortal/portal-seed.json"));

		/// <summary>What the web service replacement stored; set, it is what the next launch finds.</summary>
		public JsonNode Portal {
			get => JsonNode.Parse (File.ReadAllText (Path.Combine (Data, "portal-state.json")));
			set {
				Directory.CreateDirectory (Data);
				File.WriteAllText (Path.Combine (Data, "portal-state.json"), value.ToJsonString ());
			}
		}
	}
}
