/*
 * Drives a door's animator from NPC traffic through an entry and an exit waypoint, and adds an
 * extension that decides whether an item is visible in the store. Awake creates any missing
 * waypoints, finds or adds an Animator, and subscribes to waypoint arrive and leave events, NPC
 * destruction and global navigation pause and resume; OnDestroy removes the same handlers. NPCs
 * passing through are held in an entering set and an exiting set, and after each change the
 * combined count is written to the animator's counter parameter. Placing the door on a wall hides
 * the wall's mesh, and removing it shows the mesh again.
 */
using System.Collections.Generic;
using UnityEngine;
using Belsavel.CellBoard;
using Belsavel.Core;
using Belsavel.CellBoard.NPCs;


namespace Belsavel.Game
{
    public class Door : MonoBehaviour, IWallDecoration
    {
        public NPCWaypoint entryPoint;
        public NPCWaypoint exitPoint;
        protected Animator _animator;

        /// <summary>
        /// An NPC is never in both sets: each handler checks or removes from the other set before
        /// adding.
        /// </summary>
        HashSet<NPC> npcsExiting;
        HashSet<NPC> npcsEntering;

        string kDoorUsingNpcParameterName = "NPCsGoingThroughCount";
        string kDoorIsBlockedParameterName = "DoorIsBlocked";

        protected string AnimatorControllerName
        {
            get
            {
                return "DoorController";
            }
        }

        void Awake()
        {
            SetupWaypoints();
            SetupStateMachine();
            npcsExiting = new HashSet<NPC>();
            npcsEntering = new HashSet<NPC>();

            // These events are reached through type names, so they are static, and the handlers
            // must be removed in OnDestroy or the destroyed door would still receive calls.
            NPC.GameObjectDestroyedEvent += RemoveNpc;

            entryPoint.OnNPCArrivedToWaypoint += HandleOnNPCArrivedToEntry;
            exitPoint.OnNPCArrivedToWaypoint += HandleOnNPCArrivedToExit;
            exitPoint.OnNPCLeftWaypoint += HandleOnNPCLeftExit;

            NPCEventManager.NPCNavigationPaused += HandleNPCNavigationPaused;
            NPCEventManager.NPCNavigationResumed += HandleNPCNavigationResumed;
        }

        void OnDestroy()
        {
            CleanupStateMachine();
            NPC.GameObjectDestroyedEvent -= RemoveNpc;

            entryPoint.OnNPCArrivedToWaypoint -= HandleOnNPCArrivedToEntry;
            exitPoint.OnNPCArrivedToWaypoint -= HandleOnNPCArrivedToExit;
            exitPoint.OnNPCLeftWaypoint -= HandleOnNPCLeftExit;

            NPCEventManager.NPCNavigationPaused -= HandleNPCNavigationPaused;
            NPCEventManager.NPCNavigationResumed -= HandleNPCNavigationResumed;
        }

        public void OnParentDecoration(WallBlock wall)
        {
            MeshRenderer wallMesh = wall.GetComponent<MeshRenderer>();
            if(wallMesh != null)
            {
                wallMesh.enabled = false;
            }
            exitPoint.UpdateState();
        }

        public void OnDeparentDecoration(WallBlock oldWall)
        {
            MeshRenderer wallMesh = oldWall.GetComponent<MeshRenderer>();
            if(wallMesh != null)
            {
                wallMesh.enabled = true;
            }
            exitPoint.UpdateState();
        }

        void SetupWaypoints()
        {
            // The entry waypoint sits one unit behind the door on its local forward axis, and the
            // exit sits half a unit ahead, turned 180 degrees.
            if(entryPoint == null)
            {
                entryPoint = NPCWaypoint.MakeWaypoint(NPCWaypointType.DoorEntry, "Door Entry Waypoint", transform);
                entryPoint.transform.localPosition = Vector3.forward * -1f;
                entryPoint.transform.localRotation = Quaternion.Euler(Vector3.up * 0);
            }

            if(exitPoint == null)
            {
                exitPoint = NPCWaypoint.MakeWaypoint(NPCWaypointType.DoorExit, "Door Exit Waypoint", transform);
                exitPoint.transform.localPosition = Vector3.forward * 0.5f;
                exitPoint.transform.localRotation = Quaternion.Euler(Vector3.up * 180);
            }

            // In the load callback the temporary loader is removed and the spawn point is moved to
            // the entry waypoint's position, so this must follow the waypoint setup above.
            PrefabLoader spawnLoader = gameObject.AddComponent<PrefabLoader>();
            spawnLoader.InstantiateObject("CustomerSpawnPoint", obj => {
                gameObject.RemoveComponent<PrefabLoader>();
                obj.transform.position = entryPoint.transform.position;
            });
        }

        protected virtual void SetupStateMachine()
        {
            // GetComponentInChildren also searches this object, so an Animator is added only when
            // none exists anywhere in the hierarchy.
            _animator = GetComponentInChildren<Animator>();
            if(_animator == null)
            {
                _animator = this.GetOrAddComponent<Animator>();
            }
        }

        private void CleanupStateMachine()
        {
            // Destroys whichever Animator was found, including one that was not added by
            // SetupStateMachine.
            Destroy(_animator);
            _animator = null;
        }

        /// <summary>
        /// An exiting NPC that reaches the entry has finished going out and is dropped. Any other
        /// NPC starts entering, and the blocked flag is set from whether the exit waypoint lies
        /// inside a cell. For example, with one NPC entering and one exiting the count is 2, and
        /// when the exiting one reaches the entry it drops to 1.
        /// </summary>
        void HandleOnNPCArrivedToEntry(NPCWaypoint waypoint, NPC npc)
        {
            if(!npcsExiting.Remove(npc))
            {
                npcsEntering.Add(npc);
                bool exitIsBlocked = exitPoint.IsInsideCell();
                _animator.SetBool(kDoorIsBlockedParameterName, exitIsBlocked);
            }
            _animator.SetInteger(kDoorUsingNpcParameterName, npcsExiting.Count + npcsEntering.Count);
        }

        /// <summary>
        /// Exiting NPCs that pass the exit waypoint are ignored; an entering NPC that leaves it has
        /// finished entering and is removed.
        /// </summary>
        void HandleOnNPCLeftExit(NPCWaypoint sender, NPC npc)
        {
            if (npcsExiting.Contains(npc)) return;
            npcsEntering.Remove(npc);
            _animator.SetInteger(kDoorUsingNpcParameterName, npcsExiting.Count + npcsEntering.Count);
        }

        /// <summary>
        /// An NPC that is already entering is ignored on arrival here; any other arrival starts an
        /// exit.
        /// </summary>
        void HandleOnNPCArrivedToExit(NPCWaypoint sender, NPC npc)
        {
            if (npcsEntering.Contains(npc)) return;
            npcsExiting.Add(npc);
            _animator.SetInteger(kDoorUsingNpcParameterName, npcsExiting.Count + npcsEntering.Count);
        }

        void RemoveNpc(NPC npc)
        {
            // Drops the destroyed NPC from whichever set holds it so the count no longer includes
            // it.
            if (npcsExiting != null) npcsExiting.Remove(npc);
            if (npcsEntering != null) npcsEntering.Remove(npc);
            _animator.SetInteger(kDoorUsingNpcParameterName, npcsExiting.Count + npcsEntering.Count);
        }

        void HandleNPCNavigationPaused()
        {
            // Pausing clears the blocked flag, and resuming does not restore it, so the flag stays
            // false until the next entry arrival sets it.
            _animator.SetBool(kDoorIsBlockedParameterName, false);
            _animator.SetBool("NavigationIsPaused", true);
        }

        void HandleNPCNavigationResumed()
        {
            _animator.SetBool("NavigationIsPaused", false);
        }
    }

    public static class AppItemMessageExtensions
    {
        /// <summary>
        /// A locked item still appears in the store while the board storage holds one.
        /// </summary>
        public static bool IsVisibleInStore(this AppItemMessage item)
        {
            return item.IsUnlocked || CellBoard.BoardStorageManager.Instance.HasItem(item.ItemId);
        }
    }

}
