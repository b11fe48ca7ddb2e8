using System.Collections.Generic;

namespace TellaDor.Services
{
    /// <summary>
    /// Localisation over a LocalizationHandler. Each AddText call adds a dictionary of its own.
    /// </summary>
    public class LocalizationService : ILocalizationService
    {
        private readonly LocalizationHandler _handler = new LocalizationHandler();
        private int _added;

        public string Get(string key, Dictionary<string, string> variables = null)
        {
            return _handler.Get(key, variables);
        }

        public void AddText(Dictionary<string, string> texts)
        {
            _handler.AddLanguageTexts("AddedTexts" + _added++, texts);
        }
    }
}
