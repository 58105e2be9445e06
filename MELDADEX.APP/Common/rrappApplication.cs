using System.Collections;
using System.Collections.Generic;

namespace MELDADEX.APP.Common
{
    /// <summary>
    /// An application as its config file describes it: the type of its core module's builder,
    /// its name, whether its modules may be edited, and its modules.
    /// </summary>
    public class rrappApplication : IEnumerable<rrappModule>
    {
        private readonly List<rrappModule> _modules = new List<rrappModule>();

        public rrappApplication()
        {
        }

        public rrappApplication(string type, string name)
            : this(type, name, false)
        {
        }

        public rrappApplication(string type, string name, bool editable)
        {
            Type = type;
            Name = name;
            Editable = editable;
        }

        public string Type { get; }

        public string Name { get; }

        public bool Editable { get; }

        public int Count
        {
            get { return _modules.Count; }
        }

        public void Add(rrappModule module)
        {
            _modules.Add(module);
        }

        public IEnumerator<rrappModule> GetEnumerator()
        {
            return _modules.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
