using MELDADEX.APP.Common;

namespace MELDADEX.APP.Forms
{
    /// <summary>
    /// Owns the cache of card forms that FormFactory.OpenCard picks a card from and puts it
    /// back in. Close flushes the cached forms.
    /// </summary>
    public class CardFormManager
    {
        protected readonly IModuleManager _app;
        private readonly MiniCache _cache;

        public CardFormManager(IModuleManager app)
        {
            _app = app;
            _cache = MiniCacheManager.Create("CARDFORM", 10, 10);
        }

        public MiniCache Cache
        {
            get { return _cache; }
        }

        public void Close()
        {
            _cache.Flush();
        }
    }
}
