/*
 * Development testing levels, from a plan with cases and results down to none.
 */
namespace IoTEAM.Model.TPAModel.Enumerations
{
    public enum DevelopmentTesting
    {
        TestingPlanWithTestCasesAndResults,
        TestingPlan,
        None
    }
}
