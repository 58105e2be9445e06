/*
 * Checks that the random weight EAN-13 code makes a full round trip through the configuration XML
 * kept in ConfigurationExt. One row is seeded with only a ServerURL element. For each of three
 * codes the controller loads the settings model, sets the code, saves it and reads it back. The
 * last assertion reads the raw XML to check how the saved code sits beside what was there before.
 */
using System.Threading.Tasks;
using MELDADEX.Central.Manager.UiControllers;
using Xunit;

namespace CentralManager.Tests
{
    [Collection("central manager")]
    public class RandomWeightEan13Tests
    {
        private readonly CentralManagerFixture fixture;

        public RandomWeightEan13Tests(CentralManagerFixture fixture)
        {
            this.fixture = fixture;
        }

        /// <summary>
        /// The random weight EAN-13 layout, as its screen (072 frmRandomWeightEAN13) loads and saves it:
        /// first added to the configuration XML, then set to "None", then to another layout.
        /// </summary>
        [Fact]
        public async Task TheRandomWeightEan13LayoutIsSavedIntoTheConfigurationXmlAndReadBack()
        {
            // The seeded XML already holds a ServerURL element, so the final check can prove that
            // saving keeps existing elements.
            fixture.Execute("INSERT INTO ConfigurationExt (XmlData, SyncGuid) VALUES ('<Configuration><ServerURL>http://central</ServerURL></Configuration>', 'A0C5E3D4-41B0-4D6F-9E11-3B8F2A7C5D10')");
            var controller = fixture.Resolve<RandomWeightEAN13Controller>();
            // Each pass reloads the model before changing it, so every save starts from what the
            // previous pass stored, including the empty value in the middle.
            foreach (var code in new[] { "5I-5P", "", "4I-6P" })
            {
                var settings = await controller.GetConfigurationModelExtData();
                settings.CodeRandomWeightEAN13 = code;
                await controller.SaveConfigurationExtRandomWeightXmlData(settings);
                Assert.Equal(code, (await controller.GetConfigurationModelExtData()).CodeRandomWeightEAN13);
            }
            // After the three saves the XML holds exactly one CodeRandomWeightEAN13 element,
            // carrying the last code and placed after ServerURL. The empty value in between leaves
            // no second element behind.
            Assert.Equal("<Configuration><ServerURL>http://central</ServerURL><CodeRandomWeightEAN13>4I-6P</CodeRandomWeightEAN13></Configuration>",
                fixture.Scalar("SELECT XmlData FROM ConfigurationExt"));
        }
    }
}
