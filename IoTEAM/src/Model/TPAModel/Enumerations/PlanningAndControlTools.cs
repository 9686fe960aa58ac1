/*
 * Planning and control tool coverage: time and defects, either one, or none.
 */
namespace IoTEAM.Model.TPAModel.Enumerations
{
    public enum PlanningAndControlTools
    {
        TimeAndDefects,
        TimeOrDefects,
        None
    }
}
