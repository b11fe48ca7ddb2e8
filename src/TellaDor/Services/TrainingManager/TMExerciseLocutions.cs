/*
 * XML-serialized list of keyed texts that GetLocutionsDictionary turns into a lookup from key to
 * text.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace TrainingManager
{
    /// <summary>
    /// The locutions file of an exercise: &lt;TMExerciseLocutions&gt;&lt;Locution Key="k"&gt;text&lt;/Locution&gt;...
    /// </summary>
    public class TMExerciseLocutions
    {
        public class Locution
        {
            [XmlAttribute] public string Key;
            [XmlText] public string Text;
        }

        [XmlElement("Locution")] public List<Locution> Locutions = new List<Locution>();

        public Dictionary<string, string> GetLocutionsDictionary()
        {
            Dictionary<string, string> texts = new Dictionary<string, string>();
            foreach (Locution locution in Locutions)
            {
                // Indexer assignment lets a repeated Key keep the last text instead of throwing;
                // an element with no text maps to an empty string.
                texts[locution.Key] = locution.Text ?? string.Empty;
            }
            return texts;
        }
    }
}
