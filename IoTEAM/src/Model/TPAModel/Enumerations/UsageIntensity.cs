/*
 * Usage intensity: a few times a day, many times a day, or continuously.
 */
namespace IoTEAM.Model.TPAModel.Enumerations
{
    public enum UsageIntensity
    {
        FewTimesADay,
        ManyTimesADay,
        Continuously
    }
}
