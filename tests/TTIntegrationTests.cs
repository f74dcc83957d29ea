/*
 * Runs the version-4 integration object against the data file named by the TTINTEGRATION_DATA
 * environment variable, checking connection, rights, add-window numbering, option round trips,
 * renamed strings and workspace override lookup. Each test gets a fresh instance through the
 * constructor, which sets the variable and initializes, and Dispose deinitializes it. Because the
 * variable is process-wide, the collection keeps these tests from running in parallel. Login
 * builds a connection the data accepts, and Describe flattens options into strings so content, not
 * references, is compared.
 */
using System;
using System.IO;
using TTIntegrationDotNet;
using Xunit;

namespace Tests
{
    // The native stand-ins, the registry and the environment are one for the process: their tests don't run side by side.
    [CollectionDefinition("NativeStandIns", DisableParallelization = true)]
    public class NativeStandInsCollection { }

    [Collection("NativeStandIns")]
    public class TTIntegrationTests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new class instance per test, so each test starts initialized and not
        /// connected.
        /// </summary>
        private readonly TTIntegration_v4 m_integration;

        /// <summary>
        /// The root is the first directory, starting at the test output directory and moving up,
        /// that contains a stubs folder; the relative path is joined to it.
        /// </summary>
        public static string RepoPath(string relative)
        {
            DirectoryInfo dir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
            while (!Directory.Exists(Path.Combine(dir.FullName, "stubs")))
            {
                dir = dir.Parent;
            }
            return Path.Combine(dir.FullName, relative);
        }

        public static TTIntegration_v4 InitializeStandIn()
        {
            // Set before initializing; every test in the collection points at the same data file.
            Environment.SetEnvironmentVariable("TTINTEGRATION_DATA", RepoPath("stubs/TTIntegration64/ttserver.txt"));
            // Asks for interface version 4; the cast throws if a different type comes back.
            TTIntegration_v4 integration = (TTIntegration_v4)TTVersionIndependent.GetVersionSpecificInterface(4);
            Assert.Equal(ErrorCode.NoError, integration.TTAPIInitialize(HostApp.VisualStudio));
            return integration;
        }

        /// <summary>
        /// The defaults are a login the data accepts; ConnectFailures shows that changing password,
        /// project name or port alone makes it fail.
        /// </summary>
        public static ConnectionInfo_v4 Login(string user = "administrator", string password = "secret")
        {
            ConnectionInfo_v4 login = new ConnectionInfo_v4();
            login.ServerName = "Local";
            login.ServerAddress = "127.0.0.1";
            login.ServerPort = 99;
            login.Username = user;
            login.Password = password;
            login.ProjectIdentifier.ProjectName = "Sample Project";
            return login;
        }

        public TTIntegrationTests()
        {
            m_integration = InitializeStandIn();
        }

        public void Dispose()
        {
            m_integration.TTAPIDeinitialize();
        }

        [Fact]
        public void ConnectSucceedsAndKeepsTheConnectionOptions()
        {
            Assert.Equal(ErrorCode.NoError, m_integration.Connect(Login()));
            Assert.True(m_integration.IsConnected());
            ConnectionInfo_v4 options = null;
            Assert.Equal(ErrorCode.NoError, m_integration.GetConnectionOptions(ref options));
            Assert.Equal("administrator", options.Username);
            Assert.Equal("Sample Project", options.ProjectIdentifier.ProjectName);
            Assert.Equal(ErrorCode.NoError, m_integration.Disconnect());
            Assert.False(m_integration.IsConnected());
        }

        /// <summary>
        /// Each row changes one field of the valid login, e.g. port 99 becomes 98 and
        /// ServerNotFound is expected.
        /// </summary>
        [Theory]
        [InlineData("password", ErrorCode.InvalidLogin)]
        [InlineData("project", ErrorCode.ProjectNotFound)]
        [InlineData("port", ErrorCode.ServerNotFound)]
        public void ConnectFailures(string wrong, ErrorCode expected)
        {
            ConnectionInfo_v4 login = Login();
            if (wrong == "password") login.Password = "wrong";
            if (wrong == "project") login.ProjectIdentifier.ProjectName = "Elsewhere";
            if (wrong == "port") login.ServerPort = 98;
            Assert.Equal(expected, m_integration.Connect(login));
            Assert.False(m_integration.IsConnected());
        }

        [Fact]
        public void RightsOfTheTwoUsers()
        {
            // With no connection yet, no right is reported.
            Assert.False(m_integration.CanUserDoForSecurity(TableID.tableID_Defects, 0, SecurityType.Read));
            m_integration.Connect(Login());
            Assert.True(m_integration.CanUserDoForSecurity(TableID.tableID_Tasks, 0, SecurityType.Read));
            Assert.True(m_integration.CanUserDoForSecurity(TableID.tableID_Tasks, 0, SecurityType.Add));
            // Connecting again while connected switches to the other user, whose rights differ:
            // defects can be read but not added, and tasks can't be read.
            m_integration.Connect(Login("viewer", "viewpass"));
            Assert.True(m_integration.CanUserDoForSecurity(TableID.tableID_Defects, 0, SecurityType.Read));
            Assert.False(m_integration.CanUserDoForSecurity(TableID.tableID_Defects, 0, SecurityType.Add));
            Assert.False(m_integration.CanUserDoForSecurity(TableID.tableID_Tasks, 0, SecurityType.Read));
        }

        [Fact]
        public void AddWindowNumbersGrowPerTableAndNeedTheRight()
        {
            m_integration.Connect(Login());
            ItemInfo_v1 defect = new ItemInfo_v1 { ItemType = TableID.tableID_Defects };
            ItemInfo_v1 task = new ItemInfo_v1 { ItemType = TableID.tableID_Tasks };
            uint id = 0;
            // Numbers are counted per table: defects get 1 then 2, while the first task gets 1
            // again.
            Assert.Equal(ErrorCode.NoError, m_integration.OpenAddWin(defect, 0, ref id));
            Assert.Equal(1u, id);
            m_integration.OpenAddWin(defect, 0, ref id);
            Assert.Equal(2u, id);
            m_integration.OpenAddWin(task, 0, ref id);
            Assert.Equal(1u, id);

            m_integration.Connect(Login("viewer", "viewpass"));
            id = 0;
            // The viewer lacks Add on defects, so the call returns NoRights and leaves id at the 0
            // it was given.
            Assert.Equal(ErrorCode.NoRights, m_integration.OpenAddWin(defect, 0, ref id));
            Assert.Equal(0u, id);
        }

        [Fact]
        public void OptionsDialogGivesTheOptionsBackUnchanged()
        {
            // Every field gets a non-default value, and the two workspace entries differ in each
            // flag, so a round trip that loses or resets any field changes the Describe string.
            VSAddinOptions_v4 options = new VSAddinOptions_v4();
            options.WorkspaceOpenedOption = WorkspaceOpenedOptions.LoginAssocWS;
            options.NoWorkspaceOption = NoWorkspaceOptions.DisconnectOnly;
            options.DefaultLoginInfo = Login();
            options.DefaultLoginInfo.IsSingleSignOn = true;
            options.DefaultLoginInfo.ProjectIdentifier.ProjectUUID = Guid.NewGuid();
            for (uint i = 1; i <= 2; i++)
            {
                SpecificWorkspaceLoginInfo_v4 item = new SpecificWorkspaceLoginInfo_v4();
                item.LoginInfo = Login("user" + i, "pw" + i);
                item.LoginInfo.ProjectIdentifier.ProjectID = 10 + i;
                item.SaveFullPath = i == 1;
                item.WorkspaceLocation = "/src/App" + i + ".sln";
                item.Deleted = i == 2;
                item.SequenceNumber = i;
                options.WorkspaceSpecificLoginInfoList.Add(item);
            }
            // Starts as the same reference; the dialog replaces it through ref.
            VSAddinOptions_v4 shown = options;

            Assert.Equal(ErrorCode.NoError, m_integration.ShowVSOptionsDialog(ref shown, "/src/App1.sln", 0));

            // A new object must come back, yet equal to the input field by field.
            Assert.NotSame(options, shown);
            Assert.Equal(Describe(options), Describe(shown));
        }

        public static string Describe(VSAddinOptions_v4 options)
        {
            // Options and each workspace entry are separated by ";" and their fields by ",", in a
            // fixed order.
            string text = options.WorkspaceOpenedOption + "," + options.NoWorkspaceOption + ";" + Describe(options.DefaultLoginInfo);
            foreach (SpecificWorkspaceLoginInfo_v4 item in options.WorkspaceSpecificLoginInfoList)
            {
                text += ";" + item.SaveFullPath + "," + item.WorkspaceLocation + "," + item.Deleted + "," + item.SequenceNumber + "," + Describe(item.LoginInfo);
            }
            return text;
        }

        public static string Describe(ConnectionInfo_v4 login)
        {
            // String.Join calls ToString on each value, so numbers, flags and the GUID compare by
            // their text.
            return String.Join(",", login.ServerName, login.ServerAddress, login.ServerPort, login.Username, login.Password, login.IsSingleSignOn,
                login.PublicKey, login.ProjectIdentifier.ProjectName, login.ProjectIdentifier.ProjectID, login.ProjectIdentifier.ProjectUUID);
        }

        [Fact]
        public void ConnectWithDialogReconnectsWithTheLastConnection()
        {
            // Leaves the viewer login as the last connection, which Connect(0) is expected to
            // reuse.
            m_integration.Connect(Login("viewer", "viewpass"));
            m_integration.Disconnect();

            Assert.Equal(ErrorCode.NoError, m_integration.Connect(0));

            Assert.True(m_integration.IsConnected());
            Assert.True(m_integration.CanUserDoForSecurity(TableID.tableID_Defects, 0, SecurityType.Read));
            ConnectionInfo_v4 options = null;
            m_integration.GetConnectionOptions(ref options);
            // The reused connection must match the viewer login in every field Describe renders.
            Assert.Equal(Describe(Login("viewer", "viewpass")), Describe(options));
        }

        [Fact]
        public void RenamedStringsComeFromTheServerWhenConnected()
        {
            RenamedStringInfoCollection_v1 renamed = null;
            // Asking before connecting gives NotConnected.
            Assert.Equal(ErrorCode.NotConnected, m_integration.GetRenamedStringList(ref renamed));
            m_integration.Connect(Login());
            Assert.Equal(ErrorCode.NoError, m_integration.GetRenamedStringList(ref renamed));
            // Find returns the first entry with that tag; the data file supplies three entries.
            Assert.Equal("Bugs", renamed.Find(r => r.Tag == "%DFUP_L%").Value);
            Assert.Equal(3, renamed.Count);
        }

        [Fact]
        public void FindWorkspaceOverride()
        {
            // A SaveFullPath entry matches only its whole path, ignoring case; the others match by
            // file name in any folder, also ignoring case; the Deleted entry is never returned.
            SpecificWorkspaceLoginInfoCollection_v4 list = new SpecificWorkspaceLoginInfoCollection_v4();
            list.Add(new SpecificWorkspaceLoginInfo_v4 { SaveFullPath = true, WorkspaceLocation = "/src/One/One.sln" });
            list.Add(new SpecificWorkspaceLoginInfo_v4 { WorkspaceLocation = "Two.sln" });
            list.Add(new SpecificWorkspaceLoginInfo_v4 { WorkspaceLocation = "Three.sln", Deleted = true });

            Assert.Same(list[0], list.FindWorkspaceOverride("/SRC/one/One.sln"));
            Assert.Null(list.FindWorkspaceOverride("/elsewhere/One.sln"));
            Assert.Same(list[1], list.FindWorkspaceOverride("/any/where/two.SLN"));
            Assert.Null(list.FindWorkspaceOverride("/src/Three.sln"));
        }
    }
}
