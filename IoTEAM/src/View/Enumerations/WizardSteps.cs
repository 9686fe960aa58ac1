/*
 * Wizard pages in declared order, from FPA results through the TPA inputs and allowances to TPA
 * results.
 */
namespace IoTEAM.View.Enumerations
{
    public enum WizardSteps
    {
        FPAResults,
        TPAStart,
        ExplicitlyMeasuredQualityCharacteristics,
        ImplicitlyMeasuredQualityCharacteristics,
        StaticallyMeasuredQualityCharacteristics,
        PrimaryTestHours,
        ManagementAllowance,
        TPAResults,
    }
}
