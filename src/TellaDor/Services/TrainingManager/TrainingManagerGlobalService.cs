/*
 * Loads training-manager exercise files and holds the state that the rest of the session reads
 * from them. LoadExercise reads the template and publishes it as the current exercise
 * configuration. It also fills in the goals, locutions and options, which GetObjectives,
 * GetOptions and the display-objectives flag then expose. SelectTMFile lets the user pick a .tm
 * file, stores its path in the context and sends the direct-load event to the simulator FSM.
 */
using TellaDor.Configuration;
using TellaDor.Services.Json;
using TellaDor.Utils;
using SFB;
using UnityEngine;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using System.Collections.Generic;
using MojoSharp.Context;
using System;
using System.Linq;
using TrainingManager;
using Zenject;

namespace TellaDor.Services.TrainingManager
{
    public class TrainingManagerGlobalService : ITrainingManagerGlobalService
    {
        [Inject] protected IConfiguration configuration;
        [Inject] protected IContextService ContextService;
        [Inject] protected ILocalizationService localizationService;
        [Inject] protected FsmFactory playmakerFSMGameObject;

        public string ServiceName
        {
            get { return GetType().ToString(); }
        }

        public bool IsServiceReady { get; private set; }
        public event ServiceReady OnServiceReady;

        /// <summary>
        /// Handlers added here are discarded, so this service never raises a failure event.
        /// </summary>
        public event ServiceInitializationFailed OnServiceFailed
        {
            add { }
            remove { }
        }

        public void GlobalInitialization()
        {
            IsServiceReady = true;

            if (OnServiceReady != null)
            {
                OnServiceReady(this);
            }
        }


        /// <summary>
        /// The template name is the last backslash-separated segment with ".tm" removed; for
        /// example, C:\Ex\Crane.tm gives Crane. Each load resets the display of objectives to true.
        /// </summary>
        public IExerciseTemplate LoadExercise(string path)
        {
            string[] allpath = path.Split('\\');
            string templateName = allpath.Last().Replace(".tm", string.Empty);


            ExerciseTemplateDB exerciseTemplateFile = ExerciseTemplateDB.LoadExerciseTemplateFile(path, true);
            ExerciseTemplate template = exerciseTemplateFile.GetTemplate(templateName);
            ContextService.CurrentExerciseConfiguration = new ExerciseConfiguration(template);

            _displayObjectives = true;

            LoadGoals(template);

            LoadLocutions(path);
            options = template.TrainingManagerExercise.Options;

            return template;
        }

        private void LoadGoals(ExerciseTemplate template)
        {
            // The list is cleared first so that goals from an earlier exercise never remain. A
            // null goal list leaves it empty.
            goals.Clear();
            if (template.TrainingManagerExercise.Goals == null)
            {
                return;
            }

            foreach (TMGoal goal in template.TrainingManagerExercise.Goals)
            {
                goals.Add(goal);
            }
        }

        public List<TMGoal> GetObjectives()
        {
            // Returns the live list, so a later load or Clear changes what callers already hold.
            return goals;
        }

        public void Clear()
        {
            goals.Clear();
        }

        private void LoadLocutions(string path)
        {
            string locutionsPath = CalculateLocutionsFilePath(path);
            // An empty path means no locutions file was found, so no text is added.
            if (string.IsNullOrEmpty(locutionsPath))
            {
                return;
            }

            TMExerciseLocutions locutions = LoadLocutionsFromFile(locutionsPath);
            localizationService.AddText(locutions.GetLocutionsDictionary());
        }

        private string CalculateLocutionsFilePath(string path)
        {
            DirectoryInfo directoryInfo = new DirectoryInfo(Path.GetDirectoryName(path));
            DirectoryInfo localizations = directoryInfo.GetDirectories().FirstOrDefault(x => x.Name == "locutions");
            string exerciseName = Path.GetFileNameWithoutExtension(path);

            if (localizations == null)
            {
                Debug.LogError("Unable to find locutions file");
                return string.Empty;
            }

            // Matches files that start with the exercise name and end in "loc", such as Crane.loc
            // or Crane_es.loc for Crane.tm. Only the first returned file is used.
            string[] files = Directory.GetFiles(localizations.FullName, exerciseName + "*" + "loc");

            if (files.Count() > 0)
            {
                return files[0];
            }
            else
            {
                Debug.LogError("Unable to find locutions file");
                return string.Empty;
            }
        }

        private static TMExerciseLocutions LoadLocutionsFromFile(string path)
        {
            TMExerciseLocutions locutions = new TMExerciseLocutions();

            using FileStream fs = new FileStream(path, FileMode.Open);
            XmlRootAttribute xmlRootAttribute = new XmlRootAttribute() {ElementName = "TMExerciseLocutions"};
            XmlSerializer serializer = new XmlSerializer(typeof(TMExerciseLocutions), xmlRootAttribute);
            // DTDs are ignored and no resolver is set, so reading the file fetches no external
            // entities.
            XmlReaderSettings readerSettings = new XmlReaderSettings() {DtdProcessing = DtdProcessing.Ignore, XmlResolver = null};
            locutions = (TMExerciseLocutions) serializer.Deserialize(XmlReader.Create(fs, readerSettings));
            fs.Close();

            return locutions;
        }

        public void SelectTMFile()
        {
            // The dialog opens at the root of the system drive and allows only one .tm file. A
            // cancelled dialog changes nothing.
            string initFile = Path.GetPathRoot(System.Environment.SystemDirectory);
            string title = "Select Training Manager File";
            ExtensionFilter[] filters = new[] {new ExtensionFilter("Training Manager Files", "tm")};
            bool multiselect = false;
            var paths = StandaloneFileBrowser.OpenFilePanel(title, initFile, filters, multiselect);

            if (ObjectUtil.IsNotNull(paths) && paths.Length > 0)
            {
                var path = paths[0];
                string rute = Path.GetDirectoryName(path);
                // The selected path is rooted, so Path.Combine returns it unchanged and TMFilePath
                // holds the full file path.
                ContextService.SetVariableValue("TMFilePath", Path.Combine(rute, path));

                var fsm = playmakerFSMGameObject.GetSimulatorFsm();
                PlayMakerFSM[] fsms = fsm.GetComponents<PlayMakerFSM>();

                if (ObjectUtil.IsNotNull(fsms))
                {
                    // The launch event goes only to the FSM with this exact name. If no such FSM
                    // exists, nothing is sent.
                    PlayMakerFSM selected = fsms.FirstOrDefault(x => x.FsmName == "TRAINING MANAGER EX DIRECT LOAD");
                    if (ObjectUtil.IsNotNull(selected))
                    {
                        selected.SendEvent("gTMExerciseLaunch");
                    }
                }
            }
        }

        private bool _displayObjectives;

        public bool GetDisplayObjectives()
        {
            return _displayObjectives;
        }

        public void SetDisplayObjectives(bool display)
        {
            _displayObjectives = display;
        }

        public Options GetOptions()
        {
            return options;
        }

        /// <summary>
        /// LoadExercise replaces options each time. Until the first load, GetOptions returns a
        /// default Options instance.
        /// </summary>
        Options options = new Options();
        List<TMGoal> goals = new List<TMGoal>();
    }
}
