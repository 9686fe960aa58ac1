/*
 * User importance level, rated low, normal or high.
 */
namespace IoTEAM.Model.TPAModel.Enumerations
{
    public enum UserImportance
    {
        Low,
        Normal,
        High
    }
}
