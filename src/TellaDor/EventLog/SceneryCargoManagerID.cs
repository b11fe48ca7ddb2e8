/*
 * Cargo and dumper event IDs, each given an explicit number.
 */
using UnityEngine;
using TrainingManager;
using TellaDor.Cargo;

namespace TellaDor.EventLog
{
	public enum SceneryCargoManagerID
	{
		//Cargo
		CARGO_OPERATION = 263,
		//Dumper
		DUMPER_GONE = 272,
	}
}
