/*
 * Defines the configuration record written to and read from the database.
 */
namespace ClassLibrary_Firebase
{
    class CWModels
    {
    }

    public class AppConfigModel
    {
        public string BaseSiteAddress { get; set; }
        public bool IsLocked { get; set; }
    }

}
