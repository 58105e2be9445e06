using Microsoft.PointOfService;

namespace SelneRia.POS.Device.PoleDisplay
{
    /// <summary>
    /// Кратко об эффектах:
    /// 1 - Blink       -    мигание региона
    /// 2 - Scrool      -    автопрокрутка текста
    /// </summary>
    public enum PoleEffects
    {
        /// <summary>
        /// Zero makes None the value of any unset PoleEffects.
        /// </summary>
        None = 0,
        Blink = 1,
        Scroll = 2,
        Static = None,
    }
}
