/*
 * Passenger event IDs with explicit values, so the numbers stay fixed however members are
 * reordered.
 */
using TrainingManager;
using UnityEngine;

namespace TellaDor.EventLog
{
    public enum PassengersEventID
    {
        //Passengers
        BOARD_COMMON_PASSENGERS = 106,
        BOARD_HANDICAPPED_PASSENGERS = 243,
        UNBOARD_COMMON_PASSENGERS = 107,
        UNBOARD_HANDICAPPED_PASSENGERS = 244,
        RELEASE_PASSENGERS_REQUESTS = 138,
    }
}
