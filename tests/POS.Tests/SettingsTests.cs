/*
 * Loads a temporary copy of the shipped RMHPOS.config, checks the store connection and app ID read
 * from it, then sets settings, reloads the same file and checks the values come back. The copy
 * keeps the shipped file unchanged and is deleted in finally even when an assertion fails.
 */
using System;
using System.IO;
using SelneRia.POS.Core.Shared;
using SelneRia.POS.Core.Shared.Helpers;
using Xunit;

namespace POS.Tests
{
    [Collection("POS static state")]
    public class SettingsTests
    {
        [Fact]
        public void LoadConfigReadsTheStoreConnectionAndWritesSettingsBackToTheFile()
        {
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".config");
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "RMHPOS.config"), file);
            try
            {
                // LoadConfig returns the full path of the file it read.
                Assert.Equal(Path.GetFullPath(file), RHSettingsBase.LoadConfig(file));
                Assert.Contains("Data Source=127.0.0.1", RHSettingsBase.ConnectionString);
                Assert.Contains("Initial Catalog=RMHStore", RHSettingsBase.ConnectionString);
                Assert.Equal("RMHPOS1", RHSettingsBase.AppID);

                RHSettings.ExtensionPath = "Ext2";
                RHSettings.SmtpPassword = "secret";
                RHSettings.SmtpAuth = RHSettings.SmtpAuthentication.Custom;

                // Reloading shows the settings were written to the file and not only held in
                // memory.
                RHSettingsBase.LoadConfig(file);
                Assert.Equal("Ext2", RHSettings.ExtensionPath);
                Assert.Equal("secret", RHSettings.SmtpPassword);
                Assert.Equal(RHSettings.SmtpAuthentication.Custom, RHSettings.SmtpAuth);
                // The password comes back on reload, yet its plain text is nowhere in the file.
                Assert.DoesNotContain("secret", File.ReadAllText(file));
            }
            finally
            {
                File.Delete(file);
            }
        }
    }
}
