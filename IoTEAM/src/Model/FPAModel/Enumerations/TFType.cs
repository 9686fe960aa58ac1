/*
 * Transactional function types; TransactionalFunction starts at NotDeterminedYet and applies a
 * separate point table to EO.
 */
namespace IoTEAM.Model.FPAModel.Enumerations
{
    public enum TFType
    {
        EI,
        EO,
        EQ,
        NotDeterminedYet
    }
}
