/*
 * Complexity ratings; TransactionalFunction uses NotDeterminedYet as its not-yet-computed marker.
 */
namespace IoTEAM.Model.FPAModel.Enumerations
{
    public enum FPAComplexity
    {
        Low,
        Average,
        High,
        NotDeterminedYet
    }
}
