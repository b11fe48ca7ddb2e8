using System.Collections.Generic;

namespace TellaDor.Configuration
{
    public class WebcamConfigDB
    {
        public List<WebcamConfigParam> Params = new List<WebcamConfigParam>();

        /// <summary>
        /// The entry with the given id, or null.
        /// </summary>
        public WebcamConfigParam GetParamByID(string id)
        {
            return Params.Find(p => p.ID == id);
        }
    }
}
