/*
 * Declares the version 4 P/Invoke bindings into TTIntegration64.dll for connecting, checking the
 * server version, listing projects, getting and freeing connection options, and showing and
 * freeing VS add-in options. These use the _v4 shim structs and exports, and each C# name stays
 * the same as in TTInterface_v3, so callers switch versions by switching class. The class is
 * internal because it has no access modifier.
 */
using System;
using System.Runtime.InteropServices;

namespace TTIntegrationDotNet
{
    static class TTInterface_v4
    {
        const string IntegrationLibraryName = "TTIntegration64.dll";

        [DllImport(TTInterface_v4.IntegrationLibraryName, EntryPoint = "ngConnect_v4")]
        public static extern ErrorCode ngConnect([In] ref ConnectionInfoShim_v4 connectionInfo, [In] IntPtr pBuffer);

        /// <summary>
        /// The library writes a native pointer into ppOutConnection. parentHandle crosses as a
        /// 32-bit integer.
        /// </summary>
        [DllImport(TTInterface_v4.IntegrationLibraryName, EntryPoint = "mConfigureConnection_v4")]
        public static extern ErrorCode mConfigureConnection([In] Int32 parentHandle, [In] ref ConnectionInfoShim_v4 pInConnection, [MarshalAs(UnmanagedType.Bool)][In] bool bUseSCMLoginInformation, [In, Out] ref IntPtr ppOutConnection, [In] IntPtr pBuffer);

        [DllImport(TTInterface_v4.IntegrationLibraryName, EntryPoint = "ngGetProjectList_v4")]
        public static extern ErrorCode ngGetProjectList([In] ref ConnectionInfoShim_v4 connectionInfo, [Out] out IntPtr projectList, [In] IntPtr pBuffer);

        /// <summary>
        /// Still bound to the _v1 export that TTInterface_v3 uses, so a project list from either
        /// version's ngGetProjectList is released the same way.
        /// </summary>
        [DllImport(TTInterface_v4.IntegrationLibraryName, EntryPoint = "ngFreeProjectList_v1")]
        public static extern void ngFreeProjectList([In] IntPtr projectList);

        [DllImport(TTInterface_v4.IntegrationLibraryName, EntryPoint = "ngIsProperVersion_v4")]
        public static extern ErrorCode ngIsProperVersion([In] ref ConnectionInfoShim_v4 connectionInfo, [In] IntPtr pBuffer);

        [DllImport(TTInterface_v4.IntegrationLibraryName, EntryPoint = "ngGetConnectionOptions_v4")]
        public static extern ErrorCode ngGetConnectionOptions([In] ref ConnectionInfoShim_v4 connectionInfo, [In] IntPtr pBuffer);

        [DllImport(TTInterface_v4.IntegrationLibraryName, EntryPoint = "ngFreeConnectOptions_v4")]
        public static extern void ngFreeConnectOptions([In, Out] ref ConnectionInfoShim_v4 connectionInfo);

        /// <summary>
        /// This is the same native export as the ref overload above, for a caller that holds only a
        /// raw pointer.
        /// </summary>
        [DllImport(TTInterface_v4.IntegrationLibraryName, EntryPoint = "ngFreeConnectOptions_v4")]
        public static extern void ngFreeConnectOptions([In] IntPtr connectionInfo);

        /// <summary>
        /// outAddinOptions is marshaled in both directions so the library can fill it, and
        /// ngFreeAddinOptions accepts it afterward.
        /// </summary>
        [DllImport(TTInterface_v4.IntegrationLibraryName, EntryPoint = "mShowVSOptionsDialog_v4")]
        public static extern ErrorCode mShowVSOptionsDialog([In] ref VSAddinOptionsShim_v4 inAddinOptions, [In, Out] ref VSAddinOptionsShim_v4 outAddinOptions, [In] IntPtr workspace, [In] Int32 parentHandle, [In] IntPtr pBuffer);

        [DllImport(TTInterface_v4.IntegrationLibraryName, EntryPoint = "ngFreeAddinOptions_v4")]
        public static extern void ngFreeAddinOptions([In, Out] ref VSAddinOptionsShim_v4 pAddinOptions);
    }
}
