// Fix to make this work with VS2022 and Pkg package
// reworked according to https://learn.microsoft.com/en-us/visualstudio/extensibility/how-to-use-asyncpackage-to-load-vspackages-in-the-background?view=vs-2022
using EnvDTE80;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;
using Alrelia.TTVS;
using System;
using System.ComponentModel.Design;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;
using System.Threading.Tasks;

namespace Alrelia.TTVS.VSPackage {
    /// <summary>
    /// Static class to hold the constants for all the command bar buttons
    /// </summary>
    static class GuidList {
        /// <summary>
        /// Used by the Guid attribute on TTVSPackage. Changing it gives the package a new identity
        /// in registration.
        /// </summary>
        public const string guidTTVSPackagePkgString = "917ea2fb-07d1-46ea-9e1a-62f0ebf34cbc";
        /// <summary>
        /// Menu commands are identified by this command set GUID together with their command ID.
        /// </summary>
        public const string guidTTVSPackageCmdSetString = "c29b91cd-f7a6-4d57-82bf-a8ba15ae330b";

        public static readonly Guid guidTTVSPackageCmdSet = new Guid(guidTTVSPackageCmdSetString);
    };

    /// <summary>
    /// This is the class that implements the package exposed by this assembly.
    ///
    /// The minimum requirement for a class to be considered a valid package for Visual Studio
    /// is to implement the IVsPackage interface and register itself with the shell.
    /// This package uses the helper classes defined inside the Managed Package Framework (MPF)
    /// to do it: it derives from the Microsoft.VisualStudio.Shell.AsyncPackage class
    /// that provides the implementation of the IVsPackage interface and uses the
    /// registration attributes defined in the framework to register itself and its
    /// components with the shell. These attributes tell the pkgdef creation
    /// utility what data to put into .pkgdef file.
    /// </summary>
    /// <remarks>
    /// To get loaded into VS, the package must be referred by &lt;Asset Type="Microsoft.VisualStudio.VsPackage" ...&gt; in .vsixmanifest file.
    /// </remarks>
    [PackageRegistration(UseManagedResourcesOnly = true, AllowsBackgroundLoading = true)]

    [InstalledProductRegistration("#110", "#112", "1.0", IconResourceID = 400)]

    [ProvideMenuResource("Menus.ctmenu", 1)]

    [Guid(GuidList.guidTTVSPackagePkgString)]

    // Ensure we can load this plugin at start time
    [ProvideAutoLoad(VSConstants.UICONTEXT.NoSolution_string, PackageAutoLoadFlags.BackgroundLoad)]
    [ProvideAutoLoad(VSConstants.UICONTEXT.SolutionExists_string, PackageAutoLoadFlags.BackgroundLoad)]

    // Register the service implementation that we expose
    [ProvideService(typeof(TTVSCommandManager), IsAsyncQueryable = true)]

    // Expose our service implementation (commandmanager) so all top level menus can use it
    public sealed class TTVSPackage : AsyncPackage {
        /// <summary>
        /// Default constructor of the package.
        /// Inside this method we just initialize the package.
        /// Place any other initialization code that you need in the InitializeAsync method.
        /// </summary>
        public TTVSPackage() { }

        /// <summary>
        /// May start on a background thread because the package allows background loading. It
        /// switches to the main thread before fetching UI services, because the window manager
        /// requires the UI thread.
        /// </summary>
        protected override async Task InitializeAsync(CancellationToken cancellationToken, IProgress<ServiceProgressData> progress) {
            // Ensure we can get to VS API calls
            await base.InitializeAsync(cancellationToken, progress);
            await this.JoinableTaskFactory.SwitchToMainThreadAsync(cancellationToken);

            // Get the top level objs to pass to our functional classes
            OleMenuCommandService commandService = await this.GetServiceAsync(typeof(IMenuCommandService)) as OleMenuCommandService;
            // An as-cast yields null if the service is missing or has another type. The managers
            // are built with whatever comes back.
            IVsUIShell vsUIShell = await this.GetServiceAsync(typeof(SVsUIShell)) as IVsUIShell;
            DTE2 application = await this.GetServiceAsync(typeof(SDTE)) as DTE2;

            // Construct functional classes and pass them to the master class
            TTVSWindowManager windowManager = new TTVSWindowManager(this, vsUIShell);
            // The window manager has to exist first because the command manager takes it.
            _commandManager = new TTVSCommandManager(application, vsUIShell, windowManager, commandService);

            // Hand out the command manager as the service that ProvideService declares
            AddService(typeof(TTVSCommandManager), (container, token, serviceType) => Task.FromResult<object>(_commandManager), true);
        }

        /// <summary>
        /// Cleans out any commands if the package is disposed.
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing) {
            // The null check makes a repeated Dispose skip the command manager.
            if (_commandManager != null) {
                _commandManager.Dispose();
                _commandManager = null;

                System.GC.SuppressFinalize(this);
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Set only in InitializeAsync. It is null before initialization and after disposal.
        /// </summary>
        private TTVSCommandManager _commandManager;
    }
}
