/*
 * Five importance levels for a quality characteristic, from totally unimportant to extremely
 * important.
 */
namespace IoTEAM.Model.TPAModel.Enumerations
{
    public enum QualityCharacteristicImportance
    {
        TotallyUnimportant,
        RelativelyUnimportant,
        NormallyImportant,
        VeryImportant,
        ExtremelyImportant
    }
}
