/*
 * A TextWriterTraceListener whose Flush and Close take a per-instance lock, so on one listener a
 * flush and a close never run at the same time. Every constructor only passes its arguments to the
 * base class.
 */
namespace SelneRia.POS.Core.Shared.Service.Logging
{
    using System;
    using System.Diagnostics;
    using System.IO;

    public class PosTraceListener : TextWriterTraceListener
    {
        /// <summary>
        /// Per instance, so separate listeners do not block each other. This lock is separate from
        /// TraceLogger's static lock around its writes.
        /// </summary>
        private object locker = new object();

        public PosTraceListener()
        {

        }

        public PosTraceListener(Stream stream)
            : base(stream)
        {

        }

        public PosTraceListener(Stream stream, string name)
            : base(stream, name) { }

        public PosTraceListener(TextWriter writer)
            : base(writer) { }

        public PosTraceListener(TextWriter writer, string name)
            : base(writer, name) { }

        public PosTraceListener(String fileName)
            : base(fileName) { }
        public PosTraceListener(String fileName, String name)
            : base(fileName, name) { }

        public override void Flush()
        {
            lock (locker)
            {
                base.Flush();
            }
        }

        public override void Close()
        {
            lock (locker)
            {
                base.Close();
            }
        }
    }
}
