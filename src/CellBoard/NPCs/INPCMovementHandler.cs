/*
 * Moves an NPC along an array of world positions, optionally calling back on completion, and
 * supports stop, pause, resume and reset, with a WillArriveToDestination event.
 */
using System;
using UnityEngine;

namespace Belsavel.CellBoard.NPCs
{
    public interface INPCMovementHandler
    {
        event Action WillArriveToDestination;

        void MoveAlongPath(Vector3[] path, Action onNavigationCompleteCallback = null);

        void StopMovement();

        void PauseMovement();

        void ResumeMovement();

        void Reset();
    }
}
