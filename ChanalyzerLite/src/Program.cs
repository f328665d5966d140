/*
 * Starts the desktop application: it loads resources, wires the buttons of the unhandled-exception
 * dialog, then takes a named mutex so that only one instance runs. If this process created the
 * mutex, it builds the workspace and runs the message loop on its main form. The workspace holds
 * the main form, the views, an access point data provider fed by a network scanner, the graphs and
 * a file handler. Otherwise it only shows an already-running message. Resources are initialized
 * first because the exception dialog setup and that message both read strings through
 * ResourceService.
 */
using System;
using System.Text;
using System.Windows.Forms;
using System.Threading;
using Cohiba;
using Cohiba.Core.Workspace;
using Cohiba.Core;
using Cohiba.Core.Commands;
using Cohiba.Core.UI;
using RalnoVan.UI;
using RalnoVan.UI.Views;
using TD.SandDock;
using Ralnovan.Core.IO;
using RalnoVan.UI.Models;
using RalnoVan.WiFi;
using System.IO;
using System.ComponentModel;
using RalnoVan.Utils;

namespace Chanalyzer.Lite
{
    static class Program
    {
	/// <summary>
	/// Name of the named mutex that detects a running instance; if another process already holds
	/// this name, createdNew comes back false in Main.
	/// </summary>
	private static readonly string APP_MUTEX = "WiSpy.0";
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            InitializeStaticServices();
            UnhandledExceptionDlg exDlg = new UnhandledExceptionDlg();
            InitializeExceptionHandler(exDlg);

            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            bool createdNew = false;
            // Because initial ownership is requested, createdNew is true only when this call
            // created the mutex; a second launch gets false and shows the message instead of
            // building a workspace.
            System.Threading.Mutex appMutex = new System.Threading.Mutex(true, APP_MUTEX, out createdNew);
            if (createdNew)
            {
                IWorkspace myWorkspace = CreateWorkspace(exDlg);
                Run(myWorkspace);
            }
            else
            {
                MessageBox.Show(ResourceService.GetString("ChanalyzerInstanceAlreadyExists"));
            }
            // Keeps the mutex reachable until Main returns, so the garbage collector cannot close
            // it during Application.Run and let a second instance start.
            GC.KeepAlive(appMutex);
        }

	private static void InitializeStaticServices()
	{
            //Initialize Resources. This is so GetString can be accessed from 
            //static contexts (Thread methods, event handlers, etc.
            ResourceService.Initialize();
	}

        private static void InitializeExceptionHandler(UnhandledExceptionDlg exDlg)
        {
            // The dialog's checkbox offers to turn off the 3D view; it starts unchecked, and its
            // state is saved as the inverse of Enable3D in the send handler.
            exDlg.UserPrefChecked = false;
            exDlg.UserPrefText = ResourceService.GetString("Disable3D");

            // Shows the same report sections as the clipboard and mail text, but in a message box
            // and without the description header.
            exDlg.OnShowErrorReportClick += delegate(object sender, SendExceptionClickEventArgs ar)
            {
                MessageBox.Show("[Message]\r\n" + ar.UnhandledException.Message 
                    + "\r\n\r\n[Version]\r\n" + Application.ProductVersion 
                    + "\r\n\r\n[WinVer]\r\n" + Environment.OSVersion.VersionString
                    + "\r\n\r\n[Platform]\r\n" + Environment.GetEnvironmentVariable("PROCESSOR_ARCHITECTURE")
                    + "\r\n\r\n[StackTrace]\r\n" + ar.UnhandledException + "\r\n\r\n");
            };

            exDlg.OnCopyToClipboardClick += delegate(object sender, SendExceptionClickEventArgs ar)
            {
                try
                {
                    // The report is built and copied on a separate thread; a failure to copy inside
                    // it is caught there, since the catch below only covers starting the thread.
                    Thread thread = new Thread(delegate()
                        {
                            string errorDlgMsg = ResourceService.GetString("ErrorDescriptionMessage");
                            errorDlgMsg += "[Description]\r\n\r\n\r\n\r\n";
                            errorDlgMsg += "[Message]\r\n" + ar.UnhandledException.Message + "\r\n\r\n";
                            errorDlgMsg += "[Version]\r\n" + Application.ProductVersion + "\r\n\r\n";
                            errorDlgMsg += "[WinVer]\r\n" + Environment.OSVersion.VersionString + "\r\n\r\n";
                            errorDlgMsg += "[Platform]\r\n" + Environment.GetEnvironmentVariable("PROCESSOR_ARCHITECTURE") + "\r\n\r\n";
                            errorDlgMsg += "[StackTrace]\r\n" + ar.UnhandledException + "\r\n\r\n";
                            // There seems to be an intermittent bug that Clipboard operations may fail often when ran on the UI thread 
                            try
                            {
                                Clipboard.SetText(errorDlgMsg);
                            }
                            catch (Exception)
                            {
                            }
                        });
                    // Clipboard access needs a single-threaded apartment, and the apartment state
                    // must be set before Start.
                    thread.SetApartmentState(System.Threading.ApartmentState.STA);
                    thread.Start();
                }
                catch (Exception)
                {
                }
            };

            exDlg.OnSendExceptionClick += delegate(object sender, SendExceptionClickEventArgs ar)
            {
                // A mail message is built only when the user chose to send details; the 3D
                // preference is saved and the application exits either way.
                if (ar.SendExceptionDetails)
                {
                    string errorDlgMsg = ResourceService.GetString("ErrorDescriptionMessage");
                    errorDlgMsg += "[Description]\r\n\r\n\r\n\r\n";
                    errorDlgMsg += "[Message]\r\n" + ar.UnhandledException.Message + "\r\n\r\n";
                    errorDlgMsg += "[Version]\r\n" + Application.ProductVersion + "\r\n\r\n";
                    errorDlgMsg += "[WinVer]\r\n" + Environment.OSVersion.VersionString + "\r\n\r\n";
                    errorDlgMsg += "[Platform]\r\n" + Environment.GetEnvironmentVariable("PROCESSOR_ARCHITECTURE") + "\r\n\r\n";
                    errorDlgMsg += "[StackTrace]\r\n" + ar.UnhandledException + "\r\n\r\n";
                    // The subject comes from resources and the body is the report text built just
                    // above; the mail is addressed to one fixed recipient before its dialog is
                    // shown.
                    MapiMailMessage mail = new MapiMailMessage(ResourceService.GetString("ChanalyzerLiteErrorReport"), errorDlgMsg);
                    mail.Recipients.Add("error.reports@support.example");
                    mail.ShowDialog(true);
                }

                // A checked box means turn off 3D, so the stored value is negated; CreateWorkspace
                // reads Enable3D only at startup, so the change applies on the next launch.
                Properties.Settings.Default.Enable3D = !ar.UserPrefChecked;
                Properties.Settings.Default.Save();

                Application.Exit();
            };
        }

        /// <summary>
        /// Loads the adapter vendor table from oui.txt beside the executable; a load failure only
        /// shows a warning, and the lookup is still returned, possibly empty or partly filled, so
        /// startup continues.
        /// </summary>
        static AdapterVendors CreateVendorLookup()
        {
            // For example, an executable in C:\App gives the path C:\App\oui.txt.
            string filePath = Path.GetDirectoryName(Application.ExecutablePath) 
                + Path.DirectorySeparatorChar + "oui.txt";
            AdapterVendors adapterVendorLookup = new AdapterVendors();
            try
            {
                adapterVendorLookup.LoadFromOui(filePath);
            }
            catch
            {
                string msg = String.Format("File \"{0}\" could not be loaded", filePath);
                MessageBox.Show(msg, "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
            }
            return adapterVendorLookup;
        }

        /// <summary>
        /// Builds and cross-links the application objects. The controller exists before the command
        /// factory and the menu builder that use it, and the main form is stored as
        /// workspace.Window before APDataProvider and ChannelModel receive that window as their
        /// Control.
        /// </summary>
        static IWorkspace CreateWorkspace(UnhandledExceptionDlg exDlg)
        {
            //Create ToolLoader, Application Component (that brings everything together)
            //Workspace, CommandFactory and ApplicationController
            IToolLoader toolLoader = new ToolLoader();
            IWorkspace workspace = new DefaultWorkspace(toolLoader);
            ThreePaneControl dataView = new ThreePaneControl();
            IApplicationController appController = new ApplicationController(workspace, dataView);
            workspace.ApplicationController = appController;

            //Build MenuStrip following the Cohiba pattern
            MarkerCollection markerCollection = new MarkerCollection();
            workspace.MarkerCollection = markerCollection;
            ICommandFactory commandFactory = new DefaultCommandFactory(appController);
            IMenuBuilder menuBuilder = new MenuBuilder(commandFactory, workspace);

            MainForm mainform = new MainForm(workspace, menuBuilder);
            workspace.Window = mainform;
            workspace.Title = "Chanalyzer Lite";

            INetworkScanner scanner = new NetworkScanner(new WirelessAdapterProvider());
            APDataProvider dataProvider = new APDataProvider(scanner, workspace.Window as Control, 
			                                     CreateVendorLookup());
            workspace.APDataProvider = dataProvider;
            // One provider instance is shared by the workspace, the controller, the toolbar and
            // the network graph, so they all read the same scan data.
            appController.APDataProvider = dataProvider;
            mainform.NetworkToolbar.DataProvider = dataProvider;
            
            workspace.OpenView(dataView);
            // The user cannot close the data view.
            dataView.AllowClose = false;

            NetworkGraphController networkGraph = new NetworkGraphController(dataProvider);
            workspace.NetworkGraph = networkGraph;

            ChannelModel channelModel = new ChannelModel(workspace.Window as Control);
            ChannelGraphController channelGraph = new ChannelGraphController(channelModel);
            workspace.ChannelGraph = channelGraph;

            // Stays null when 3D is turned off or its view fails to construct; SABuilder then
            // receives null for the 3D view.
            ThreeDimensionalView tdView = null;
			if (Properties.Settings.Default.Enable3D)
			{
                try
                {
                    tdView = new ThreeDimensionalView();
                    workspace.OpenView(tdView);
                    tdView.AllowClose = false;
                }
                catch (ApplicationException ae)
                {
                    // Only ApplicationException is caught here; the setting is turned off and
                    // saved so later launches skip the 3D view, while other exception types
                    // propagate out of CreateWorkspace.
                    MessageBox.Show(ae.Message, "3D View Disabled", MessageBoxButtons.OK, 
				    MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                    Properties.Settings.Default.Enable3D = false;
                    Properties.Settings.Default.Save();
                }
            }

            // Runs after every view has been opened, so the reset sees the data view and, when
            // present, the 3D view.
            workspace.ResetActiveView();

            SABuilder sab = new SABuilder(dataView, tdView, workspace, networkGraph,
                                          channelGraph, markerCollection);
            // The channel source comes from SABuilder, which gets the views, graphs and marker
            // collection created above.
            workspace.ChannelSource = sab.ChannelSource;

            // SABuilder also acts as the controller's file handler; Start is called last, once
            // every reference the controller uses has been assigned.
            appController.FileHandler = sab;
            appController.Start();

            return workspace;
        }

        static void Run(IWorkspace workspace)
        {         
            try
            {
                // workspace.Window is the MainForm set in CreateWorkspace; this call blocks until
                // that form closes.
                Application.Run(workspace.Window as Form);

            }
            //Workaround to avoid disposed object exceptions when null specific event handlers
            //on Chanalyzer Lite Closing
            catch (ObjectDisposedException)
            {
            }

	}
    }
}
