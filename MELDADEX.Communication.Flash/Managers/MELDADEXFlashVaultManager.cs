namespace MELDADEX.Communication.Flash.Managers
{
    public class MELDADEXFlashVaultManager : IRMHFlashVaultManager
    {
        #region [singleton]
        private static MELDADEXFlashVaultManager instance;
        public static MELDADEXFlashVaultManager Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new MELDADEXFlashVaultManager();
                }
                return instance;
            }
        }
        #endregion
    }
}
