/*
 * Loads Training Manager exercise files through the global service that the core and Training
 * Manager installers bind, and checks which state the load leaves in the scene's other services.
 * Each test first calls Scene(), which points Host.dataPath at a temporary folder, runs the scene
 * context and returns the resolved service. The helpers then write template databases and locution
 * XML into that same folder, so the service finds them under its data path. The last test drives
 * file selection through console input and checks the path variable and the FSM event that a
 * selection produces.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Rewired;
using TellaDor;
using TellaDor.Services;
using TellaDor.Services.Json;
using TellaDor.Services.TrainingManager;
using TrainingManager;
using UnityEngine;
using Xunit;
using Zenject;

namespace Tests.TrainingManager
{
    // Exercises loaded and selected through the global service the installers bind.
    public class ExerciseLoadingTests
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so every test gets its own folder, and the
        /// Guid keeps runs from sharing files.
        /// </summary>
        private readonly string folder = Path.Combine(Path.GetTempPath(), "tm_" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// Kept so that tests can resolve the context and localization services from the same
        /// container that produced the service under test.
        /// </summary>
        private SceneContext context;

        private ITrainingManagerGlobalService Scene()
        {
            Host.NewScene("tm load");
            RewiredHost.Reset();
            Directory.CreateDirectory(folder);
            Host.dataPath = folder;
            var go = new GameObject("SceneContext");
            var core = go.AddComponent<CoreServicesInstaller>();
            var tm = go.AddComponent<TrainingManagerInstaller>();
            context = go.AddComponent<SceneContext>();
            context.Installers = new MonoInstaller[] { core, tm };
            // Stepping the host runs the SceneContext and its installers; resolving before this
            // step would find no bindings.
            Host.Step();
            return context.Container.Resolve<ITrainingManagerGlobalService>();
        }

        private static ExerciseTemplate Template(string name, params string[] goals)
        {
            // A null name gives the title "unnamed", which the first test reads back from the
            // exercise configuration.
            var template = new ExerciseTemplate { Name = name, Title = name ?? "unnamed" };
            // No goals gives a null Goals list rather than an empty one; the second test checks
            // that loading such a template still yields an empty objective list.
            template.TrainingManagerExercise.Goals = goals.Length == 0 ? null : goals.Select(g => new TMGoal { Id = g }).ToList();
            return template;
        }

        private string Tm(string fileName, params ExerciseTemplate[] templates)
        {
            string path = Path.Combine(folder, fileName);
            new ExerciseTemplateDB { Templates = templates.ToList() }.SaveExerciseTemplateFile(path);
            return path;
        }

        private void Locutions(string fileName, string key, string text)
        {
            Directory.CreateDirectory(Path.Combine(folder, "locutions"));
            File.WriteAllText(Path.Combine(folder, "locutions", fileName),
                "<?xml version=\"1.0\"?><TMExerciseLocutions><Locution Key=\"" + key + "\">" + text + "</Locution></TMExerciseLocutions>");
        }

        [Fact]
        public void LoadExercise_SetsConfigurationObjectivesLocutionsAndOptions()
        {
            var service = Scene();
            string path = Tm("crossing.tm", Template(null, "G1", "G2"));
            Locutions("crossing_en.loc", "G1", "Stop at the line");
            // Set to false before loading so the assertion below shows that loading turns the
            // display of objectives back on.
            service.SetDisplayObjectives(false);

            var template = (ExerciseTemplate)service.LoadExercise(path);

            // The loaded exercise is published through the context service rather than returned,
            // so it is read from there.
            var exercise = context.Container.Resolve<IContextService>().CurrentExerciseConfiguration;
            Assert.Equal("unnamed", exercise.Title);
            // A path with forward slashes keeps its directories in the template name.
            Assert.Equal(path.Substring(0, path.Length - 3), exercise.Id);
            Assert.Same(template, exercise.ExerciseTemplate);
            Assert.Equal(new[] { "G1", "G2" }, service.GetObjectives().Select(g => g.Id));
            Assert.Equal("Stop at the line", context.Container.Resolve<ILocalizationService>().Get("G1"));
            Assert.Same(template.TrainingManagerExercise.Options, service.GetOptions());
            Assert.True(service.GetDisplayObjectives());
            Assert.Empty(Host.errors);
        }

        [Fact]
        public void LoadExercise_NamesTemplateByLastBackslashSegmentAndSkipsMissingLocutions()
        {
            var service = Scene();
            // On this system the backslashes are part of the file name; the template is still "drive".
            string path = Tm("C:\\ex\\drive.tm", Template("other", "O1"), Template("drive", "D1"));

            // The file holds two templates, and the one named after the last backslash segment is
            // picked even though it is not first.
            Assert.Equal("drive", ((ExerciseTemplate)service.LoadExercise(path)).Name);
            Assert.Equal(new[] { "D1" }, service.GetObjectives().Select(g => g.Id));
            // No locutions folder exists yet, so the single logged error is the missing-locutions
            // one, as the count below confirms.
            Assert.Single(Host.errors);

            // A locutions folder without this exercise's file; the exercise has no goals.
            Locutions("other.loc", "O1", "unused");
            // A template with a null name and no goals still loads and returns a non-null
            // template.
            Assert.NotNull(service.LoadExercise(Tm("solo.tm", Template(null))));
            Assert.Empty(service.GetObjectives());
            Assert.Equal(2, Host.errors.Count(e => e.Contains("Unable to find locutions file")));
            // other.loc does not match this exercise's name, so it is never read and the key
            // resolves to an empty string.
            Assert.Equal("", context.Container.Resolve<ILocalizationService>().Get("O1"));
        }

        [Fact]
        public void SelectTMFile_StoresPathAndLaunchesExercise_CancelDoesNothing()
        {
            var service = Scene();
            var fsms = new GameObject("fsms");
            var simulator = fsms.AddComponent<PlayMakerFSM>();
            simulator.FsmName = "Simulator";
            var directLoad = fsms.AddComponent<PlayMakerFSM>();
            directLoad.FsmName = "TRAINING MANAGER EX DIRECT LOAD";
            var variables = context.Container.Resolve<IContextService>();
            // Console input is process-wide, so the original reader is saved here and restored in
            // the finally block.
            TextReader input = Console.In;
            try
            {
                // An empty line counts as a cancelled selection: no variable is stored and no
                // event is sent.
                Console.SetIn(new StringReader("\n"));
                service.SelectTMFile();
                Assert.Null(variables.GetVariableValue<string>("TMFilePath"));
                Assert.Empty(directLoad.Fsm.SentEvents);

                string path = Path.Combine(folder, "crossing.tm");
                Console.SetIn(new StringReader(path + "\n"));
                service.SelectTMFile();
                Assert.Equal(path, variables.GetVariableValue<string>("TMFilePath"));
                // The launch event reaches only the FSM with the direct-load name; the "Simulator"
                // FSM on the same object gets nothing.
                Assert.Equal(new List<string> { "gTMExerciseLaunch" }, directLoad.Fsm.SentEvents);
                Assert.Empty(simulator.Fsm.SentEvents);
            }
            finally
            {
                Console.SetIn(input);
            }
        }
    }
}
