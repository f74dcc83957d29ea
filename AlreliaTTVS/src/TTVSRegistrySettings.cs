/*
 * Saves and loads the add-in's options, login settings and toolbar layout in the Windows registry.
 * SaveAddinOptions and LoadAddinOptions mirror each other: workspace options are DWords under
 * m_BaseKey, the default login sits in one subkey and per-workspace overrides in subkeys named by
 * sequence number, so value names and kinds must stay in step on both sides. Usernames and
 * passwords pass through EncryptString and DecryptString and are kept in credential storage under
 * a target string, and LoadLoginInfo moves older credentials there from a legacy target or from
 * registry values. Toolbar settings and the install directory use separate keys.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.VisualStudio.CommandBars;
using Microsoft.Win32;
using TTIntegrationDotNet;

namespace Alrelia.TTVS
{
    internal static class TTVSRegistrySettings
    {
        /// <summary>
        /// Root under HKEY_CURRENT_USER for add-in options; the default login and the override list
        /// are subkeys of it.
        /// </summary>
        private const string m_BaseKey = "Software\\Alrelia Software\\DevStudio Add-In";

        private const string m_DefaultLoginKey = "DefaultLogin";

        private const string m_OverrideListKey = "OverrideList";

        /// <summary>
        /// Toolbar layout is kept under this separate key, not under m_BaseKey.
        /// </summary>
        private const string m_ToolbarKey = @"Software\Alrelia Software\TTProAddIns\DotNetAddIn";

        /// <summary>
        /// Read from two hives: under HKEY_CURRENT_USER it holds the numbered connection list that
        /// LoadLoginInfo matches server names against, and under HKEY_LOCAL_MACHINE the install
        /// directory.
        /// </summary>
        private const string m_TestTrackKey = @"Software\Alrelia Software\TestTrack Pro";

        private const string m_NoWorkspaceOptionName = "NoWSOption";

        private const string m_WorkspaceOpenedOptionName = "WSOpenedOption";

        private const string m_ServerNameName = "ServerName";

        private const string m_ServerAddressName = "ServerAddress";

        private const string m_ServerPortName = "ServerPort";

        private const string m_UsernameName = "User";

        private const string m_PasswordName = "Password";

        private const string m_SingleSignOnName = "UseSSO";

        private const string m_ProjectNameName = "Database";

        private const string m_ProjectIDName = "DatabaseID";

        private const string m_ProjectUUIDName = "ProjectUUID";

        private const string m_SaveFullPathName = "SaveFullPath";

        private const string m_WorkspaceLocationName = "WSLocation";

        private const string m_WorkspaceTypeName = "WSType";

        /// <summary>
        /// Connection values are named by appending the connection number, so the address of
        /// connection 2 is read from ConnectionAddress2; numbers run from 1 to the TotalConnection
        /// count.
        /// </summary>
        private const string m_ConnectionNameName = "ConnectionName";

        private const string m_ConnectionAddressName = "ConnectionAddress";

        private const string m_ConnectionPortName = "ConnectionPort";

        private const string m_ConnectionPublicKeyName = "ConnectionPublicKey";

        /// <summary>
        /// Stored as a string, not a DWord, and parsed with int.TryParse.
        /// </summary>
        private const string m_TotalConnectionsName = "TotalConnection";

        private const string m_ToolbarPositionName = "ToolbarPosition";

        private const string m_ToolbarTopName = "ToolbarTop";

        private const string m_ToolbarLeftName = "ToolbarLeft";

        private const string m_ToolbarRowIndexName = "ToolbarRowIndex";

        private const string m_ToolbarVisibleName = "ToolbarVisible";

        // ALM application install directory

        private const string m_ApplicationDirectoryName = "Directory";

        // ALM Add-In login encryption algorithm data
        // Changes to this constant will prevent users from being able to login

        private const int m_TT_USER_NAME_LENGTH = 128;

        /// <summary>
        /// Base character increments passed to EncryptString and DecryptString, one for usernames
        /// and m_TT_PW_KEY for passwords; the two length constants are the minimum byte counts the
        /// plaintext is padded to before encoding.
        /// </summary>
        private const int m_TT_USER_KEY = 6;

        private const int m_TT_PASSWORD_LENGTH = 128;

        private const int m_TT_PW_KEY = 16;

        // Values used for encryption / decryption

        private const int m_CharIncrementMin = 1;

        /// <summary>
        /// The increment is clamped to this range before the random value is added, so the
        /// effective increment lies between 1 and 29.
        /// </summary>
        private const int m_CharIncrementMax = 20;

        /// <summary>
        /// Random.Next excludes this bound, so the random value is 0 to 9.
        /// </summary>
        private const int m_MaxRandomNumber = 10;

        /// <summary>
        /// Position offsets are j % 20, so they range from -19 to 19 depending on the parity of j.
        /// </summary>
        private const int m_CharIncrementModulus = 20;

        /// <summary>
        /// One filler byte follows every third encoded character, counting from the first.
        /// </summary>
        private const int m_FillerCharFrequency = 3;

        private const int m_CharEncodeMin = 32;

        private const int m_CharEncodeMax = 125;
        /// <summary>
        /// Width of the 32..125 range, 94, used to wrap a shifted value back into it; with
        /// increments from EncryptString the total shift stays between -18 and 48, so a single wrap
        /// is enough.
        /// </summary>
        private const int m_CharEncodeDifference = m_CharEncodeMax - m_CharEncodeMin + 1;

        /// <summary>
        /// Four encoded bytes form one group, which becomes eight output characters.
        /// </summary>
        private const int m_Bunch = 4;

        /// <summary>
        /// Each output character is this base plus a 4-bit value, so it lies in 65..80.
        /// </summary>
        private const byte m_BaseLetter = 65;

        /// <summary>
        /// The random value r is appended as the single character 67 + r, so 67..76, and
        /// DecryptString reads it back from the last position.
        /// </summary>
        private const byte m_RandomNumberCharOffset = 67;

        #region *** Methods ***

        /// <summary>
        /// Writes both workspace options as DWords, then the default login under m_DefaultLoginKey
        /// and the override list under m_OverrideListKey. Returns false when the base key cannot be
        /// created or when either login save reports failure; a failed default-login save does not
        /// stop the override list from being written.
        /// </summary>
        public static bool SaveAddinOptions(VSAddinOptions_v4 addinOptions)
        {
            bool success = true;

            using (var baseKey = Registry.CurrentUser.CreateSubKey(m_BaseKey))
            {
                if (baseKey != null)
                {
                    baseKey.SetValue(m_WorkspaceOpenedOptionName, (int)addinOptions.WorkspaceOpenedOption, RegistryValueKind.DWord);
                    baseKey.SetValue(m_NoWorkspaceOptionName, (int)addinOptions.NoWorkspaceOption, RegistryValueKind.DWord);
                    using (var defaultLoginKey = baseKey.CreateSubKey(m_DefaultLoginKey))
                    {
                        if (defaultLoginKey != null)
                        {
                            success &= SaveLoginInfo(addinOptions.DefaultLoginInfo, defaultLoginKey);
                            defaultLoginKey.Close();
                        }
                    }

                    using (var overrideListKey = baseKey.CreateSubKey(m_OverrideListKey))
                    {
                        if (overrideListKey != null)
                        {
                            success &= SaveOverrideList(addinOptions.WorkspaceSpecificLoginInfoList, overrideListKey);
                            overrideListKey.Close();
                        }
                    }
                    baseKey.Close();
                }
                else
                {
                    success = false;
                }
            }

            return success;
        }

        /// <summary>
        /// Builds a new options object and fills it from the keys SaveAddinOptions writes. Each
        /// missing value clears success but loading continues, so the result may be partly filled.
        /// If the base key is absent nothing is read and the method returns true with default
        /// options.
        /// </summary>
        public static bool LoadAddinOptions(out VSAddinOptions_v4 addinOptions)
        {
            bool success = true;

            addinOptions = new VSAddinOptions_v4();
            Object value = null;

            using (var baseKey = Registry.CurrentUser.OpenSubKey(m_BaseKey))
            {
                if (baseKey != null)
                {
                    value = baseKey.GetValue(m_WorkspaceOpenedOptionName);
                    if (value != null)
                    {
                        // The unboxing cast needs a DWord value, which is how SaveAddinOptions
                        // stores it.
                        addinOptions.WorkspaceOpenedOption = (WorkspaceOpenedOptions)value;
                    }
                    else
                    {
                        success = false;
                    }

                    value = baseKey.GetValue(m_NoWorkspaceOptionName);
                    if (value != null)
                    {
                        addinOptions.NoWorkspaceOption = (NoWorkspaceOptions)value;
                    }
                    else
                    {
                        success = false;
                    }

                    // Opened writable because LoadLoginInfo deletes registry credentials after
                    // migrating them.
                    using (var defaultLoginKey = baseKey.OpenSubKey(m_DefaultLoginKey, true))
                    {
                        if (defaultLoginKey != null)
                        {
                            success &= LoadLoginInfo(addinOptions.DefaultLoginInfo, defaultLoginKey);
                            defaultLoginKey.Close();
                        }
                    }

                    using (var overrideListKey = baseKey.OpenSubKey(m_OverrideListKey, true))
                    {
                        if (overrideListKey != null)
                        {
                            success &= LoadOverrideList(addinOptions.WorkspaceSpecificLoginInfoList, overrideListKey);
                            overrideListKey.Close();
                        }
                    }

                    baseKey.Close();
                }
            }

            return success;
        }

        /// <summary>
        /// Writes server and project values to key and stores the scrambled username and password
        /// in credential storage, under a target that gets "/" plus workspaceContext appended for
        /// override entries. Any exception returns false, and values already written stay in place.
        /// </summary>
        static private bool SaveLoginInfo(ConnectionInfo_v4 loginInfo, RegistryKey key, string workspaceContext = null)
        {
            var success = true;
            try
            {
                key.SetValue(m_ServerNameName, loginInfo.ServerName, RegistryValueKind.String);
                key.SetValue(m_ServerAddressName, loginInfo.ServerAddress, RegistryValueKind.String);
                key.SetValue(m_ServerPortName, loginInfo.ServerPort, RegistryValueKind.DWord);
                // Single sign-on is a one-byte binary value; LoadLoginInfo tests its first byte
                // for 1.
                key.SetValue(m_SingleSignOnName, loginInfo.IsSingleSignOn ? new byte[] { 1 } : new byte[] { 0 }, RegistryValueKind.Binary);
                key.SetValue(m_ProjectNameName, loginInfo.ProjectIdentifier.ProjectName, RegistryValueKind.String);
                key.SetValue(m_ProjectIDName, loginInfo.ProjectIdentifier.ProjectID, RegistryValueKind.DWord);
                key.SetValue(m_ProjectUUIDName, loginInfo.ProjectIdentifier.ProjectUUID.ToString("B"), RegistryValueKind.String);

                // This target must match the credentialTarget LoadLoginInfo builds, or the saved
                // credentials are not found on load.
                string credentialTarget = "Perforce ALM/Visual Studio";
                if (workspaceContext != null)
                {
                    credentialTarget += "/";
                    credentialTarget += workspaceContext;
                }

                // Username and password are each padded to 128 bytes and scrambled with their own
                // key; the project UUID above is written in braces format, which the Guid(string)
                // constructor on load accepts.
                TTVSCredentialStorage.StoreCredentials(credentialTarget,
                    EncryptString(loginInfo.Username, m_TT_USER_NAME_LENGTH, m_TT_USER_KEY),
                    EncryptString(loginInfo.Password, m_TT_PASSWORD_LENGTH, m_TT_PW_KEY));
            }
            catch (Exception)
            {
                success = false;
            }

            return success;
        }

        /// <summary>
        /// Saves the login fields first, using WorkspaceLocation as the credential target suffix,
        /// then the override-specific values; a false result from SaveLoginInfo is kept but does
        /// not stop the remaining writes. The workspace type is written as FolderWorkspace for
        /// every item.
        /// </summary>
        static private bool SaveWorkspaceSpecificLoginInfo(SpecificWorkspaceLoginInfo_v4 loginInfo, RegistryKey key)
        {
            var success = true;
            try
            {
                success = SaveLoginInfo(loginInfo.LoginInfo, key, loginInfo.WorkspaceLocation);
                key.SetValue(m_SaveFullPathName, loginInfo.SaveFullPath ? new byte[] { 1 } : new byte[] { 0 }, RegistryValueKind.Binary);
                key.SetValue(m_WorkspaceLocationName, loginInfo.WorkspaceLocation, RegistryValueKind.String);
                key.SetValue(m_WorkspaceTypeName, (int)WorkspaceTypes.FolderWorkspace, RegistryValueKind.DWord);
            }
            catch (Exception)
            {
                success = false;
            }
            return success;
        }

        /// <summary>
        /// Walks the list from the end so that RemoveAt never shifts an index not yet visited. Each
        /// item flagged Deleted loses the subkey named after its sequence number and is removed
        /// from the list. RegistryKey.DeleteSubKey throws if that subkey does not exist, and any
        /// exception ends the walk with false, which makes SaveOverrideList write nothing.
        /// </summary>
        static private bool DeleteItemsMarkedForDeletion(SpecificWorkspaceLoginInfoCollection_v4 overrideList, RegistryKey key)
        {
            var success = true;
            try
            {
                var index = overrideList.Count - 1;
                while (index >= 0)
                {
                    var item = overrideList[index];
                    if (item.Deleted)
                    {
                        var sequence = item.SequenceNumber.ToString();
                        key.DeleteSubKey(sequence);
                        overrideList.RemoveAt(index);
                    }

                    index--;
                }
            }
            catch (Exception)
            {
                success = false;
            }
            return success;
        }

        /// <summary>
        /// Gives every item still numbered 0 (not yet saved) the next number above the highest
        /// existing one. For example, numbers 1, 3, 0, 0 become 1, 3, 4, 5; gaps left by deleted
        /// items are not reused, and LoadOverrideList skips such gaps.
        /// </summary>
        static private void SetSequenceNumbers(SpecificWorkspaceLoginInfoCollection_v4 overrideList)
        {
            uint latestSequenceNumber = 0;
            foreach (SpecificWorkspaceLoginInfo_v4 item in overrideList)
            {
                if (item.SequenceNumber > latestSequenceNumber)
                {
                    latestSequenceNumber = item.SequenceNumber;
                }
            }

            foreach (SpecificWorkspaceLoginInfo_v4 item in overrideList)
            {
                if (item.SequenceNumber == 0)
                {
                    item.SequenceNumber = ++latestSequenceNumber;
                }
            }
        }

        /// <summary>
        /// Order matters: deletions run first so removed entries are neither renumbered nor
        /// rewritten, then numbering, then each item is written to the subkey named by its sequence
        /// number, so an item keeps the same subkey across saves.
        /// </summary>
        static private bool SaveOverrideList(SpecificWorkspaceLoginInfoCollection_v4 overrideList, RegistryKey key)
        {
            var success = true;

            if (DeleteItemsMarkedForDeletion(overrideList, key))
            {
                SetSequenceNumbers(overrideList);

                foreach (var item in overrideList)
                {
                    using (var sequenceKey = key.CreateSubKey(item.SequenceNumber.ToString()))
                    {
                        try
                        {
                            if (sequenceKey != null)
                            {
                                success &= SaveWorkspaceSpecificLoginInfo(item, sequenceKey);
                                sequenceKey.Close();
                            }
                        }
                        finally
                        {
                            if (sequenceKey != null)
                            {
                                sequenceKey.Dispose();
                            }
                        }
                    }
                }
            }
            else
            {
                success = false;
            }

            return success;
        }

        /// <summary>
        /// Fills loginInfo from key, clearing success for each missing required value but reading
        /// on. Server address and port come from the matching named connection under m_TestTrackKey
        /// when ServerName matches one, otherwise from key itself. Credentials are looked up in
        /// three places in order and moved to the current target when found elsewhere; key must be
        /// writable, because that migration deletes registry values.
        /// </summary>
        static private bool LoadLoginInfo(ConnectionInfo_v4 loginInfo, RegistryKey key, string workspaceContext = null)
        {
            var success = true;

            Object value = null;

            // read in the server name first since it is stored in a few different ways
            string foundServerName = null;
            value = key.GetValue(m_ServerNameName);
            if (value != null)
            {
                foundServerName = (string)value;
                loginInfo.ServerName = foundServerName;
            }
            else
            {
                success = false;
            }

            // if a connection name was provided, see if it matches the name of one of the user's connections (from TestTrack). If so, use that
            // connection's name, address, and port.
            bool foundConnectionName = false;

            if (foundServerName != null)
            {
                int foundConnectionNumber = 0;

                // look for name in connection collection
                using (var testTrackKey = Registry.CurrentUser.OpenSubKey(m_TestTrackKey))
                {
                    if (testTrackKey != null)
                    {
                        int totalConnections = 0;

                        // TotalConnection is read as a string with default "0"; a value that does
                        // not parse leaves the count at 0, so the loop below does not run.
                        value = testTrackKey.GetValue(m_TotalConnectionsName, "0");
                        if (value != null)
                        {
                            int.TryParse((string)value, out totalConnections);
                        }

                        // The first connection whose name equals the server name exactly, case
                        // included, wins; connection numbers start at 1, so 0 means no match.
                        for (int connectionNumber = 1; connectionNumber <= totalConnections; connectionNumber++)
                        {
                            value = testTrackKey.GetValue(m_ConnectionNameName + connectionNumber);
                            if ((value != null) && ((string)value == foundServerName))
                            {
                                foundConnectionName = true;
                                foundConnectionNumber = connectionNumber;
                                break;
                            }
                        }

                        if (foundConnectionNumber > 0)
                        {
                            value = testTrackKey.GetValue(m_ConnectionAddressName + foundConnectionNumber);
                            if (value != null)
                            {
                                loginInfo.ServerAddress = (string)value;
                            }
                            else
                            {
                                success = false;
                            }

                            // Here the port is a string; if it does not parse as Int16 the port
                            // becomes 0 while success stays true.
                            value = testTrackKey.GetValue(m_ConnectionPortName + foundConnectionNumber);
                            if (value != null)
                            {
                                Int16 port = 0;
                                Int16.TryParse((string)value, out port);
                                loginInfo.ServerPort = port;
                            }
                            else
                            {
                                success = false;
                            }

                            // A missing public key is not an error; it is set to an empty string.
                            value = testTrackKey.GetValue(m_ConnectionPublicKeyName + foundConnectionNumber);
                            if (value != null)
                            {
                                loginInfo.PublicKey = (string)value;
                            }
                            else
                            {
                                loginInfo.PublicKey = String.Empty;
                            }
                        }
                    }
                }
            }

            // If the connection wasn't found, just attempt to read in a server name/port
            if (!foundConnectionName)
            {
                // Used only when no named connection matched, even if the matched connection
                // lacked an address or port.
                value = key.GetValue(m_ServerAddressName);
                if (value != null)
                {
                    loginInfo.ServerAddress = (string)value;
                }
                else
                {
                    success = false;
                }

                value = key.GetValue(m_ServerPortName);
                if (value != null)
                {
                    // Stored as a DWord, unboxed to int and then narrowed, so ports above 32767
                    // wrap: 40000 becomes -25536.
                    loginInfo.ServerPort = (Int16)((int)value);
                }
                else
                {
                    success = false;
                }
            }

            string username = "";
            string password = "";

            // Credentials are stored in the wincred API
            string credentialTarget = "Perforce ALM/Visual Studio";
            string legacyCredentialTarget = "Helix ALM/Visual Studio";
            if (workspaceContext != null)
            {
                credentialTarget += "/";
                credentialTarget += workspaceContext;
                legacyCredentialTarget += "/";
                legacyCredentialTarget += workspaceContext;
            }

            // First choice: credentials already under the current target, stored scrambled and
            // therefore decrypted here.
            if (TTVSCredentialStorage.RetrieveCredentials(credentialTarget, ref username, ref password))
            {
                loginInfo.Username = DecryptString(username, m_TT_USER_KEY);
                loginInfo.Password = DecryptString(password, m_TT_PW_KEY);
            }
            // Search for ALM settings, since this is a very common scenario and requires no interaction from the user
            else if (TTVSCredentialStorage.RetrieveCredentials(legacyCredentialTarget, ref username, ref password))
            {
                loginInfo.Username = DecryptString(username, m_TT_USER_KEY);
                loginInfo.Password = DecryptString(password, m_TT_PW_KEY);
                // Second choice, the legacy target: the scrambled strings are copied unchanged to
                // the current target and the legacy entry is deleted, so the next load takes the
                // first branch.
                TTVSCredentialStorage.StoreCredentials(credentialTarget, username, password);
                TTVSCredentialStorage.DeleteCredentials(legacyCredentialTarget);
            }
            // Fallback: Try to find any legacy credentials still in the registry
            else
            {
                // Last choice, registry values: User and Password hold scrambled strings, while an
                // older UserName value holds plain text and is deleted once read.
                bool usernameAndPasswordFound = true;

                // The registry value is a (difficult to read) version of the string
                value = key.GetValue(m_UsernameName);
                if (value != null)
                {
                    loginInfo.Username = DecryptString((string)value, m_TT_USER_KEY);
                }
                else
                {
                    value = key.GetValue("UserName");
                    if (value != null)
                    {
                        loginInfo.Username = (string)value;
                        key.DeleteValue("UserName");
                    }
                    else
                    {
                        success = false;
                        usernameAndPasswordFound = false;
                    }
                }

                value = key.GetValue(m_PasswordName);
                if (value != null)
                {
                    loginInfo.Password = DecryptString((string)value, m_TT_PW_KEY);
                }
                else
                {
                    success = false;
                    usernameAndPasswordFound = false;
                }

                // Migrate the credentials to the wincred API
                if (usernameAndPasswordFound)
                {
                    // Only when both values were found are they re-scrambled, with a fresh random
                    // value, and stored under the current target.
                    username = EncryptString(loginInfo.Username, m_TT_USER_NAME_LENGTH, m_TT_USER_KEY);
                    password = EncryptString(loginInfo.Password, m_TT_PASSWORD_LENGTH, m_TT_PW_KEY);
                    TTVSCredentialStorage.StoreCredentials(credentialTarget, username, password);
                }

                // These deletes ignore missing values and run whether or not the credentials were
                // migrated.
                key.DeleteValue(m_UsernameName, throwOnMissingValue: false);
                key.DeleteValue(m_PasswordName, throwOnMissingValue: false);
            }

            value = key.GetValue(m_SingleSignOnName);
            if (value != null)
            {
                var ssoValue = (byte[])value;
                loginInfo.IsSingleSignOn = ssoValue[0] == 1;
            }
            else
            {
                success = false;
            }

            value = key.GetValue(m_ProjectNameName);
            if (value != null)
            {
                loginInfo.ProjectIdentifier.ProjectName = (string)value;
            }
            else
            {
                success = false;
            }

            value = key.GetValue(m_ProjectIDName);
            if (value != null)
            {
                // Stored as a DWord; the int is reinterpreted as unsigned, so -1 reads back as
                // 4294967295.
                loginInfo.ProjectIdentifier.ProjectID = (UInt32)((int)value);
            }
            else
            {
                success = false;
            }

            // Unlike the other values, a missing project UUID leaves the default and does not
            // clear success.
            value = key.GetValue(m_ProjectUUIDName);
            if (value != null)
            {
                Guid uuid = new Guid((string)value);
                loginInfo.ProjectIdentifier.ProjectUUID = uuid;
            }

            return success;
        }

        /// <summary>
        /// WorkspaceLocation is read before LoadLoginInfo is called because it becomes the suffix
        /// of the credential target, so the order of these reads matters.
        /// </summary>
        static private bool LoadWorkspaceSpecificLoginInfo(SpecificWorkspaceLoginInfo_v4 loginInfo, RegistryKey key)
        {
            var success = true;

            Object value = null;

            value = key.GetValue(m_SaveFullPathName);
            if (value != null)
            {
                var saveFullPathValue = (byte[])value;
                loginInfo.SaveFullPath = saveFullPathValue[0] == 1;
            }
            else
            {
                success = false;
            }

            value = key.GetValue(m_WorkspaceLocationName);
            if (value != null)
            {
                loginInfo.WorkspaceLocation = (string)value;
            }
            else
            {
                success = false;
            }

            success &= LoadLoginInfo(loginInfo.LoginInfo, key, loginInfo.WorkspaceLocation);

            return success;
        }

        static private bool LoadOverrideList(SpecificWorkspaceLoginInfoCollection_v4 overrideList, RegistryKey key)
        {
            var success = true;

            // Subkey names are sequence numbers; the largest sets the loop bound, and
            // DefaultIfEmpty makes it 0 when there are no subkeys. A name that is not an integer
            // makes int.Parse throw.
            var totalSubKeys = key.GetSubKeyNames().Select(int.Parse).DefaultIfEmpty().Max();

            // Every number from 1 to the maximum is tried and gaps are skipped: with subkeys 1 and
            // 3, number 2 opens as null. Each loaded item keeps its number, so a later save writes
            // back to the same subkey.
            for (var subKeyIndex = 1; subKeyIndex <= totalSubKeys; subKeyIndex++)
            {
                // Opened writable for the credential migration in LoadLoginInfo.
                using (var sequenceKey = key.OpenSubKey(subKeyIndex.ToString(), true))
                {
                    if (sequenceKey != null)
                    {
                        var item = new SpecificWorkspaceLoginInfo_v4();
                        item.SequenceNumber = (uint)subKeyIndex;
                        success &= LoadWorkspaceSpecificLoginInfo(item, sequenceKey);
                        overrideList.Add(item);
                        sequenceKey.Close();
                    }
                }
            }

            return success;
        }

        /// <summary>
        /// Writes the toolbar's position, row index and visibility as strings under m_ToolbarKey.
        /// Top and Left are read only when vsVersion is below 10, and any exception from reading
        /// them is ignored, leaving "0". Returns false if toolbar is null or the key cannot be
        /// created.
        /// </summary>
        static public bool SaveToolbarSettings(CommandBar toolbar, int vsVersion)
        {
            bool success = false;
            if (toolbar != null)
            {
                using (var baseKey = Registry.CurrentUser.CreateSubKey(m_ToolbarKey))
                {
                    if (baseKey != null)
                    {
                        string position = ((int)toolbar.Position).ToString();
                        string rowIndex = toolbar.RowIndex.ToString();
                        string visible = (toolbar.Visible) ? "1" : "0";
                        string top = "0";
                        string left = "0";

                        if (vsVersion < 10)
                        {
                            try
                            {
                                top = toolbar.Top.ToString();
                                left = toolbar.Left.ToString();
                            }
                            catch (Exception)
                            {
                            }
                        }

                        baseKey.SetValue(m_ToolbarPositionName, position, RegistryValueKind.String);
                        baseKey.SetValue(m_ToolbarTopName, top, RegistryValueKind.String);
                        baseKey.SetValue(m_ToolbarLeftName, left, RegistryValueKind.String);
                        baseKey.SetValue(m_ToolbarRowIndexName, rowIndex, RegistryValueKind.String);
                        baseKey.SetValue(m_ToolbarVisibleName, visible, RegistryValueKind.String);

                        baseKey.Close();
                        success = true;
                    }
                }
            }

            return success;
        } // void SaveToolbarSettings()

        /// <summary>
        /// Reverses SaveToolbarSettings. Missing or unparsable values come out as 0 through
        /// int.TryParse, and visibility is true only for the exact string "1". The key is closed
        /// before the toolbar is changed.
        /// </summary>
        static public bool RestoreToolbarSettings(CommandBar toolbar, int vsVersion)
        {
            bool success = false;
            if (toolbar != null)
            {
                using (var baseKey = Registry.CurrentUser.OpenSubKey(m_ToolbarKey))
                {
                    if (baseKey != null)
                    {
                        string position = (string)baseKey.GetValue(m_ToolbarPositionName);
                        string top = (string)baseKey.GetValue(m_ToolbarTopName);
                        string left = (string)baseKey.GetValue(m_ToolbarLeftName);
                        string rowIndex = (string)baseKey.GetValue(m_ToolbarRowIndexName);
                        string visible = (string)baseKey.GetValue(m_ToolbarVisibleName);

                        baseKey.Close();

                        int i = 0;
                        int.TryParse(position, out i);
                        // For vsVersion 10 and above a saved floating position is replaced by the
                        // top position, and Top and Left are not applied.
                        if ((vsVersion >= 10) && (i == (int)MsoBarPosition.msoBarFloating))
                        {
                            i = (int)MsoBarPosition.msoBarTop;
                        }
                        toolbar.Position = (MsoBarPosition)i;

                        if (vsVersion < 10)
                        {
                            try
                            {
                                // i is reused; a failed TryParse resets it to 0 rather than
                                // keeping the previous value.
                                int.TryParse(top, out i);
                                toolbar.Top = i;
                                int.TryParse(left, out i);
                                toolbar.Left = i;
                            }
                            catch (Exception)
                            {
                            }
                        }

                        int.TryParse(rowIndex, out i);
                        toolbar.RowIndex = i;
                        toolbar.Visible = (visible == "1") ? true : false;
                        success = true;
                    }
                }
            }

            return success;
        } // void RestoreToolbarSettings( CommandBar toolbar )

        /// <summary>
        /// Reads the Directory value under m_TestTrackKey from HKEY_LOCAL_MACHINE, not the current
        /// user, and returns an empty string when the key or value is missing.
        /// </summary>
        static public string GetTestTrackApplicationDirectory()
        {
            var directory = String.Empty;

            using (var baseKey = Registry.LocalMachine.OpenSubKey(m_TestTrackKey))
            {
                if (baseKey != null)
                {
                    Object value = baseKey.GetValue(m_ApplicationDirectoryName);
                    if (value != null)
                    {
                        directory = (string)value;
                    }
                    baseKey.Close();
                }
            }

            return (directory);
        }

        #endregion // Methods

        #region password encryption/decryption methods

        /// <summary>
        /// Shared by every EncryptString call to pick its random value.
        /// </summary>
        static private Random m_RandomGenerator = new Random();

        #region string encryption routine

        /// <summary>
        /// Scrambles plainText reversibly into letters. Its UTF-8 bytes are padded with spaces to
        /// inputMinByteLength, shifted in reverse order by the increment and a position offset,
        /// interleaved with filler bytes, and bit-sliced into groups of eight characters, with the
        /// random value appended last. For a 128-byte padded input, 43 fillers give 171 bytes, 43
        /// groups give 344 characters, and the random character makes 345. Input longer than the
        /// minimum is not truncated.
        /// </summary>
        static private string EncryptString(string plainText, uint inputMinByteLength, int charIncrement)
        {
            // Prepare for encoding
            if (charIncrement < m_CharIncrementMin)
            {
                charIncrement = m_CharIncrementMin;
            }
            if (charIncrement > m_CharIncrementMax)
            {
                charIncrement = m_CharIncrementMax;
            }

            // Generate a random number between 0 and 9 which is used to randomize how the encryption actually functions
            int randIncrementValue = m_RandomGenerator.Next(m_MaxRandomNumber);

            // Start encoding
            byte[] encodedChars = new byte[8];  //must be an array of 8
            byte[] charsToBeEncoded = new byte[4];  //must be an array of 4
            int bunch = m_Bunch;
            int i = bunch;

            byte randNumberChar = (byte)(m_RandomNumberCharOffset + randIncrementValue);

            // Adding r here, e.g. key 6 with r 4 giving 10, makes the same input encode
            // differently per call; randNumberChar records r so DecryptString can add the same
            // amount.
            charIncrement += randIncrementValue;
            List<byte> plaintextBytes = new List<byte>(System.Text.Encoding.UTF8.GetBytes(plainText));
            List<byte> encodeBytes = new List<byte>(plaintextBytes.Count);
            List<byte> finalBytes = new List<byte>();

            // Padding to the minimum makes every input of up to 128 bytes produce output of the
            // same length; DecryptString removes the padding with Trim.
            while (plaintextBytes.Count < inputMinByteLength)
            {
                // Set to dummy values of 32 (space) if it doesn't meet the minimum requirements
                plaintextBytes.Add(m_CharEncodeMin);
            }

            int encodeBytesCounter = 0;
            int increment = 0;
            byte fillerSeed = 0;

            // Walk through input buffer backwards and encode each character.
            // Also intersperse filler characters between the real characters.
            for (int j = plaintextBytes.Count - 1; j >= 0; j--)
            {
                encodeBytesCounter++;

                // The offset depends on the byte's original index j: odd j adds j % 20 and even j
                // subtracts it, so j = 7 gives +7 and j = 22 gives -2.
                if (j % 2 == 1)
                {
                    increment = j % m_CharIncrementModulus;
                }
                else
                {
                    increment = -(j % m_CharIncrementModulus);
                }

                // Worked example: byte 120 with increment 10 and offset +7 gives 137, which
                // GetEncodedChar wraps to 43.
                encodeBytes.Add(GetEncodedChar(plaintextBytes[j], charIncrement, increment));

                // The filler value starts as the first encoded byte plus 3, then moves halfway
                // toward each new encoded byte with byte wrap-around; 0 is replaced by 65, so
                // fillers are never zero, which DecryptString relies on when it drops zero bytes.
                if (fillerSeed == 0)
                {
                    fillerSeed = (byte)(encodeBytes[encodeBytesCounter - 1] + m_FillerCharFrequency);
                }
                else
                {
                    fillerSeed += (byte)((encodeBytes[encodeBytesCounter - 1] - fillerSeed) / 2);
                }

                if (fillerSeed == 0)
                {
                    fillerSeed = m_BaseLetter;
                }

                // A filler follows the 1st, 4th, 7th and later every third encoded byte, placing
                // fillers at positions 1, 5, 9 and so on of encodeBytes, the pattern DecryptString
                // skips.
                if (((plaintextBytes.Count - j - 1) % m_FillerCharFrequency) == 0)
                {
                    encodeBytes.Add(fillerSeed);
                }
            }

            // Now translate them into character set of only 'A' to 'P' for storage in registry.
            // This will make each character of the stored string represent the top 4 bits of
            // each bunch of 4

            int encodeBytesSize = encodeBytes.Count;
            // Ceiling division: 171 bytes give 43 groups, the last holding three bytes and one
            // zero pad.
            int iterations = (encodeBytes.Count + bunch - 1) / bunch;

            for (int j = 0; j < iterations; j++)
            {
                for (i = 0; i < bunch; i++)
                {
                    if (encodeBytesSize <= (j * bunch + i))
                    {
                        // Last bunch may not be completely full; in this case pad with zeros
                        charsToBeEncoded[i] = 0;
                    }
                    else
                    {
                        charsToBeEncoded[i] = encodeBytes[j * bunch + i];
                    }
                }

                // Bit slicing: output character k carries bit 7-k of each of the four bytes, the
                // first byte counting 8 and the last 1, so each character is 65 plus 0..15.
                encodedChars[0] = (byte)(m_BaseLetter + ((charsToBeEncoded[0] & 0x80) >> 4) + ((charsToBeEncoded[1] & 0x80) >> 5) + ((charsToBeEncoded[2] & 0x80) >> 6) + ((charsToBeEncoded[3] & 0x80) >> 7));
                encodedChars[1] = (byte)(m_BaseLetter + ((charsToBeEncoded[0] & 0x40) >> 3) + ((charsToBeEncoded[1] & 0x40) >> 4) + ((charsToBeEncoded[2] & 0x40) >> 5) + ((charsToBeEncoded[3] & 0x40) >> 6));
                encodedChars[2] = (byte)(m_BaseLetter + ((charsToBeEncoded[0] & 0x20) >> 2) + ((charsToBeEncoded[1] & 0x20) >> 3) + ((charsToBeEncoded[2] & 0x20) >> 4) + ((charsToBeEncoded[3] & 0x20) >> 5));
                encodedChars[3] = (byte)(m_BaseLetter + ((charsToBeEncoded[0] & 0x10) >> 1) + ((charsToBeEncoded[1] & 0x10) >> 2) + ((charsToBeEncoded[2] & 0x10) >> 3) + ((charsToBeEncoded[3] & 0x10) >> 4));
                encodedChars[4] = (byte)(m_BaseLetter + (charsToBeEncoded[0] & 0x08) + ((charsToBeEncoded[1] & 0x08) >> 1) + ((charsToBeEncoded[2] & 0x08) >> 2) + ((charsToBeEncoded[3] & 0x08) >> 3));
                encodedChars[5] = (byte)(m_BaseLetter + ((charsToBeEncoded[0] & 0x04) << 1) + (charsToBeEncoded[1] & 0x04) + ((charsToBeEncoded[2] & 0x04) >> 1) + ((charsToBeEncoded[3] & 0x04) >> 2));
                encodedChars[6] = (byte)(m_BaseLetter + ((charsToBeEncoded[0] & 0x02) << 2) + ((charsToBeEncoded[1] & 0x02) << 1) + (charsToBeEncoded[2] & 0x02) + ((charsToBeEncoded[3] & 0x02) >> 1));
                encodedChars[7] = (byte)(m_BaseLetter + ((charsToBeEncoded[0] & 0x01) << 3) + ((charsToBeEncoded[1] & 0x01) << 2) + ((charsToBeEncoded[2] & 0x01) << 1) + (charsToBeEncoded[3] & 0x01));

                for (int k = 0; k < 8; k++)
                {
                    finalBytes.Add(encodedChars[k]);
                }
            }

            // Tack on random number
            finalBytes.Add(randNumberChar);

            // All output bytes are in 65..80 or 67..76, so the UTF-8 conversion yields one
            // character per byte.
            byte[] finalBytesArray = finalBytes.ToArray();
            return new String(System.Text.Encoding.UTF8.GetChars(finalBytesArray));
        } 

        /// <summary>
        /// Reverses EncryptString given the same key; strings of length 0 or 1 give an empty
        /// result. Bit groups are reassembled into bytes, zero bytes dropped, fillers skipped, and
        /// the remaining bytes un-shifted from the end, which restores the original byte order.
        /// </summary>
        private static string DecryptString(string encryptedText, int charIncrement)
        {
            if (encryptedText.Length <= 1)
            {
                return string.Empty;
            }

            // Prepare for decoding
            if (charIncrement < m_CharIncrementMin)
            {
                charIncrement = m_CharIncrementMin;
            }
            if (charIncrement > m_CharIncrementMax)
            {
                charIncrement = m_CharIncrementMax;
            }

            // Extract the random value that was used to prevent the encryption algorithm from producing the same
            // output for everyone. It was a number from 0 to 9, stored as the last character of the string
            // offset by 67.
            byte[] encryptedBytes = System.Text.Encoding.UTF8.GetBytes(encryptedText);
            // EncryptString writes 67 to 76 here, giving a random value of 0 to 9.
            int randomValue = encryptedBytes[encryptedBytes.Length - 1] - m_RandomNumberCharOffset;
            
            // Add the randomly generated value to the character increment
            charIncrement += randomValue;

            // Perform the decoding
            int encodedCharPosition = 0;
            byte[] encodedChars = new byte[4];
            byte[] charsToDecode = new byte[8]; // Must be an array of 8
            List<byte> decodedBytes = new List<byte>();

            // Groups of eight characters, ignoring the trailing random character: 345 characters
            // give (344 + 7) / 8 = 43 groups.
            int encryptedBytesRequiredArraySize = (encryptedBytes.Length - 1 + charsToDecode.Length - 1) / charsToDecode.Length;

            for (int i = 0; i < encryptedBytesRequiredArraySize; i++)
            {
                for (int j = 0; j < charsToDecode.Length; j++)
                {
                    // i * encodedChars.Length * 2 is i * 8, the start of group i; each character
                    // minus 65 gives back its 4-bit value.
                    charsToDecode[j] = (byte)(encryptedBytes[i * encodedChars.Length * 2 + j] - m_BaseLetter);
                }

                // Inverse of the slicing: byte m takes bit 3-m of each of the eight values, the
                // first value supplying the top bit.
                encodedChars[0] = (byte)(((charsToDecode[0] & 0x08) << 4) + ((charsToDecode[1] & 0x08) << 3) + ((charsToDecode[2] & 0x08) << 2) + ((charsToDecode[3] & 0x08) << 1) + ((charsToDecode[4] & 0x08)) + ((charsToDecode[5] & 0x08) >> 1) + ((charsToDecode[6] & 0x08) >> 2) + ((charsToDecode[7] & 0x08) >> 3));
                encodedChars[1] = (byte)(((charsToDecode[0] & 0x04) << 5) + ((charsToDecode[1] & 0x04) << 4) + ((charsToDecode[2] & 0x04) << 3) + ((charsToDecode[3] & 0x04) << 2) + ((charsToDecode[4] & 0x04) << 1) + ((charsToDecode[5] & 0x04)) + ((charsToDecode[6] & 0x04) >> 1) + ((charsToDecode[7] & 0x04) >> 2));
                encodedChars[2] = (byte)(((charsToDecode[0] & 0x02) << 6) + ((charsToDecode[1] & 0x02) << 5) + ((charsToDecode[2] & 0x02) << 4) + ((charsToDecode[3] & 0x02) << 3) + ((charsToDecode[4] & 0x02) << 2) + ((charsToDecode[5] & 0x02) << 1) + ((charsToDecode[6] & 0x02)) + ((charsToDecode[7] & 0x02) >> 1));
                encodedChars[3] = (byte)(((charsToDecode[0] & 0x01) << 7) + ((charsToDecode[1] & 0x01) << 6) + ((charsToDecode[2] & 0x01) << 5) + ((charsToDecode[3] & 0x01) << 4) + ((charsToDecode[4] & 0x01) << 3) + ((charsToDecode[5] & 0x01) << 2) + ((charsToDecode[6] & 0x01) << 1) + ((charsToDecode[7] & 0x01)));

                // Skip the zero bytes used as padding
                for (int j = 0; j < encodedChars.Length; j++)
                {
                    // Dropping zeros removes the pad in the last group; encoded bytes in 32..125
                    // and fillers are never zero.
                    if (encodedChars[j] > 0)
                    {
                        decodedBytes.Add(encodedChars[j]);
                    }
                }
            }

            // Convert it back to printable chars and remove fillers
            encodedCharPosition = 0;
            int increment = 0;

            List<byte> finalUnencodedChars = new List<byte>();

            // Encoding ran backwards, so walking from the end visits bytes in original index order
            // and encodedCharPosition equals the index j that EncryptString used for the offset.
            for (int j = decodedBytes.Count - 1; j >= 0; j--)
            {
                // Fillers sit at indices 1, 5, 9 and so on, where (j - 1) % 4 is 0; for j = 0 it
                // is -1 in C#, so index 0 is kept.
                if (((j - 1) % (m_FillerCharFrequency + 1)) != 0)
                {
                    if ((encodedCharPosition % 2) == 1)
                    {
                        increment = encodedCharPosition % m_CharIncrementModulus;
                    }
                    else
                    {
                        increment = -(encodedCharPosition % m_CharIncrementModulus);
                    }

                    // Continuing the example: 43 - 10 - 7 = 26 is below 32 and wraps to 120.
                    finalUnencodedChars.Add(GetUnencodedChar(decodedBytes[j], charIncrement, increment));
                    encodedCharPosition++;
                }
            }

            // We have to trim trailing whitespace, otherwise we will not be able to parse correctly. For example,
            // admin becomes admin[trailing whitespace] which will not compare equal.
            string retVal = new String(System.Text.Encoding.UTF8.GetChars(finalUnencodedChars.ToArray()));
            return retVal.Trim();
        }

        /// <summary>
        /// Shifts a byte in 32..125 by both increments and wraps it back into that range by adding
        /// or subtracting 94; bytes outside the range, such as UTF-8 bytes of non-ASCII text, pass
        /// through unchanged.
        /// </summary>
        static private byte GetEncodedChar(
            byte unencodedChar,
            int incrementValue1,
            int incrementValue2)
        {
            // If the charcter is not in the range m_CharEncodeMin-m_CharEncodeMax, just
            // return the input character.
            if (unencodedChar < m_CharEncodeMin || unencodedChar > m_CharEncodeMax)
            {
                return unencodedChar;
            }

            // Adjust the character being encoded.  The input characters will be in the range of
            // m_CharEncodeMin-m_CharEncodeMax.
            int encodedChar = unencodedChar + incrementValue1 + incrementValue2;
            if (encodedChar > m_CharEncodeMax)
            {
                encodedChar = encodedChar - m_CharEncodeDifference;
            }
            else if (encodedChar < m_CharEncodeMin)
            {
                encodedChar = encodedChar + m_CharEncodeDifference;
            }

            return (byte)encodedChar;
        }

        /// <summary>
        /// Inverse of GetEncodedChar: subtracts the same increments and wraps by 94. Encoding maps
        /// 32..125 onto itself, so the range test gives the same answer on both sides and
        /// out-of-range bytes pass through both ways.
        /// </summary>
        static private byte GetUnencodedChar(
            byte encodedChar,
            int incrementValue1,
            int incrementValue2)
        {
            // If the charcter is not in the range m_CharEncodeMin-m_CharEncodeMax, just
            // return the input character.
            if (encodedChar < m_CharEncodeMin || encodedChar > m_CharEncodeMax)
            {
                return encodedChar;
            }

            // Adjust the character being encoded.  The input characters will be in the range of
            // m_CharEncodeMin-m_CharEncodeMax.
            int unencodedChar = encodedChar - incrementValue1 - incrementValue2;
            if (unencodedChar > m_CharEncodeMax)
            {
                unencodedChar = unencodedChar - m_CharEncodeDifference;
            }
            else if (unencodedChar < m_CharEncodeMin)
            {
                unencodedChar = unencodedChar + m_CharEncodeDifference;
            }


            return (byte)unencodedChar;
        }
        #endregion // string encryption/decryption methods

        #endregion // Password encryption/decryption methods
    }
}
