/*
 * Test basis options: standards with inspections, standards only, or none.
 */
namespace IoTEAM.Model.TPAModel.Enumerations
{
    public enum TestBasis
    {
        StandardsAndInspections,
        Standards,
        None
    }
}
