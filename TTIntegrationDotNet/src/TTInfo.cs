using System;
using System.Collections.Generic;
using System.IO;

namespace TTIntegrationDotNet
{
    /// <summary>
    /// Identifies a TestTrack project by name, ID or UUID
    /// </summary>
    public class ProjectIdentifierInfo_v1
    {
        public string ProjectName = String.Empty;
        public UInt32 ProjectID;
        public Guid ProjectUUID;
    }

    /// <summary>
    /// The server, login and project of a connection
    /// </summary>
    public class ConnectionInfo_v4
    {
        public string ServerName = String.Empty;
        public string ServerAddress = String.Empty;
        public Int16 ServerPort;
        public string Username = String.Empty;
        public string Password = String.Empty;
        public bool IsSingleSignOn;
        public string PublicKey = String.Empty;
        /// <summary>
        /// This is never null by default; the conversion to the native structure reads its fields
        /// without a check.
        /// </summary>
        public ProjectIdentifierInfo_v1 ProjectIdentifier = new ProjectIdentifierInfo_v1();
    }

    /// <summary>
    /// The login to use for one workspace (solution)
    /// </summary>
    public class SpecificWorkspaceLoginInfo_v4
    {
        public ConnectionInfo_v4 LoginInfo = new ConnectionInfo_v4();
        /// <summary>
        /// When set, WorkspaceLocation holds the solution's full path; otherwise it holds only the
        /// file name.
        /// </summary>
        public bool SaveFullPath;
        public string WorkspaceLocation = String.Empty;
        /// <summary>
        /// Deleted entries stay in the list, but FindWorkspaceOverride skips them.
        /// </summary>
        public bool Deleted;
        public uint SequenceNumber;
    }

    /// <summary>
    /// The workspace specific logins
    /// </summary>
    public class SpecificWorkspaceLoginInfoCollection_v4 : List<SpecificWorkspaceLoginInfo_v4>
    {
        /// <summary>
        /// Finds the login kept for the solution: by its full path where the full path is saved, else by its file name
        /// </summary>
        public SpecificWorkspaceLoginInfo_v4 FindWorkspaceOverride(string solutionPath)
        {
            // Returns the first entry not deleted that matches, or null. For C:\src\App.sln, a
            // full-path entry must read C:\src\App.sln and a file-name entry App.sln, with case
            // ignored.
            return Find((SpecificWorkspaceLoginInfo_v4 item) =>
                !item.Deleted &&
                String.Equals(item.WorkspaceLocation, item.SaveFullPath ? solutionPath : Path.GetFileName(solutionPath), StringComparison.OrdinalIgnoreCase));
        }
    }

    /// <summary>
    /// The Visual Studio add-in's login options
    /// </summary>
    public class VSAddinOptions_v4
    {
        public WorkspaceOpenedOptions WorkspaceOpenedOption;
        public NoWorkspaceOptions NoWorkspaceOption;
        public ConnectionInfo_v4 DefaultLoginInfo = new ConnectionInfo_v4();
        public SpecificWorkspaceLoginInfoCollection_v4 WorkspaceSpecificLoginInfoList = new SpecificWorkspaceLoginInfoCollection_v4();
    }

    /// <summary>
    /// An item to add
    /// </summary>
    public class ItemInfo_v1
    {
        public TableID ItemType;
    }

    /// <summary>
    /// A field code (such as %DFUS_L%) and the word the project uses for it
    /// </summary>
    public class RenamedStringInfo_v1
    {
        /// <summary>
        /// Unlike the other string fields, these start as null.
        /// </summary>
        public string Tag;
        public string Value;
    }

    public class RenamedStringInfoCollection_v1 : List<RenamedStringInfo_v1>
    {
    }
}
