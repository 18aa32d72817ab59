/*
 * Fetches the app configuration through the Firebase library and copies its site address and lock
 * flag into a local model.
 */
using System;

namespace NorriLin
{
    class CWClass
    {
        ClassLibrary_Firebase.FirebaseClass FireBaseClass = new ClassLibrary_Firebase.FirebaseClass();


        public async System.Threading.Tasks.Task<AppConfigModel> ApplicationdataGetAsync()
        {
            var config = await FireBaseClass.appconfigGet();
            return new AppConfigModel { BaseSiteAddress = config.BaseSiteAddress, IsLocked = config.IsLocked };
        }



    }
}
