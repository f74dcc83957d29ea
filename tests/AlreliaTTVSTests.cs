/*
 * Tests that add-in options saved to the current user's registry load back intact. Credentials go
 * to a credential store whose folder comes from an environment variable, and legacy registry
 * credentials migrate into that store. Each test starts from an empty settings key and a fresh
 * temporary folder. Dispose restores the key from a recursive RegistryNode snapshot taken in the
 * constructor. The Options and Override helpers build the sample data, and a textual Describe
 * comparison checks round trips. A second class checks that renameable field codes follow the
 * connection state.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Alrelia.TTVS;
using Microsoft.Win32;
using TTIntegrationDotNet;
using Xunit;

namespace Tests
{
    /// <summary>
    /// xUnit runs test classes in the same named collection one after another. That keeps them from
    /// interleaving on the shared registry key, the process-wide environment variable and the
    /// native library's state.
    /// </summary>
    [Collection("NativeStandIns")]
    public class AlreliaTTVSSettingsTests : IDisposable
    {
        private const string m_AlreliaKey = @"Software\Alrelia Software";
        /// <summary>
        /// Both keys sit under m_AlreliaKey, so deleting that one tree clears both the override
        /// list and the default login.
        /// </summary>
        private const string m_OverrideListKey = m_AlreliaKey + @"\DevStudio Add-In\OverrideList";
        private const string m_DefaultLoginKey = m_AlreliaKey + @"\DevStudio Add-In\DefaultLogin";
        private const string m_CredentialTarget = "Perforce ALM/Visual Studio";

        private readonly RegistryNode m_savedRegistry;
        /// <summary>
        /// xUnit builds a new instance for every test, so each test gets its own randomly named
        /// folder under the temp path.
        /// </summary>
        private readonly string m_credentialFolder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());

        // The registry and credential folder the tests use are their own: what was there is put back after each test.
        public AlreliaTTVSSettingsTests()
        {
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(m_AlreliaKey))
            {
                // When the key does not exist, the snapshot is null, and Dispose then only deletes
                // what the test wrote.
                m_savedRegistry = key == null ? null : RegistryNode.Read(key);
            }
            // Passing false means a missing key is not an error, so the first run on a clean
            // machine does not throw.
            Registry.CurrentUser.DeleteSubKeyTree(m_AlreliaKey, false);
            Directory.CreateDirectory(m_credentialFolder);
            // The variable is process-wide, so the next test's constructor points it at that
            // test's own folder.
            Environment.SetEnvironmentVariable("ADVAPI32_CREDENTIALS_DIR", m_credentialFolder);
        }

        public void Dispose()
        {
            // Clearing first keeps values a test wrote from merging with the restored snapshot.
            Registry.CurrentUser.DeleteSubKeyTree(m_AlreliaKey, false);
            if (m_savedRegistry != null)
            {
                using (RegistryKey key = Registry.CurrentUser.CreateSubKey(m_AlreliaKey))
                {
                    m_savedRegistry.Write(key);
                }
            }
            // Recursive delete removes the folder together with any credential files the test
            // created.
            Directory.Delete(m_credentialFolder, true);
        }

        /// <summary>
        /// Holds a registry subtree in memory: named values, each with its value kind, plus child
        /// nodes keyed by subkey name.
        /// </summary>
        private class RegistryNode
        {
            private readonly Dictionary<string, object> m_values = new Dictionary<string, object>();
            private readonly Dictionary<string, RegistryValueKind> m_kinds = new Dictionary<string, RegistryValueKind>();
            private readonly Dictionary<string, RegistryNode> m_keys = new Dictionary<string, RegistryNode>();

            public static RegistryNode Read(RegistryKey key)
            {
                RegistryNode node = new RegistryNode();
                foreach (string name in key.GetValueNames())
                {
                    node.m_values[name] = key.GetValue(name);
                    // Keeping the kind lets Write restore each value with its original registry
                    // type, instead of one inferred from the .NET object's type.
                    node.m_kinds[name] = key.GetValueKind(name);
                }
                foreach (string name in key.GetSubKeyNames())
                {
                    using (RegistryKey subKey = key.OpenSubKey(name))
                    {
                        node.m_keys[name] = Read(subKey);
                    }
                }
                return node;
            }

            /// <summary>
            /// Values and subkeys are written into the given key. CreateSubKey opens an existing
            /// subkey or makes it, and values with the same name are overwritten.
            /// </summary>
            public void Write(RegistryKey key)
            {
                foreach (KeyValuePair<string, object> value in m_values)
                {
                    key.SetValue(value.Key, value.Value, m_kinds[value.Key]);
                }
                foreach (KeyValuePair<string, RegistryNode> subKey in m_keys)
                {
                    using (RegistryKey created = key.CreateSubKey(subKey.Key))
                    {
                        subKey.Value.Write(created);
                    }
                }
            }
        }

        /// <summary>
        /// Builds one workspace override whose credentials are derived from its location. For
        /// example, "Two.sln" gives user "user Two.sln" and password "pw Two.sln", with project ID
        /// 7.
        /// </summary>
        private static SpecificWorkspaceLoginInfo_v4 Override(string solution, bool saveFullPath)
        {
            SpecificWorkspaceLoginInfo_v4 item = new SpecificWorkspaceLoginInfo_v4();
            item.LoginInfo = TTIntegrationTests.Login("user " + solution, "pw " + solution);
            item.LoginInfo.ProjectIdentifier.ProjectID = 7;
            item.SaveFullPath = saveFullPath;
            item.WorkspaceLocation = solution;
            return item;
        }

        /// <summary>
        /// The overrides are appended in the order given, which is the order the tests expect
        /// sequence numbers to follow.
        /// </summary>
        private static VSAddinOptions_v4 Options(params SpecificWorkspaceLoginInfo_v4[] overrides)
        {
            VSAddinOptions_v4 options = new VSAddinOptions_v4();
            options.WorkspaceOpenedOption = WorkspaceOpenedOptions.LoginAssocWS;
            options.NoWorkspaceOption = NoWorkspaceOptions.DisconnectOnly;
            options.DefaultLoginInfo = TTIntegrationTests.Login();
            options.DefaultLoginInfo.IsSingleSignOn = true;
            options.DefaultLoginInfo.ProjectIdentifier.ProjectUUID = new Guid("6F9619FF-8B86-D011-B42D-00C04FC964FF");
            options.WorkspaceSpecificLoginInfoList.AddRange(overrides);
            return options;
        }

        [Fact]
        public void SavedOptionsLoadBackWithCredentialsEncryptedInTheStore()
        {
            // Covers both SaveFullPath settings, with one path that has folders and one that does
            // not.
            VSAddinOptions_v4 options = Options(Override("/src/One.sln", true), Override("Two.sln", false));
            Assert.True(TTVSRegistrySettings.SaveAddinOptions(options));

            string user = null, password = null;
            Assert.True(TTVSCredentialStorage.RetrieveCredentials(m_CredentialTarget, ref user, ref password));
            // The stored values must not contain the login's words as plain text, which the test
            // name ties to encryption in the store.
            Assert.DoesNotContain("administrator", user);
            Assert.DoesNotContain("secret", password);
            // An override's credentials sit under the base target plus "/" and its workspace
            // location, for example the base target followed by "/Two.sln".
            Assert.True(TTVSCredentialStorage.RetrieveCredentials(m_CredentialTarget + "/Two.sln", ref user, ref password));

            VSAddinOptions_v4 loaded;
            Assert.True(TTVSRegistrySettings.LoadAddinOptions(out loaded));
            Assert.Equal(TTIntegrationTests.Describe(options), TTIntegrationTests.Describe(loaded));
            // Sequence numbers count from 1 in list order, so the two overrides load as 1 and 2.
            Assert.Equal(new uint[] { 1, 2 }, loaded.WorkspaceSpecificLoginInfoList.ConvertAll(item => item.SequenceNumber));
        }

        [Fact]
        public void DeletedOverrideLeavesAndTheOthersStay()
        {
            TTVSRegistrySettings.SaveAddinOptions(Options(Override("A.sln", false), Override("B.sln", false), Override("C.sln", false)));
            VSAddinOptions_v4 options;
            TTVSRegistrySettings.LoadAddinOptions(out options);
            // Overrides A, B and C load as 1, 2 and 3. A is marked deleted, and D is added with no
            // number yet.
            options.WorkspaceSpecificLoginInfoList[0].Deleted = true;
            options.WorkspaceSpecificLoginInfoList.Add(Override("D.sln", false));

            Assert.True(TTVSRegistrySettings.SaveAddinOptions(options));

            // Save changes the caller's list itself. The deleted entry leaves it, B and C keep 2
            // and 3, and D takes the next number, 4, rather than reusing 1.
            Assert.Equal(new uint[] { 2, 3, 4 }, options.WorkspaceSpecificLoginInfoList.ConvertAll(item => item.SequenceNumber));
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(m_OverrideListKey))
            {
                // Overrides are stored as subkeys named by sequence number, so A's subkey "1" must
                // be gone.
                Assert.Null(key.OpenSubKey("1"));
            }
            VSAddinOptions_v4 loaded;
            TTVSRegistrySettings.LoadAddinOptions(out loaded);
            Assert.Equal(new[] { "B.sln", "C.sln", "D.sln" }, loaded.WorkspaceSpecificLoginInfoList.ConvertAll(item => item.WorkspaceLocation));
        }

        [Fact]
        public void LegacyRegistryCredentialsMoveToTheCredentialStore()
        {
            VSAddinOptions_v4 options = Options();
            TTVSRegistrySettings.SaveAddinOptions(options);
            string user = null, password = null;
            // The values read here are written to the registry in the form the store returned
            // them. The store entry is then deleted, leaving only the registry copy, the legacy
            // layout.
            TTVSCredentialStorage.RetrieveCredentials(m_CredentialTarget, ref user, ref password);
            TTVSCredentialStorage.DeleteCredentials(m_CredentialTarget);
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(m_DefaultLoginKey, true))
            {
                key.SetValue("User", user);
                key.SetValue("Password", password);
            }

            VSAddinOptions_v4 loaded;
            // The load must move the registry credentials back into the store. The following
            // assertions check that the User and Password values are removed and that the store
            // entry exists again.
            Assert.True(TTVSRegistrySettings.LoadAddinOptions(out loaded));

            Assert.Equal(TTIntegrationTests.Describe(options), TTIntegrationTests.Describe(loaded));
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(m_DefaultLoginKey))
            {
                Assert.Null(key.GetValue("User"));
                Assert.Null(key.GetValue("Password"));
            }
            Assert.True(TTVSCredentialStorage.RetrieveCredentials(m_CredentialTarget, ref user, ref password));
        }

        [Fact]
        public void ServerNameOfASavedConnectionTakesItsAddressAndPort()
        {
            // Saved connections are string values numbered from 1, with a count, and the port is a
            // string too. The second entry carries the only address and port.
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(m_AlreliaKey + @"\TestTrack Pro"))
            {
                key.SetValue("TotalConnection", "2");
                key.SetValue("ConnectionName1", "Other");
                key.SetValue("ConnectionName2", "Local");
                key.SetValue("ConnectionAddress2", "tt.example.com");
                key.SetValue("ConnectionPort2", "1234");
            }
            TTVSRegistrySettings.SaveAddinOptions(Options());

            VSAddinOptions_v4 loaded;
            TTVSRegistrySettings.LoadAddinOptions(out loaded);

            Assert.Equal("tt.example.com", loaded.DefaultLoginInfo.ServerAddress);
            // The string "1234" must come back as the numeric port 1234.
            Assert.Equal(1234, loaded.DefaultLoginInfo.ServerPort);
        }
    }

    [Collection("NativeStandIns")]
    public class RenameableFieldsTests
    {
        [Fact]
        public void FieldCodesTakeTheServersWordsWhenConnectedAndTheDefaultsOtherwise()
        {
            // The try/finally deinitializes even when an assertion throws, so the next test in the
            // collection starts from an uninitialized library.
            TTIntegration_v4 integration = TTIntegrationTests.InitializeStandIn();
            try
            {
                integration.Connect(TTIntegrationTests.Login());
                RenameableFields.UpdateRenameableFields(integration);
                string title = Alrelia.TTVS.Properties.Resources.CmdText_DefectList;
                string tooltip = Alrelia.TTVS.Properties.Resources.CmdTooltip_DefectList + " %UNKNOWN%";
                // Codes written between percent signs are replaced. A code with no known
                // replacement, such as %UNKNOWN%, stays as written.
                RenameableFields.ReplaceRenameableFieldCodes(ref title);
                RenameableFields.ReplaceRenameableFieldCodes(ref tooltip);
                Assert.Equal("Bug List", title);
                Assert.Equal("Show the Bugs %UNKNOWN%", tooltip);

                integration.Disconnect();
                // After a disconnect, the update falls back to the default words. The three codes
                // then give "Issue", "issue" and "Issues".
                RenameableFields.UpdateRenameableFields(integration);
                string text = "%DFUS_L%, %DFLS_L%, %DFUP_L%";
                RenameableFields.ReplaceRenameableFieldCodes(ref text);
                Assert.Equal("Issue, issue, Issues", text);
            }
            finally
            {
                integration.TTAPIDeinitialize();
            }
        }
    }
}
