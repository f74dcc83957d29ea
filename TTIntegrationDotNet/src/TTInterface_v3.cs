/*
 * Declares the version 3 P/Invoke bindings into TTIntegration64.dll for connecting, checking the
 * server version, listing projects, showing the options dialog, adding items and SCCI attachments,
 * and releasing what the library hands back. Getter calls return data through ref structs or
 * IntPtr outputs, and each kind has a matching free export. The class has no access modifier, so
 * it is internal to this assembly.
 */
using System;
using System.Runtime.InteropServices;

namespace TTIntegrationDotNet
{
    static class TTInterface_v3
    {
        /// <summary>
        /// Attribute arguments must be compile-time constants, so each interface class repeats the
        /// library name; renaming the DLL means changing every copy.
        /// </summary>
        const string IntegrationLibraryName = "TTIntegration64.dll";

        [DllImport(TTInterface_v3.IntegrationLibraryName, EntryPoint = "ngConnect_v3")]
        public static extern ErrorCode ngConnect([In] ref ConnectionInfoShim_v3 connectionInfo, [In] IntPtr pBuffer);

        /// <summary>
        /// ppOutConnection is passed by reference, so the library can write a native pointer back
        /// into the caller's IntPtr.
        /// </summary>
        [DllImport(TTInterface_v3.IntegrationLibraryName, EntryPoint = "mConfigureConnection_v3")]
        public static extern ErrorCode mConfigureConnection([In] Int32 parentHandle, [In] ref ConnectionInfoShim_v3 pInConnection, [MarshalAs(UnmanagedType.Bool)][In] bool bUseSCMLoginInformation, [In, Out] ref IntPtr ppOutConnection, [In] IntPtr pBuffer);
        
        /// <summary>
        /// projectList receives a pointer that stays native; pass it to ngFreeProjectList once it
        /// has been read.
        /// </summary>
        [DllImport(TTInterface_v3.IntegrationLibraryName, EntryPoint = "ngGetProjectList_v3")]
        public static extern ErrorCode ngGetProjectList([In] ref ConnectionInfoShim_v3 connectionInfo, [Out] out IntPtr projectList, [In] IntPtr pBuffer);

        /// <summary>
        /// This binds the _v1 export even though the class is version 3, and TTInterface_v4 binds
        /// the same export.
        /// </summary>
        [DllImport(TTInterface_v3.IntegrationLibraryName, EntryPoint = "ngFreeProjectList_v1")]
        public static extern void ngFreeProjectList([In] IntPtr projectList);

        [DllImport(TTInterface_v3.IntegrationLibraryName, EntryPoint = "ngIsProperVersion_v3")]
        public static extern ErrorCode ngIsProperVersion([In] ref ConnectionInfoShim_v3 connectionInfo, [In] IntPtr pBuffer);

        [DllImport(TTInterface_v3.IntegrationLibraryName, EntryPoint = "ngAddItem_v3")]
        public static extern ErrorCode ngAddItem([In] ref ItemInfoShim_v2 item, [In] ref ElectronicSignatureInfoShim_v3 esig, [In] IntPtr pBuffer);

        [DllImport(TTInterface_v3.IntegrationLibraryName, EntryPoint = "ngGetConnectionOptions_v3")]
        public static extern ErrorCode ngGetConnectionOptions([In] ref ConnectionInfoShim_v3 connectionInfo, [In] IntPtr pBuffer);

        /// <summary>
        /// Both overloads bind the same native export: this one marshals a managed struct by
        /// reference, and the IntPtr overload below passes a raw pointer without marshaling any
        /// struct.
        /// </summary>
        [DllImport(TTInterface_v3.IntegrationLibraryName, EntryPoint = "ngFreeConnectOptions_v3")]
        public static extern void ngFreeConnectOptions([In, Out] ref ConnectionInfoShim_v3 connectionInfo);

        [DllImport(TTInterface_v3.IntegrationLibraryName, EntryPoint = "ngFreeConnectOptions_v3")]
        public static extern void ngFreeConnectOptions([In] IntPtr connectionInfo);

        /// <summary>
        /// The input options go in read-only, and outAddinOptions is filled by the library.
        /// ngFreeAddinOptions takes that same struct type.
        /// </summary>
        [DllImport(TTInterface_v3.IntegrationLibraryName, EntryPoint = "mShowVSOptionsDialog_v3")]
        public static extern ErrorCode mShowVSOptionsDialog([In] ref VSAddinOptionsShim_v3 inAddinOptions, [In, Out] ref VSAddinOptionsShim_v3 outAddinOptions, [In] IntPtr workspace, [In] Int32 parentHandle, [In] IntPtr pBuffer);

        [DllImport(TTInterface_v3.IntegrationLibraryName, EntryPoint = "ngFreeAddinOptions_v3")]
        public static extern void ngFreeAddinOptions([In, Out] ref VSAddinOptionsShim_v3 pAddinOptions);

        [DllImport(TTInterface_v3.IntegrationLibraryName, EntryPoint = "ngAddSCCIAttach_v3")]
        public static extern ErrorCode ngAddSCCIAttach([In] ref SCCIAttachActionInfoShim_v1 attaches, [In] ref ElectronicSignatureInfoShim_v3 esig, [In] IntPtr pBuffer);
    }
}
