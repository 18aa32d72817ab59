/*
 * Declares the model that carries the site address and lock flag.
 */
namespace NorriLin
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
