/*
 * Waypoint kinds with explicit values 0 through 9; None is 0, so it is the default for an unset
 * field.
 */
using Belsavel.Core;

using UnityEngine;

namespace Belsavel.CellBoard.NPCs
{
    public enum NPCWaypointType
    {
        None = 0,
        Chair = 1,
        Counter = 2,
        DoorEntry = 3,
        DoorExit = 4,
        Host = 5,
        BakerCounter = 6,
        Appliance = 7,
        Road = 8,
        Pantry = 9
    }
}
