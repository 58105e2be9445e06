using System;

namespace MELDADEX.APP.BO
{
    /// <summary>
    /// Reads and writes records through the access object of the given type, made for the
    /// context. The session, filter and order arguments are for remote proxies and are handed on.
    /// </summary>
    public class BusinessProxy
    {
        private readonly IBusinessContext _context;

        public BusinessProxy(IBusinessContext context)
        {
            _context = context;
        }

        public object Select(object session, Type type, object filter, object order, string key, string param)
        {
            return Create(type).Select(filter, order, key, param);
        }

        public void Post(object session, Type type, object record, string key, string param)
        {
            Create(type).Post(record, key, param);
        }

        private aoBase Create(Type type)
        {
            if (type == null) throw new ArgumentNullException("type");
            aoBase ao = Activator.CreateInstance(type, _context) as aoBase;
            if (ao == null) throw new ArgumentException(type.FullName, "type");
            return ao;
        }
    }
}
