using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json;

namespace TellaDor.Services.Json
{
    /// <summary>
    /// A .tm file: JSON of {"Templates": [ExerciseTemplate, ...]}. With nameFromFile a template
    /// that has no name takes the name the loader looks up: the last backslash segment of the
    /// path less ".tm".
    /// </summary>
    public class ExerciseTemplateDB
    {
        public List<ExerciseTemplate> Templates { get; set; } = new List<ExerciseTemplate>();

        public static ExerciseTemplateDB LoadExerciseTemplateFile(string path, bool nameFromFile)
        {
            ExerciseTemplateDB db = JsonConvert.DeserializeObject<ExerciseTemplateDB>(File.ReadAllText(path)) ?? new ExerciseTemplateDB();
            if (nameFromFile)
            {
                string fileName = path.Split('\\').Last().Replace(".tm", string.Empty);
                foreach (ExerciseTemplate template in db.Templates.Where(x => string.IsNullOrEmpty(x.Name)))
                {
                    template.Name = fileName;
                }
            }
            return db;
        }

        public void SaveExerciseTemplateFile(string path)
        {
            File.WriteAllText(path, JsonConvert.SerializeObject(this, Formatting.Indented));
        }

        public ExerciseTemplate GetTemplate(string name)
        {
            return Templates.FirstOrDefault(x => x.Name == name);
        }
    }
}
