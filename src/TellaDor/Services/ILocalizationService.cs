using System.Collections.Generic;

namespace TellaDor.Services
{
    public interface ILocalizationService
    {
        /// <summary>
        /// The text for the key with its {name} placeholders filled; an unknown key gives "".
        /// </summary>
        string Get(string key, Dictionary<string, string> variables = null);

        /// <summary>
        /// Adds texts by key; they override earlier texts with the same key.
        /// </summary>
        void AddText(Dictionary<string, string> texts);
    }
}
