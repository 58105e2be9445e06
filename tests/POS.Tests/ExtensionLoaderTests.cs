/*
 * Loads extensions from a temp folder that holds a copy of this test assembly, in which
 * TestExtension is the only exported extension. The tests check what ExtensionLoader creates and
 * what it registers in the POS service provider. The provider is static state, so the
 * ICustomExtension registration is cleared before and after each test, and the class runs in the
 * "POS static state" collection.
 */
using System;
using System.ComponentModel.Composition;
using System.IO;
using System.Linq;
using SelneRia.POS.Core.Shared.Contracts.Extensions;
using SelneRia.POS.Core.Shared.MetaData;
using SelneRia.POS.Core.Shared.Services;
using SelneRia.POS.Helpers;
using Xunit;

namespace POS.Tests
{
    /// <summary>
    /// The MEF export and the metadata make TestExtension discoverable; the metadata carries the
    /// Guid that a map would have to name to choose it.
    /// </summary>
    [Export(typeof(ICustomExtension))]
    [ExtensionMetadata("Test extension", "Test extension", "Tests", "0E0B7C52-90D4-4D38-8E43-5A1C8F7D2B61", 1, 0, 0)]
    public class TestExtension : ICustomExtension
    {
    }

    [Collection("POS static state")]
    public class ExtensionLoaderTests : IDisposable
    {
        private readonly string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());

        public ExtensionLoaderTests()
        {
            // The extension folder holds a copy of this assembly, which exports TestExtension.
            Directory.CreateDirectory(folder);
            File.Copy(typeof(TestExtension).Assembly.Location, Path.Combine(folder, "Test.Extension.dll"));
            ServiceProvider.Instance.UnRegisterService(typeof(ICustomExtension));
        }

        public void Dispose()
        {
            ServiceProvider.Instance.UnRegisterService(typeof(ICustomExtension));
        }

        [Fact]
        public void AnExportedExtensionInTheFolderIsCreatedAndRegistered()
        {
            var loaded = ExtensionLoader.Load(folder, null, ServiceProvider.Instance);

            Assert.Single(loaded.OfType<ICustomExtension>());
            Assert.Equal(typeof(TestExtension).FullName, ServiceProvider.Instance.GetService(typeof(ICustomExtension)).GetType().FullName);
        }

        [Fact]
        public void TheExtensionMapLeavesOutExtensionsNotChosenForTheirInterface()
        {
            // The map is keyed by the interface's Guid and chooses a different extension id, so
            // TestExtension is left out and nothing is registered.
            string map = "{\"" + typeof(ICustomExtension).GUID + "\":\"11111111-2222-3333-4444-555555555555\"}";

            var loaded = ExtensionLoader.Load(folder, map, ServiceProvider.Instance);

            Assert.Empty(loaded);
            Assert.False(ServiceProvider.Instance.IsRegistered(typeof(ICustomExtension)));
        }
    }
}
