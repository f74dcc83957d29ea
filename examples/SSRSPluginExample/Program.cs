using System;
using System.IO;
using SSRSPluginCore;

namespace SSRSPluginExample
{
	/// <summary>
	/// Does TestTrack's part with the reporting plug-in: lists the reports and formats, runs a report and
	/// asks for the client commands. Arguments: report ID, output format ID, project name.
	/// </summary>
	static class Program
	{
		static int Main(string[] args)
		{
			if (args.Length != 3)
			{
				Console.WriteLine("usage: SSRSPluginExample.exe <report ID> <format ID> <project name>");
				return 2;
			}
			ISSRSPluginCore plugin = new SSRSPluginCoreClass();
			string error;
			Console.WriteLine("Initialize: " + plugin.Initialize(out error) + " " + error);
			Console.WriteLine("Reports: " + plugin.PopulateReportList(out error) + " " + error);
			Console.WriteLine("Formats: " + plugin.GetReportFormatTypes());

			string outputFile;
			short status = plugin.RunExternalReport(args[0], int.Parse(args[1]), args[2], out outputFile, out error);
			Console.WriteLine("Run report: status " + (SSRSPluginCoreClass.ReportStatus)status + " " + error);
			if (File.Exists(outputFile))
			{
				Console.WriteLine("Output: " + outputFile + ", " + new FileInfo(outputFile).Length + " bytes");
			}

			foreach (string command in new[] { "RunExternalEditor", "RunReportWithParams" })
			{
				string answer = plugin.ExecuteClientCmd("<commandname>" + command + "</commandname><reportid>" + args[0] + "</reportid>", out error);
				Console.WriteLine(command + ": " + answer + " " + error);
			}
			return 0;
		}
	}
}
