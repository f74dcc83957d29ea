using System;
using System.Runtime.InteropServices;

namespace TTIntegrationDotNet
{
    // The structures passed to the integration library. They are blittable, so that the library can fill in
    // a structure passed by [In] ref; strings are pointers to native strings.

    [StructLayout(LayoutKind.Sequential)]
    struct ConnectionInfoShim_v4
    {
        /// <summary>
        /// Sequential layout maps fields one to one, so order and types must match the native side
        /// exactly. ServerPort is Int16, so ports above 32767 do not fit.
        /// </summary>
        public IntPtr ServerName;
        public IntPtr ServerAddress;
        public Int16 ServerPort;
        public IntPtr Username;
        public IntPtr Password;
        /// <summary>
        /// Int32 rather than bool keeps the struct blittable, as the note above requires.
        /// </summary>
        public Int32 IsSingleSignOn;
        public IntPtr PublicKey;
        public IntPtr ProjectName;
        public UInt32 ProjectID;
        public Guid ProjectUUID;
    }

    [StructLayout(LayoutKind.Sequential)]
    struct SpecificWorkspaceLoginInfoShim_v4
    {
        /// <summary>
        /// The whole connection structure is embedded by value, not by pointer, so its size and
        /// layout are part of this one.
        /// </summary>
        public ConnectionInfoShim_v4 LoginInfo;
        public Int32 SaveFullPath;
        public IntPtr WorkspaceLocation;
        public Int32 Deleted;
        public UInt32 SequenceNumber;
    }

    [StructLayout(LayoutKind.Sequential)]
    struct VSAddinOptionsShim_v4
    {
        public Int32 WorkspaceOpenedOption;
        public Int32 NoWorkspaceOption;
        public ConnectionInfoShim_v4 DefaultLoginInfo;
        /// <summary>
        /// Pointer paired with the count below; both must describe the same list.
        /// </summary>
        public IntPtr WorkspaceSpecificLoginInfoList;
        public Int32 WorkspaceSpecificLoginInfoCount;
    }

    [StructLayout(LayoutKind.Sequential)]
    struct ItemInfoShim_v2
    {
        public TableID ItemType;
    }

    [StructLayout(LayoutKind.Sequential)]
    struct RenamedStringInfoShim_v1
    {
        public IntPtr Tag;
        public IntPtr Value;
    }

    // Passed only by entry points that nothing calls.
    struct WindowOptionsShim_v1 { }
    struct ElectronicSignatureInfoShim_v1 { }
    struct ElectronicSignatureInfoShim_v3 { }
    struct CreateScriptInfoShim_v1 { }
    struct ConnectionInfoShim_v3 { }
    struct VSAddinOptionsShim_v3 { }
    struct SCCIAttachActionInfoShim_v1 { }
    delegate void AddItemCallback();
}
