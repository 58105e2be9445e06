/*
 * Checks that central settings entered in the configuration dialog are saved and read back by a
 * fresh settings object. The dialog handler is registered on Dialogs before the DB_CONFIG tool
 * opens the form, so it runs while the form is shown. Inside it, private controls of the form's
 * view manager are filled through AdminFixture and the save-and-close handler is invoked.
 */
using System.Windows.Forms;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinToolbars;
using MELDADEX.APP.Resources;
using MELDADEX.Central.Admin.WinUI.Views;
using MELDADEX.Central.Manager.Services;
using MELDADEX.Central.Manager.Services.Legacy;
using Xunit;

namespace CentralAdmin.Tests
{
    /// <summary>
    /// The central settings through the configuration form and its controller.
    /// </summary>
    [Collection("admin")]
    public class SettingsTests
    {
        [Fact]
        public void SettingsAreTestedSavedAndReadBack()
        {
            using (var dialogs = new Dialogs())
            using (var window = new AdminWindow())
            {
                // Registered before window.Tool so that the handler is already in place when the
                // form opens.
                dialogs.On<ConfigurationForm>(form =>
                {
                    // The view manager is read from the backing field of the ViewManager property;
                    // its private editors and handlers are reached through it.
                    object manager = AdminFixture.Field<object>(form, "<ViewManager>k__BackingField");
                    AdminFixture.Call(manager, "OnTestDbConnectionClick", form, System.EventArgs.Empty);
                    // The connection test reports through a message box; the pump waits until
                    // Dialogs has caught exactly that one message before the fields are edited.
                    AdminFixture.Pump(() => dialogs.Messages.Count == 1);
                    AdminFixture.Field<UltraTextEditor>(manager, "_txtSmtpHost").Text = "mail.example.test";
                    AdminFixture.Field<UltraNumericEditor>(manager, "_txtSmtpPort").Value = 2525;
                    AdminFixture.Field<UltraTextEditor>(manager, "_txtSmtpEmailFrom").Text = "office@example.test";
                    AdminFixture.Field<UltraTextEditor>(manager, "_txtPictures").Text = "/srv/pictures";
                    AdminFixture.Field<UltraComboEditor>(manager, "_cmbLanguage").Value = "en-GB";
                    AdminFixture.Call(manager, "OnButtonSaveAndCloseClick", form, new ToolClickEventArgs(new ButtonTool("Save And Close"), null));
                });
                window.Tool("DB_CONFIG");
                dialogs.Check();
                // The only message expected is the connection test's success text, so any further
                // box raised while saving fails this check.
                Assert.Equal(new[] { CentralResource.ConnectionSuccess }, dialogs.Messages);
            }

            // As the next start of the program reads them.
            IRHSettings settings = new RHSettings(new MeldadexLogger(), new CryptographyManager());
            // A new RHSettings reads the stored values rather than anything held by the window,
            // which is disposed by now.
            Assert.Equal("mail.example.test", settings.SmtpHost);
            Assert.Equal(2525, settings.SmtpPort);
            Assert.Equal("office@example.test", settings.EmailFrom);
            Assert.Equal("/srv/pictures", settings.Pictures);
            Assert.Equal("en-GB", settings.Culture);
            // The connection string is not edited in the form; it only has to still point at the
            // local server.
            Assert.Contains("127.0.0.1", settings.ConnectionString);
        }
    }
}
