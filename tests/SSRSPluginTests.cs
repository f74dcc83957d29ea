/*
 * Tests the reporting plug-in against a local report server on a free loopback port.
 * ReportServerFixture is built once for the class. It starts the server, points the plug-in's
 * settings file at it, and puts the file's shipped text back on dispose. Each test gets a fresh
 * plug-in object, initializes it through Initialized, and finds report IDs by name in the XML-like
 * list that PopulateReportList returns. The tests cover initialization, the report list, running
 * reports in two formats, refused runs, and the client commands' answers.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using SSRSPluginCore;
using Xunit;

namespace Tests
{
    // The stand-in report server on a free loopback port, and the plug-in's ttplugin.conf pointing at it.
    public class ReportServerFixture : IDisposable
    {
        /// <summary>
        /// The settings file lies in a serverreports folder next to the plug-in assembly, so the
        /// fixture edits the same file the plug-in reads.
        /// </summary>
        public readonly string ConfPath = Path.Combine(Path.GetDirectoryName(typeof(SSRSPluginCoreClass).Assembly.Location), "serverreports", "ttplugin.conf");
        private readonly string m_shippedConf;
        private readonly ReportServer.Server m_server;

        public ReportServerFixture()
        {
            // Port 0 asks the OS for a free port. The probe is stopped again so that the server
            // can bind the port it reported.
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            m_server = new ReportServer.Server(port, TTIntegrationTests.RepoPath("stubs/ReportServer/reports"));
            m_server.Start();
            // The shipped text is read before the overwrite so that Dispose can write it back byte
            // for byte.
            m_shippedConf = File.ReadAllText(ConfPath);
            File.WriteAllText(ConfPath, "serverlocation=127.0.0.1:" + port + "\nreportserver_virtualdir=ReportServer\n");
        }

        public void Dispose()
        {
            m_server.Stop();
            File.WriteAllText(ConfPath, m_shippedConf);
        }
    }

    /// <summary>
    /// One fixture serves every test in the class. xUnit still builds a new class instance per
    /// test, so m_plugin starts uninitialized each time.
    /// </summary>
    public class SSRSPluginTests : IClassFixture<ReportServerFixture>
    {
        private readonly ReportServerFixture m_fixture;
        private readonly ISSRSPluginCore m_plugin = new SSRSPluginCoreClass();

        public SSRSPluginTests(ReportServerFixture fixture)
        {
            m_fixture = fixture;
        }

        private string Initialized()
        {
            string error;
            // The error text becomes the failure message if Initialize returns false.
            Assert.True(m_plugin.Initialize(out error), error);
            return m_plugin.PopulateReportList(out error);
        }

        private static string ReportID(string reportList, string name)
        {
            // Takes the id element that sits directly before the originalName element with that
            // name. For example, "<id>abc</id><originalName>Project Defects</originalName>" gives
            // "abc". A failed match gives "". The name is used as a regex pattern, so it must not
            // contain pattern characters.
            return Regex.Match(reportList, "<id>([^<]*)</id><originalName>" + name + "</originalName>").Groups[1].Value;
        }

        [Fact]
        public void InitializeReadsTheSettingsFile()
        {
            string error;
            // Moving the file away makes Initialize fail. The finally block moves it back so that
            // later tests and Dispose find it.
            File.Move(m_fixture.ConfPath, m_fixture.ConfPath + ".away");
            try
            {
                Assert.False(m_plugin.Initialize(out error));
                Assert.NotEmpty(error);
                // With initialization failed, PopulateReportList returns null rather than a list.
                Assert.Null(m_plugin.PopulateReportList(out error));
            }
            finally
            {
                File.Move(m_fixture.ConfPath + ".away", m_fixture.ConfPath);
            }
            Assert.True(m_plugin.Initialize(out error));
            Assert.Equal("", error);
        }

        [Fact]
        public void ReportListHoldsTheThreeReportsAndNoFolder()
        {
            string list = Initialized();
            Assert.Equal(3, Regex.Matches(list, "<reportinfo>").Count);
            Assert.NotEmpty(ReportID(list, "Defects by State"));
            Assert.Contains("Description: The defects of one project", list);
            Assert.Contains("Created By: ALM\\qa", list);
            // The raw list holds the ampersand and angle brackets escaped. Wrapping it in a root
            // element and taking Value decodes them to compare the readable text.
            Assert.Contains("Description: Test runs & open defects of one release (<Release>)", XElement.Parse("<list>" + list + "</list>").Value);
            // A folder on the server must not show up as a report entry.
            Assert.DoesNotContain("<originalName>TestTrack</originalName>", list);
        }

        /// <summary>
        /// Format 2 yields an .html file and format 5 a .csv file. Each body starts with text taken
        /// from the report.
        /// </summary>
        [Theory]
        [InlineData("Defects by State", 2, "html", "Defects by state")]
        [InlineData("Project Defects", 5, "csv", "Defects of Sample Project")]
        public void RunExternalReportWritesTheBody(string report, int format, string extension, string body)
        {
            string list = Initialized();
            string outputFile, error;

            short status = m_plugin.RunExternalReport(ReportID(list, report), format, "Sample Project", out outputFile, out error);

            Assert.Equal((short)SSRSPluginCoreClass.ReportStatus.ok, status);
            Assert.Equal("", error);
            Assert.EndsWith("." + extension, outputFile);
            Assert.StartsWith(body, File.ReadAllText(outputFile));
            File.Delete(outputFile);
        }

        [Fact]
        public void RunExternalReportRefusals()
        {
            string outputFile, error;
            // Before Initialize, every report ID fails with an error that mentions "not
            // initialized".
            Assert.Equal((short)SSRSPluginCoreClass.ReportStatus.failed, m_plugin.RunExternalReport("any", 2, "Sample Project", out outputFile, out error));
            Assert.Contains("not initialized", error);

            string list = Initialized();
            // A report that needs parameters is not run. It gives hasparams and an empty output
            // path.
            Assert.Equal((short)SSRSPluginCoreClass.ReportStatus.hasparams, m_plugin.RunExternalReport(ReportID(list, "Release Readiness"), 2, "Sample Project", out outputFile, out error));
            Assert.Equal("", outputFile);
            Assert.Equal((short)SSRSPluginCoreClass.ReportStatus.failed, m_plugin.RunExternalReport("no-such-id", 2, "Sample Project", out outputFile, out error));
            Assert.Equal("There is no report with report ID: no-such-id", error);
        }

        [Fact]
        public void ExecuteClientCmdAnswers()
        {
            string list = Initialized();
            string id = ReportID(list, "Project Defects");
            string error;
            string server = File.ReadAllText(m_fixture.ConfPath).Split('=', '\n')[1];

            // An empty report ID gives the editor address with no report path.
            Assert.Equal("http://" + server + "/ReportServer/reportbuilder/reportbuilder.application",
                m_plugin.ExecuteClientCmd("<commandname>RunExternalEditor</commandname><reportid></reportid>", out error));
            Assert.Equal("http://" + server + "/ReportServer/reportbuilder/reportbuilder.application?/TestTrack/Project Defects",
                m_plugin.ExecuteClientCmd("<commandname>RunExternalEditor</commandname><reportid>" + id + "</reportid>", out error));
            // Spaces around the command name and the report ID are trimmed before lookup.
            Assert.Equal("http://" + server + "/ReportServer?/TestTrack/Project Defects",
                m_plugin.ExecuteClientCmd("<commandname> RunReportWithParams </commandname><reportid> " + id + " </reportid>", out error));

            // An unknown ID gives an empty answer plus an error. A missing command element gives
            // null and "Invalid command.".
            Assert.Equal("", m_plugin.ExecuteClientCmd("<commandname>RunReportWithParams</commandname><reportid>nothing</reportid>", out error));
            Assert.Equal("There is no report with report ID: nothing", error);
            Assert.Null(m_plugin.ExecuteClientCmd("<reportid>" + id + "</reportid>", out error));
            Assert.Equal("Invalid command.", error);
        }
    }
}
