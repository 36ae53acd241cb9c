// Runs the stand-in web server on its own: prints its base URLs as the environment variables that point the app at it, then serves until killed.
using System;
using System.Threading;

namespace WebServices
{
	public static class Program
	{
		public static void Main()
		{
			using (var server = new WebServer().Start())
			{
				Console.WriteLine($"Stand-in web services at {server.BaseUrl} (speedrun.com API v1, maker's web API, map downloads). Set:");
				foreach (var variable in server.EnvironmentVariables)
					Console.WriteLine($"export {variable.Key}={variable.Value}");
				Thread.Sleep(Timeout.Infinite);
			}
		}
	}
}
