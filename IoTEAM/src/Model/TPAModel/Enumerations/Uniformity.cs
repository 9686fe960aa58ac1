/*
 * Uniformity rating: similar to another or not similar to another.
 */
namespace IoTEAM.Model.TPAModel.Enumerations
{
    public enum Uniformity
    {
        SimilarToAnother,
        NonSimilarToAnother
    }
}
