/*
 * Places a baker NPC beside appliance or counter cells on the board and picks the animation he
 * plays at an appliance. Spawn tries three searches in order: a free spot next to an appliance
 * cell, then a free spot next to a counter cell, then the nearest free position to the
 * highest-priority appliance cell; if all fail the NPC is destroyed. A comparison decides which
 * cells are tried first: distance to the board center on awake, and distance to the baker when a
 * cell lands on him. ChooseApplianceInteractionAnimation stores the current waypoint's appliance,
 * and the listening methods hook that cell's transform changes to an animator trigger.
 */
using System.Collections.Generic;
using Belsavel.CellBoard;
using Belsavel.CellBoard.NPCs;
using Belsavel.Core;
using UnityEngine;

namespace Belsavel.Game
{
    [System.Serializable]
    public class Baker : NPC
    {
        /// <summary>
        /// Fired on the animator whenever the watched appliance or counter cell changes its
        /// transform.
        /// </summary>
        private const string kStopApplianceAnimationParameter = "StopApplianceAnimation";
        
        /// <summary>
        /// Codes returned by ChooseApplianceInteractionAnimation; 0 there means no interaction
        /// animation.
        /// </summary>
        private const int kBowlSpoonAnimation = 1;
        private const int kBowlWhiskAnimation = 2;
        private const int kCheckOvenAnimation = 3;
        private const int kSmellFoodAnimation = 4;
        private const int kUseExpressoMachineAnimation = 5;
        private const int kUseMixerAnimation = 6;
        
        /// <summary>
        /// Category ids passed to Cell.GetCellsWithCategory to find appliance and counter cells.
        /// </summary>
        private const int kApplianceCategory = 20;
        private const int kCounterCategory = 30;

        private CookingCellBehaviour _appliance;
        private CounterCellBehaviour _counter;

        protected override void HandleAwake()
        {
            SetInitialPosition();
        }

        private void OnDestroy()
        {
            StopListeningForApplianceOrCounterEvents();
        }

        /// <summary>
        /// Both destruction paths unsubscribe; StopListeningForApplianceOrCounterEvents tolerates
        /// null fields, so running it twice is harmless.
        /// </summary>
        protected override void HandleNPCDestroy()
        {
            StopListeningForApplianceOrCounterEvents();
        }

        public void ReSetupStateMachine()
        {
            SetupStateMachine();
        }

        public void SetInitialPosition()
        {
            Spawn(Cell.CompareCellsByDistanceToBoardCenter);
        }

        public void ResetPosition()
        {
            // Cells nearest the baker's current position are tried first, so he reappears close to
            // where he was.
            Spawn(CompareCellsByDistanceToBaker);
        }

        private void Spawn(System.Comparison<Cell> cellPriorityComparator)
        {
            Vector3? freeAdjacentPositionForCell;
            
            // Find a spawn location adjacent to an appliance
            freeAdjacentPositionForCell = this.FindIdealSpawnPositionForCategory(kApplianceCategory, cellPriorityComparator);            
            if (freeAdjacentPositionForCell.HasValue)
            {
                transform.position = freeAdjacentPositionForCell.Value;
                return;
            }
            
            // Find a spawn location adjacent to a counter
            freeAdjacentPositionForCell = this.FindIdealSpawnPositionForCategory(kCounterCategory, cellPriorityComparator);            
            if (freeAdjacentPositionForCell.HasValue)
            {
                transform.position = freeAdjacentPositionForCell.Value;
                return;
            }

            // If there is no appliance or counter available for the Baker's NPCWaypoints,
            // find a spawn location adjacent to an appliance, regardless of grid space
            freeAdjacentPositionForCell = this.FindSuboptimalSpawnPositionForCategory(kApplianceCategory, cellPriorityComparator);
            
            if (freeAdjacentPositionForCell.HasValue)
            {
                transform.position = freeAdjacentPositionForCell.Value;
                return;
            }
            
            // There is no appliance or counter to even spawn next to, just remove him from the world
            // he will respawn when a new appliance/counter becomes available
            DestroyNPC();
        }

        /// <summary>
        /// Sorts a copy of the category's cells by the comparison and takes the first cell that has
        /// any free adjacent spot, choosing one of its spots at random. For example, with
        /// appliances sorted A, B, C, where A has no free spots and B has two, one of B's two is
        /// returned. Returns null when no cell has a free spot.
        /// </summary>
        private Vector3? FindIdealSpawnPositionForCategory(int category, System.Comparison<Cell> comparator)
        {
            var spawnPosition = default(Vector3?);
            
            var cellsWithCategory = Cell.GetCellsWithCategory(category, CategoryType.AllTypes);
            var sortedCells = new List<Cell>(cellsWithCategory);
            sortedCells.Sort(comparator);
            
            foreach (var cell in sortedCells)
            {
                var freeNeighborSpots = cell.GetFreeAdjacentPositions();
                
                if (!freeNeighborSpots.IsEmpty())
                {
                    spawnPosition = freeNeighborSpots.Random();
                    break;
                }
            }
            
            return spawnPosition;
        }

        /// <summary>
        /// Takes the single cell ranked first by the comparison and returns its nearest free
        /// position, without looking for free adjacent spots first.
        /// </summary>
        private Vector3? FindSuboptimalSpawnPositionForCategory(int category, System.Comparison<Cell> comparator)
        {
            var cellsWithCategory = Cell.GetCellsWithCategory(category, CategoryType.AllTypes);
            
            // Returns early so Min is never asked for the smallest of an empty set.
            if (cellsWithCategory.IsEmpty())
            {
                return null;
            }
            
            var cell = cellsWithCategory.Min(comparator);
            return cell.GetNearestFreePosition();
        }

        /// <summary>
        /// Negative when a is closer to the baker than b; distances are measured from the baker's
        /// position before he is moved.
        /// </summary>
        private int CompareCellsByDistanceToBaker(Cell a, Cell b)
        {
            var distanceA = Vector3.Distance (a.transform.position, transform.position);
            var distanceB = Vector3.Distance (b.transform.position, transform.position);
            return distanceA.CompareTo (distanceB);
        }

        /// <summary>
        /// True when at least one appliance waypoint is registered.
        /// </summary>
        public bool CanFindActiveAppliance()
        {
            var appliances = NPCWaypointManager.GetWaypointsOfType(NPCWaypointType.Appliance);
            return appliances.Length > 0;
        }

        public bool CanFindActiveCounter()
        {
            var counters = NPCWaypointManager.GetWaypointsOfType(NPCWaypointType.BakerCounter);
            return counters.Length > 0;
        }

        /// <summary>
        /// Returns an animation code only when the current waypoint is an appliance waypoint.
        /// Espresso machines win over readiness, and a ready appliance wins over one that is
        /// crafting; any other case, including an idle appliance, returns 0.
        /// </summary>
        public int ChooseApplianceInteractionAnimation()
        {
            if (CurrentWaypoint != null && CurrentWaypoint.waypointType == NPCWaypointType.Appliance)
            {
                var applianceWaypoint = CurrentWaypoint as ApplianceNPCWaypoint;
                
                // Unhooks the previous appliance before the field is replaced; this also clears
                // _counter.
                StopListeningForApplianceOrCounterEvents();
                _appliance = applianceWaypoint.Appliance;
                
                if (_appliance.GetApplianceType() == ApplianceType.Expresso)
                {
                    return kUseExpressoMachineAnimation;                    
                }

                if (_appliance.IsReadyToHarvest() || _appliance.IsReadyToCollect())
                {
                    return kSmellFoodAnimation;
                }

                if (_appliance.IsCrafting())
                {
                    // Right now only 1 of these animations fits all our type of baking ovens
                    return kBowlSpoonAnimation;
                }
            }

            return 0;
        }

        /// <summary>
        /// Hooks the cells behind _appliance and _counter. Each call adds the handlers again, so
        /// calls should be paired with StopListeningForApplianceOrCounterEvents.
        /// </summary>
        public void StartListeningForApplianceOrCounterEvents()
        {
            Cell cellAppliance = null;
            Cell cellCounter = null;
            
            if (_appliance != null)
            {
                cellAppliance = _appliance.GetComponent<Cell>();
            }
            if (_counter != null)
            {
                cellCounter = _counter.GetComponent<Cell>();
            }
            
            if (cellAppliance != null)
            {
                cellAppliance.CellTransformDidChange += HandleApplianceTransformChanged;
            }
            if (cellCounter != null)
            {
                cellCounter.CellTransformDidChange += HandleCounterTransformChanged;
            }
        }

        public void StopListeningForApplianceOrCounterEvents()
        {
            Cell cellAppliance = null;
            Cell cellCounter = null;
            
            if (_appliance != null)
            {
                cellAppliance = _appliance.GetComponent<Cell>();
            }
            if (_counter != null)
            {
                cellCounter = _counter.GetComponent<Cell>();
            }
            
            if (cellAppliance != null)
            {
                cellAppliance.CellTransformDidChange -= HandleApplianceTransformChanged;
            }
            if (cellCounter != null)
            {
                cellCounter.CellTransformDidChange -= HandleCounterTransformChanged;
            }
            
            // With both fields cleared, a later StartListening call hooks nothing until
            // ChooseApplianceInteractionAnimation stores an appliance again.
            _appliance = null;
            _counter = null;
        }

        private void HandleApplianceTransformChanged(Cell cell, TransformData fromTransform, TransformData toTransform)
        {
            _animator.SetTrigger(kStopApplianceAnimationParameter);
        }

        private void HandleCounterTransformChanged(Cell cell, TransformData fromTransform, TransformData toTransform)
        {
            _animator.SetTrigger(kStopApplianceAnimationParameter);
        }

        /// <summary>
        /// A cell placed over the baker forces a respawn near his current spot.
        /// </summary>
        protected override void HandleCellPlacedOnTopOfNPC(Cell cell)
        {
            ResetPosition();
        }
    }
}
