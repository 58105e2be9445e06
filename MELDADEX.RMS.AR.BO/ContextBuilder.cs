using MELDADEX.APP.BO;

namespace MELDADEX.RMS.AR.BO
{
    /// <summary>
    /// Attaches the accounts receivable module to a business context: its access objects can then
    /// be asked for by name (ActionFactory).
    /// </summary>
    public class ContextBuilder
    {
        public void BuildModule(IBusinessContext context)
        {
            ActionFactory.Register(typeof(aoAccountGroup));
        }
    }
}
