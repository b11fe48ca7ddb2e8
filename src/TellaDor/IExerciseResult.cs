/*
 * Result of an exercise run: lists of HistoryLog infractions, events, goals, TMVariable values and
 * machinery cargo cycles, a string-to-string statistics map, and starting and end points as
 * integers.
 */
using TellaDor.EventLog;
using TellaDor.Configuration;
using System.Collections.Generic;
using EventID = TrainingManager.EventID;
using TrainingManager;

namespace TellaDor {
    public interface IExerciseResult {
        List<HistoryLog> Infractions { get; set; }
        List<EventHistory> Events { get; set; }
        List<Goal> Goals { get; set; }
        List<TMVariable> TMVariables { get; set; }
        List<MachineryCargoCycle> CargoCycles { get; set; }
        Dictionary<string, string> Statistics { get; set; }
        int StartingPoints { get; set; }
        int EndPoints { get; set; }
    }
}
