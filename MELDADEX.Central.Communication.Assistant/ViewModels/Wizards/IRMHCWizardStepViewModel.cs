namespace MELDADEX.Central.Communication.Assistant.ViewModels.Wizards
{
    /// <summary>
    /// A step of the wizard: it reads the config when it is shown (Activate), checks what was
    /// entered (Validate, with ErrorMessage) and writes it into the config (Save).
    /// </summary>
    public interface IRMHCWizardStepViewModel
    {
        string Title { get; }

        string ErrorMessage { get; }

        void Activate();

        bool Validate();

        void Save();
    }
}
