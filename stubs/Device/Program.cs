// The device program: dotnet run --project stubs/Device -- [--data DIR]. Starts the app, prints its first screen, then runs the
// commands read from standard input (screen, tap TEXT, type NAME TEXT, toggle NAME, back, answer TEXT, menu, push TITLE TEXT, quit), one a line.
using System;

namespace AndroidDevice
{
	public static class Program
	{
		public static int Main(string[] args)
		{
			var data = Array.IndexOf(args, "--data");
			if (data >= 0 && data + 1 >= args.Length)
			{
				Console.Error.WriteLine("usage: Device [--data DIR]");
				return 2;
			}
			var phone = Phone.Start(data >= 0 ? args[data + 1] : null);
			Console.WriteLine($"The phone runs EoW Companion; data folder {phone.DataDirectory}");
			Console.WriteLine(phone.Screen());
			string line;
			while ((line = Console.ReadLine()) != null)
			{
				if (line.Trim().Length == 0 || line.TrimStart().StartsWith("#"))
					continue;
				Console.WriteLine("> " + line.Trim());
				Console.WriteLine(phone.Run(line));
				if (line.Trim().Equals("quit", StringComparison.OrdinalIgnoreCase))
					return 0;
			}
			phone.Quit();
			return 0;
		}
	}
}
