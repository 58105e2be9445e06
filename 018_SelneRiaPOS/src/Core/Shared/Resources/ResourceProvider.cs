/*
 * Two ways to read resources from resource assemblies. ResourceProvider is a lazily created
 * singleton that holds ResourceManagers under caller-chosen keys; Load fills it and GetString
 * answers an empty string for an unknown key or entry. RHResourcesImpl loads one assembly from a
 * file path, serves a fixed resource base name and implements IResources, the interface
 * ResProvider forwards to.
 */
using System.Collections.Generic;
using System.Reflection;
using System.Resources;

namespace SelneRia.POS.Core.Shared.Resources
{
    /// <summary>
    /// Singleton class for getting resources from dlls.
    /// </summary>
    public sealed class ResourceProvider
    {
        private static ResourceProvider _instance;
        Dictionary<string, ResourceManager> _resourcesDic;

        private ResourceProvider()
        {
            _resourcesDic = new Dictionary<string, ResourceManager>();
        }

        public static ResourceProvider Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new ResourceProvider();
                }
                return _instance;
            }
        }

        public void Load(string key, string name, Assembly asm)
        {
            // Dictionary.Add throws ArgumentException when the key is already loaded, so each key
            // can be loaded only once.
            _resourcesDic.Add(key, new ResourceManager(name, asm));
        }

        public string GetString(string resource, string key)
        {
            if (_resourcesDic.ContainsKey(resource))
            {
                return _resourcesDic[resource].GetString(key) ?? string.Empty;
            }
            return string.Empty;
        }
    }

    /// <summary>
    /// Возвращает ресурсы по имени из сборки RHResources
    /// </summary>
    public class RHResourcesImpl : IResources
    {
        private ResourceManager _resourceManager;
        private string _resourceAsmPath;

        public RHResourcesImpl(string resourceAsmPath)
        {
            _resourceAsmPath = resourceAsmPath;
            // LoadFrom throws when the file cannot be loaded, so a bad path makes the constructor
            // fail.
            var asm = Assembly.LoadFrom(_resourceAsmPath);
            _resourceManager = new ResourceManager("SelneRia.Application.Resources.RHResources", asm);
        }

        public string GetString(string name)
        {
            return _resourceManager == null ? name : _resourceManager.GetString(name) ?? string.Empty;
        }

        public bool IsContains(string name)
        {
            // ResourceManager returns null for an absent entry, so null means not contained; an
            // entry whose text is empty still counts as present.
            return _resourceManager.GetString(name) != null;
        }

        public object GetObject(string name)
        {
            return _resourceManager.GetObject(name);
        }

        public Assembly GetAssembly()
        {
            // Loads from the stored path on each call instead of keeping the assembly loaded in
            // the constructor.
            return Assembly.LoadFrom(_resourceAsmPath);
        }
    }
}
