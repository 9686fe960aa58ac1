/*
 * Testware availability: a data set with test cases, a data set only, or none.
 */
namespace IoTEAM.Model.TPAModel.Enumerations
{
    public enum Testware
    {
        DataSetAndTestCases,
        DataSet,
        None
    }
}
