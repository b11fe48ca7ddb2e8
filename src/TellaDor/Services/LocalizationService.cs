using System.Collections.Generic;

namespace TellaDor.Services
{
    /// <summary>
    /// Localisation over a LocalizationHandler. Each AddText call adds a dictionary of its own.
    /// </summary>
    public class LocalizationService : ILocalizationService
    {
        private readonly LocalizationHandler _handler;
        private int _added;

        public LocalizationService() : this(new LocalizationHandler())
        {
        }

        public LocalizationService(LocalizationHandler handler)
        {
            _handler = handler;
        }

        public LocalizationHandler Handler { get { return _handler; } }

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
