/*
 * Chooses whether moved cargo is reported by zone or by distance.
 */
using DG.Tweening;
using TellaDor.Cargo;
using UnityEngine;
using Zenject;

namespace TellaDor.Cargo {
    public enum CargoMovedNotificationMode {
        ZONE_MODE,
        DISTANCE_MODE
    }
}
