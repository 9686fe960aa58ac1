/*
 * Test tool options: query language with record and playback, query language alone, or none.
 */
namespace IoTEAM.Model.TPAModel.Enumerations
{
    public enum TestTools
    {
        QueryLanguageAndRecordAndPlayback,
        QueryLanguage,
        None
    }
}
