/*
 * Team size ranges: fewer than 5, 5 to 10, or more than 10.
 */
namespace IoTEAM.Model.TPAModel.Enumerations
{
    public enum TeamSize
    {
        LessThan5,
        From5To10,
        MoreThan10
    }
}
