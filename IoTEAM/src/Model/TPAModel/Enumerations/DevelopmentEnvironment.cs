/*
 * Three development environment choices, named by the languages and tools used.
 */
namespace IoTEAM.Model.TPAModel.Enumerations
{
    public enum DevelopmentEnvironment
    {
        Used3GL,
        Used4GLWith3GL,
        Used4GLWithDBMS
    }
}
