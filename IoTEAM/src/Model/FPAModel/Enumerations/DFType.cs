/*
 * Data function types, with NotDeterminedYet for one not yet classified.
 */
namespace IoTEAM.Model.FPAModel.Enumerations
{
    public enum DFType
    {
        ILF,
        EIF,
        NotDeterminedYet
    }
}
