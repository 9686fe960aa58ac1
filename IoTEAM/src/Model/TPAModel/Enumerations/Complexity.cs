/*
 * Three condition-count ranges used as a complexity rating in the TPA model.
 */
namespace IoTEAM.Model.TPAModel.Enumerations
{
    public enum Complexity
    {
        LessThan6Condistions,
        From6To11Conditions,
        MoreThan11Conditions
    }
}
