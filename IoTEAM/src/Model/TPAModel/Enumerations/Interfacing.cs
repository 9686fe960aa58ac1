/*
 * Interfacing level, rated low, normal or high.
 */
namespace IoTEAM.Model.TPAModel.Enumerations
{
    public enum Interfacing
    {
        Low,
        Normal,
        High
    }
}
