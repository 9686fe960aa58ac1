/*
 * Test environment familiarity: old and known, new but similar, or new and unknown.
 */
namespace IoTEAM.Model.TPAModel.Enumerations
{
    public enum TestEnvironment
    {
        OldKnown,
        NewSimilar,
        NewUnknown
    }
}
