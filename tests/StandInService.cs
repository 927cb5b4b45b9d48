using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace DemoCSSampleConversion.Tests
{
    /// <summary>
    /// Builds and starts the stand-in service from stubs/ on a free loopback port for the tests of
    /// the "service" collection, and stops it after them.
    /// </summary>
    public sealed class StandInService : IDisposable
    {
        public const string User = "tester@example.com";
        public const string Password = "secret";
        public readonly string Url;
        readonly Process process;

        public StandInService()
        {
            // The project folder is four folders up from the test output folder, then into
            // stubs/DocService.
            string project = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "..", "..", "..", "stubs", "DocService"));
            using (Process build = Dotnet("build \"" + project + "\""))
            {
                build.WaitForExit();
                Assert.True(build.ExitCode == 0, "The stand-in service did not build");
            }
            Url = "http://127.0.0.1:" + FreePort();
            process = Dotnet("\"" + Path.Combine(project, "bin", "Debug", "net10.0", "DocService.dll") + "\" --urls " + Url + " --user " + User + " --password " + Password + " --Logging:LogLevel:Default=Warning");
            // Polls every 100 ms. After 300 failed tries the filter no longer matches, and the
            // SocketException ends the constructor, about 30 seconds in.
            for (int tries = 0; ; tries++)
            {
                try
                {
                    using (new TcpClient(new Uri(Url).Host, new Uri(Url).Port))
                    {
                        break;
                    }
                }
                catch (SocketException) when (tries < 300)
                {
                    Thread.Sleep(100);
                }
            }
        }

        /// <summary>Types the service's address and the user's login into the form and logs in.</summary>
        public void LogIn(Form form)
        {
            FormDriver.Get<ComboBox>(form, "cboAPIUrls").Text = Url;
            FormDriver.Get<TextBox>(form, "txtLoginEmail").Text = User;
            FormDriver.Get<TextBox>(form, "txtPassword").Text = Password;
            // A successful login shows no message box.
            Assert.Empty(FormDriver.Click(form, "buttonLogin"));
        }

        /// <summary>
        /// Port 0 lets the system pick a free loopback port, which is released before returning.
        /// Tests also use the result as an address where nothing listens.
        /// </summary>
        public static int FreePort()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        static Process Dotnet(string arguments)
        {
            var start = new ProcessStartInfo("dotnet", arguments) { UseShellExecute = false };
            return Process.Start(start);
        }

        public void Dispose()
        {
            process.Kill();
            process.WaitForExit();
            process.Dispose();
        }
    }

    [CollectionDefinition("service")]
    public class ServiceCollection : ICollectionFixture<StandInService>
    {
    }

    /// <summary>
    /// Tests against the stand-in service, each with the settings' defaults and a folder of its
    /// own for the files it writes.
    /// </summary>
    [Collection("service")]
    public abstract class ServiceTests : IDisposable
    {
        protected readonly StandInService service;
        /// <summary>
        /// A new GUID for each test instance keeps every test's files apart; Dispose deletes the
        /// folder and everything in it.
        /// </summary>
        protected readonly string folder = Path.Combine(Path.GetTempPath(), "service-tests-" + Guid.NewGuid().ToString("N"));

        protected ServiceTests(StandInService service)
        {
            this.service = service;
            Directory.CreateDirectory(folder);
            // Resets the settings so each test starts from the defaults, whatever a form saved
            // when it closed.
            Properties.Settings.Default.Reset();
        }

        public void Dispose()
        {
            Directory.Delete(folder, true);
        }
    }
}
