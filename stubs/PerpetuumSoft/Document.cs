// Stand-in for the PerpetuumSoft report engine: a rendered document, as lines of text.
using System.Collections.Generic;

namespace PerpetuumSoft.Reporting
{
    public class Document
    {
        public Document(string title)
        {
            Title = title;
        }

        public string Title { get; }

        public List<string> Lines { get; } = new List<string>();
    }
}
