/*
 * A console-started WPF host that builds one plug-in in a window, so the plug-in can be tried on
 * its own. Main checks the mode and, for page, the argument count, then runs a HostWindow. The
 * window's constructor builds the plug-in for that mode with the shared HostInterop, and hooks
 * Loaded and Closing for plug-ins that need to be opened and closed. Every interop callback ends
 * up printed on the console.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace HostExample
{
    /// <summary>
    /// Creates one plug-in as the host does, chosen by the first argument:
    /// page &lt;DIDOSetting|DriverInstallWizard&gt; &lt;productLineId&gt; &lt;productModuleId&gt; [lcid],
    /// scope, bode, fft, params, login, remote [lcid]. The lcid defaults to 2052 (2057: English).
    /// </summary>
    internal static class Program
    {
        /// <summary>
        /// WPF requires its UI thread to be a single-threaded apartment.
        /// </summary>
        [STAThread]
        private static int Main(string[] args)
        {
            string[] modes = { "page", "scope", "bode", "fft", "params", "login", "remote" };
            // Extra arguments are not rejected. Page needs at least four arguments, e.g. "page
            // DIDOSetting 1 2".
            if (args.Length == 0 || Array.IndexOf(modes, args[0]) < 0 || (args[0] == "page" && args.Length < 4))
            {
                Console.WriteLine("usage: HostExample page <DIDOSetting|DriverInstallWizard> <productLineId> <productModuleId> [lcid]");
                Console.WriteLine("       HostExample scope|bode|fft|params|login");
                Console.WriteLine("       HostExample remote [lcid]");
                // Exit code 2 marks a usage error; otherwise Main returns the application's exit
                // code.
                return 2;
            }
            // Run blocks until the application shuts down, which by default happens when this, its
            // last window, closes.
            return new Application().Run(new HostWindow(args));
        }
    }

    internal class HostWindow : Window
    {
        /// <summary>
        /// One instance serves every mode, so all callbacks print to the same console.
        /// </summary>
        private readonly HostInterop _interop = new HostInterop();

        public HostWindow(string[] args)
        {
            Title = "HostExample " + string.Join(" ", args);
            Width = 1000;
            Height = 700;
            switch (args[0])
            {
                case "page":
                    ShowPage(args);
                    break;
                case "scope":
                    var scope = new RenroTia.EvbevioChannelControl(_interop);
                    // Scope gets one module group with three leaves, CH0 to CH2, all in module M1
                    // with indexes 0 to 2.
                    var scopeGroup = new RenroTia.Model.GroupChannelItem { Name = "Module1" };
                    for (var i = 0; i < 3; i++)
                    {
                        scopeGroup.Collection.Add(new RenroTia.Model.LeafChannelItem { Name = "CH" + i, ModuleId = "M1", ChannelIndex = i });
                    }
                    var scopeInfo = new RenroTia.Model.ChannelInfo();
                    scopeInfo.Collection.Add(scopeGroup);
                    scope.Update(scopeInfo);
                    Content = scope;
                    break;
                case "bode":
                    var bode = new BrisaTix.EvbevioBodeChannelCtrl(_interop);
                    // Bode takes a flat list of channels, without module groups.
                    var bodeInfo = new BrisaTix.Model.ChannelInfo();
                    for (var i = 0; i < 3; i++)
                    {
                        bodeInfo.Collection.Add(new BrisaTix.Model.ChannelItem { Name = "CH" + i, ChannelIndex = i });
                    }
                    bode.Update(bodeInfo);
                    Content = bode;
                    break;
                case "fft":
                    var fft = new BraneVan.EvbevioFFTChannelCtrl(_interop);
                    // FFT leaves carry no ModuleId, unlike the scope's leaves.
                    var fftGroup = new BraneVan.Model.GroupChannelItem { Name = "Module1" };
                    for (var i = 0; i < 3; i++)
                    {
                        fftGroup.Collection.Add(new BraneVan.Model.LeafChannelItem { Name = "CH" + i, ChannelIndex = i });
                    }
                    var fftInfo = new BraneVan.Model.ChannelInfo();
                    fftInfo.Collection.Add(fftGroup);
                    fft.Update(fftInfo);
                    Content = fft;
                    break;
                case "params":
                    var parameters = new IxvoDor.EvbevioChannelParameterControl(_interop);
                    for (var i = 0; i < 3; i++)
                    {
                        // This adds M1, "0", Module1, CH0 through M1, "2", Module1, CH2.
                        parameters.Add("M1", i.ToString(), "Module1", "CH" + i);
                    }
                    Content = parameters;
                    break;
                case "login":
                    // The login mode sets no content; only the console output records its calls.
                    var login = new ObvaTo.Core.EvbevioParamUpgrade();
                    Loaded += (s, e) => Console.WriteLine("Login " + login.Login() + ", GetSid " + login.GetSid());
                    Closing += (s, e) => Console.WriteLine("Close " + login.Close());
                    break;
                case "remote":
                    var remote = new GarreRia.Core.EvbevioRemoteCommunication(_interop, Lcid(args, 1));
                    var send = new Button { Content = "Send" };
                    send.Click += (s, e) => Console.WriteLine("IsReady " + remote.IsReady + ", Send " + remote.Send("0", "1", "data"));
                    // 008's window of product lines and their online experts; it reads the login of Open.
                    var experts = new Button { Content = "Experts" };
                    experts.Click += (s, e) => Console.WriteLine("QueryExpertWindow " + new GarreRia.Core.Window.QueryExpertWindow().ShowDialog());
                    Content = new StackPanel { Children = { send, experts } };
                    // Open runs once the window has loaded and Close runs as it starts closing, so
                    // the connection lasts as long as the window.
                    Loaded += (s, e) => Console.WriteLine("Open " + remote.Open());
                    Closing += (s, e) => Console.WriteLine("Close " + remote.Close());
                    break;
            }
        }

        private void ShowPage(string[] args)
        {
            // The variable file is read from the program's own folder, not from the working
            // directory.
            var drive = new DriveStub.Drive(System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "variables.txt"));
            // A fresh GUID is used each run. args[1] names the page, and args[2] and args[3] must
            // be unsigned decimal numbers for uint.Parse.
            var page = new JalnoNia.MainControl(drive, Guid.NewGuid().ToString(), args[1], uint.Parse(args[2]), uint.Parse(args[3]), Lcid(args, 4));
            Content = page;
            // Refreshing starts only after the page has become the window's content.
            page.StartRefreshVariableValue();
            Closing += (s, e) =>
            {
                // The refresh is stopped before the page is destroyed, the reverse of the start-up
                // order.
                page.StopRefreshVariableValue();
                page.DestroyWindow();
            };
        }

        private static int Lcid(string[] args, int index)
        {
            // For example, "remote 2057" gives 2057 and plain "remote" gives 2052; for page, the
            // lcid is the fifth argument.
            return args.Length > index ? int.Parse(args[index]) : 2052;
        }
    }
}
