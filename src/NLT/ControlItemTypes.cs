namespace NLT
{
    /// <summary>
    /// The menu items and panels whose enablement MainForm.IsEnable decides.
    /// </summary>
    public enum ControlItemTypes
    {
        LicensesUsagePanel,
        LoadLicense,
        DownloadLicense,
        ActivateLicense,
        RemoveLicense,
        PrepareLicensesForManualActivation,
        PrepareLicensesForOEMDistribution,
        PrepareLicensesForMoving,
    }
}
