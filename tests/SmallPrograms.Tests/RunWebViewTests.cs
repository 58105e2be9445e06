using Microsoft.Win32;
using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace SmallPrograms.Tests
{
    /// <summary>
    /// 087 RunWebView's commands, through its Main, on a folder of their own and a registry of their own:
    /// Mono keeps the registry in files, in the folder that MONO_REGISTRY_PATH names, read at the first use.
    /// (Mono's registry takes the doubled backslashes of 058's emulation key path literally and finds no value
    /// to delete there, the code's own path for a missing key.)
    /// </summary>
    public class RunWebViewTests : IDisposable
    {
        private const string RuntimeKey = @"SOFTWARE\WOW6432Node\Microsoft\EdgeUpdate\Clients\{F3017226-FE2A-4295-8BDF-00C3A9A7E4C5}";
        private static readonly string Registry = Path.Combine(Path.GetTempPath(), "RunWebViewTests-registry");
        private readonly string _dir = Path.Combine(Path.GetTempPath(), "RunWebViewTests-" + Guid.NewGuid().ToString("N"));
        private string UserDataFolder => Path.Combine(_dir, "SelneRia.POS.App.exe.WebView2");

        static RunWebViewTests()
        {
            Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", Registry);
        }

        public RunWebViewTests()
        {
            Directory.CreateDirectory(_dir);
            Microsoft.Win32.Registry.LocalMachine.DeleteSubKey(RuntimeKey, false);
        }

        public void Dispose()
        {
            Directory.Delete(_dir, true);
        }

        private static string Run(params string[] args)
        {
            var main = Assembly.LoadFrom(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "RunWebView.exe"))
                .GetType("RunWebView.Program").GetMethod("Main", BindingFlags.NonPublic | BindingFlags.Static);
            var output = new StringWriter();
            var console = Console.Out;
            Console.SetOut(output);
            try { main.Invoke(null, new object[] { args }); }
            finally { Console.SetOut(console); }
            return output.ToString();
        }

        [Fact]
        public void AMissingArgumentFails()
        {
            Assert.Equal("Run WebView Fail." + Environment.NewLine, Run("add"));
            Assert.Empty(Directory.GetFileSystemEntries(_dir));
        }

        [Fact]
        public void AddMakesTheUserDataFolderAndRemoveDeletesIt()
        {
            Microsoft.Win32.Registry.LocalMachine.CreateSubKey(RuntimeKey).SetValue("pv", "120.0.2210.91");

            Assert.Equal("Install WebView." + Environment.NewLine, Run("add", _dir));
            Assert.True(Directory.Exists(UserDataFolder));

            Assert.Equal("Remove WebView." + Environment.NewLine, Run("REMOVE", _dir));
            Assert.False(Directory.Exists(UserDataFolder));
        }

        [Fact]
        public void WithoutTheRuntimeAddAsksAndStopsWhereTheSetupIsMissing()
        {
            // The user answers Yes to the question; the folder holds no MicrosoftEdgeWebview2Setup.exe.
            string asked = null;
            var timer = new Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                foreach (Form form in Application.OpenForms)
                {
                    asked = form.Text;
                    form.DialogResult = DialogResult.Yes;
                }
            };
            timer.Start();
            try { Run("add", _dir); }
            finally { timer.Dispose(); }

            Assert.Equal("Microsoft Edge Runtime", asked);
            Assert.False(Directory.Exists(UserDataFolder));
        }
    }
}
