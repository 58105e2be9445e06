/*
 * Tests the resource editor form from end to end on a temporary .resx file. Each test writes a
 * small resource file and loads it through the form's non-public load handler with
 * StoreFixture.Call. It then reaches the form's DocResourceEditor and grid through their private
 * fields. Edits go straight into the document's DataTable column NewValues, and the IsDirty flag
 * is set by hand. The results are read back from disk with the static
 * DocResourceEditor.LoadResource after the form is gone. The second test runs inside a Dialogs
 * scope, so the messages the form shows are recorded and their order can be checked.
 */
using System.Data;
using System.IO;
using System.Linq;
using System.Resources;
using Infragistics.Win.UltraWinGrid;
using MELDADEX.APP.Resources;
using MELDADEX.Central.Admin.ResMgr;
using Xunit;

namespace APP.Tests
{
    public class ResourceEditorTests
    {
        [Fact]
        public void ResourceIsLoadedFilteredEditedSavedAndExported()
        {
            // Each run gets its own folder named by a new GUID, so the resx, the saved culture
            // data and the exported .resources file never collide with another run.
            string folder = Path.Combine(Path.GetTempPath(), "APP.Tests.Res." + System.Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            string file = Path.Combine(folder, "Strings.resx");
            // ResXResourceWriter writes the file when it is disposed, so the using block must end
            // before the form loads the file.
            using (var writer = new ResXResourceWriter(file))
            {
                writer.AddResource("Hello", "Hello");
                writer.AddResource("Bye", "Goodbye");
            }
            using (var form = new frmResEditor())
            {
                // Loads the file for the de-DE culture; both keys become grid rows, which gives
                // the count of 2.
                StoreFixture.Call(form, "fload_LoadResouce", file, "de-DE", false);
                var doc = StoreFixture.Field<DocResourceEditor>(form, "_resFile");
                var grid = StoreFixture.Field<UltraGrid>(form, "listGrid");
                Assert.Equal(2, grid.Rows.Count);
                DataTable data = doc.Resources.Single().Data;
                // Hello gets a translation that differs from its neutral value, so the Modified
                // filter below treats it as changed.
                data.Rows.Cast<DataRow>().Single(r => (string)r["KeyName"] == "Hello")["NewValues"] = "Hallo";
                // A new value equal to the neutral one is not a change.
                data.Rows.Cast<DataRow>().Single(r => (string)r["KeyName"] == "Bye")["NewValues"] = "Goodbye";
                // The rows were edited on the table directly rather than through the grid, so the
                // dirty flag is raised by hand.
                doc.IsDirty = true;

                // With the Modified filter only Hello stays visible; with UnModified only Bye
                // does, because its new value equals its neutral one.
                StoreFixture.Call(form, "ffilter_LoadFilter", filterType.Modified);
                Assert.Equal(new[] { "Hello" }, grid.Rows.Where(r => !r.Hidden).Select(r => (string)r.Cells["KeyName"].Value));
                StoreFixture.Call(form, "ffilter_LoadFilter", filterType.UnModified);
                Assert.Equal(new[] { "Bye" }, grid.Rows.Where(r => !r.Hidden).Select(r => (string)r.Cells["KeyName"].Value));

                DocResourceEditor.SaveChangesToFile(doc);
                // Writes a compiled Strings.de-DE.resources into the folder, which the
                // ResourceReader below opens.
                DocResourceEditor.ExportResourceData(doc, folder);
            }
            // Reloading from the file after the form is disposed shows the saved value came from
            // disk and not from the live document.
            DocResourceEditor again = DocResourceEditor.LoadResource(file, "de-DE");
            Assert.Equal("Hallo", again.Resources.Single().Data.Rows.Cast<DataRow>().Single(r => (string)r["KeyName"] == "Hello")["NewValues"]);
            using (var reader = new ResourceReader(Path.Combine(folder, "Strings.de-DE.resources")))
            {
                Assert.Equal("Hallo", reader.Cast<System.Collections.DictionaryEntry>().Single(e => (string)e.Key == "Hello").Value);
            }
        }

        [Fact]
        public void EditsKeptWhenAnotherResourceFailsToLoadAreOfferedForSavingOnClose()
        {
            string folder = Path.Combine(Path.GetTempPath(), "APP.Tests.Res." + System.Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            string file = Path.Combine(folder, "Strings.resx");
            using (var writer = new ResXResourceWriter(file))
            {
                writer.AddResource("Hello", "Hello");
            }
            // Dialogs records the messages shown while it is in scope, so they can be compared
            // after the form has closed.
            using (var dialogs = new Dialogs())
            {
                using (var form = new frmResEditor())
                {
                    // The form is shown so that Close goes through the form's closing handling,
                    // where unsaved edits are offered for saving.
                    form.Show();
                    StoreFixture.Call(form, "fload_LoadResouce", file, "de-DE", false);
                    var doc = StoreFixture.Field<DocResourceEditor>(form, "_resFile");
                    doc.Resources.Single().Data.Rows[0]["NewValues"] = "Hallo";
                    doc.IsDirty = true;
                    // A file that is not there is refused; the edits of the one loaded stay.
                    StoreFixture.Call(form, "fload_LoadResouce", Path.Combine(folder, "Missing.resx"), "de-DE", false);
                    form.Close();
                }
                // The expected order is the load refusal first, then the save confirmation raised
                // by Close for the document that is still dirty.
                Assert.Equal(new[] { CentralResource.MSG_COULD_NOT_LOAD_RESOURCE, CentralResource.MSG_CONFIRM_SAVE_CHANGES }, dialogs.Messages);
            }
            // The value on disk shows the edit kept across the refused load was written when the
            // form closed.
            Assert.Equal("Hallo", DocResourceEditor.LoadResource(file, "de-DE").Resources.Single().Data.Rows[0]["NewValues"]);
        }
    }
}
