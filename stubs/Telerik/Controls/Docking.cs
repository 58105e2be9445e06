// Stand-in for Telerik UI for WPF: RadDocking. A plain stand-in: it holds its content and keeps the layout XML it is given.
using System.IO;
using System.Text;
using System.Windows.Controls;
using System.Xml.Linq;

namespace Telerik.Windows.Controls
{
    public class RadDocking : ContentControl
    {
        private XDocument layout = new XDocument(new XElement("RadDocking"));

        /// <summary>Reads a layout; it must be XML.</summary>
        public void LoadLayout(Stream source)
        {
            layout = XDocument.Load(source);
        }

        /// <summary>Writes the layout last loaded, as UTF-8 XML.</summary>
        public void SaveLayout(Stream destination)
        {
            using (var writer = new StreamWriter(destination, new UTF8Encoding(false), 1024, true))
            {
                layout.Save(writer);
            }
        }
    }
}
