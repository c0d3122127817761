/*
 * Estimates what the restaurant earned while the app was away and applies it when the app comes
 * back. Pausing stores a timestamp; resuming, or ReloadData, calls PerformFastSimulation, which
 * passes the elapsed time to RunFastSimulation once Initialize has run. That method estimates a
 * customer count from a happiness-based spawn rate and from table throughput, then takes that much
 * food off the counters that hold orders. Afterwards it sends a tracking change event and, if cash
 * was earned, shows a dialog and adds the cash. Board events keep the list of table cells current
 * for the throughput figure.
 */
using System;
using System.Collections.Generic;
using Belsavel.CellBoard;
using Belsavel.Core;
using Belsavel.CellBoard.NPCs;
using UnityEngine;
using Belsavel.UI;
using Belsavel.Currency;
using Belsavel.Game;
using Belsavel.Game.ChangeEvents;
using Belsavel.Core.ChangeEvents;

public class FastSimulationManager : Singleton<FastSimulationManager>
{
    private List<Cell> tableCells;

    public static bool disabled = false;

    /// <summary>
    /// Set only by Initialize; until then PerformFastSimulation does nothing, so resumes before
    /// initialization are ignored.
    /// </summary>
    private bool _setup;

    public FastSimulationManager ()
    {
    }
    
    public void Initialize()
    {
        _setup = true;
        PerformFastSimulation();
    }

    protected void Awake()
    {
        BoardManager.OnCellAddedToBoard += HandleOnCellAddedToBoard;
        BoardManager.OnCellRemovedFromBoard += HandleOnCellRemovedFromBoard;
        BoardManager.OnInitialCellsAddedToBoard += HandleOnInitialCellsAddedToBoard;
    }

    protected override void OnDestroy ()
    {
        BoardManager.OnCellAddedToBoard -= HandleOnCellAddedToBoard;
        BoardManager.OnCellRemovedFromBoard -= HandleOnCellRemovedFromBoard;
        BoardManager.OnInitialCellsAddedToBoard -= HandleOnInitialCellsAddedToBoard;
    }

    private void OnApplicationPause(bool pauseStatus)
    {
        HandleMultiTask(pauseStatus);
    }

    protected void ReloadData()
    {
        if(AppUserInfo.Instance.LastFastSimulationTime > 0)
        {
            PerformFastSimulation();
        }
    }

    /// <summary>
    /// When multiTaskOut is true the app is pausing and only the time is recorded; when it is false
    /// the app is resuming and the gap since that time is simulated.
    /// </summary>
    private void HandleMultiTask(bool multiTaskOut)
    {
        if (!multiTaskOut)
        {
            PerformFastSimulation();
        } else
        {
            AppUserInfo.Instance.LastFastSimulationTime = TimeUtils.Now;
        }
    }

    private void PerformFastSimulation()
    {
        // A user whose time was never stored, as a new one, has no time away to simulate.
        if (!_setup || AppUserInfo.Instance.LastFastSimulationTime <= 0)
            return;

        var now = TimeUtils.Now;
        // The difference is in TimeUtils.Now units and the int cast truncates it. The stored time
        // is reset only after a run, so a gap at or below FastSimulationMinTimeElapsed is not
        // simulated, and the next pause overwrites the timestamp.
        var timeElapsed = (int) (now - AppUserInfo.Instance.LastFastSimulationTime);
        if (timeElapsed > AppConstants.Instance.FastSimulationMinTimeElapsed)
        {
            RunFastSimulation(timeElapsed, false);
            AppUserInfo.Instance.LastFastSimulationTime = now;
        }
    }

    private void HandleOnCellAddedToBoard(Cell cell)
    {
        if(cell.GetComponent<TableCellBehaviour>())
        {
            tableCells.Add(cell);
        }
    }

    private void HandleOnCellRemovedFromBoard(Cell cell)
    {
        tableCells.Remove(cell);
    }

    /// <summary>
    /// tableCells is created only here, so the added and removed handlers depend on this event
    /// having fired first. Only cells that have a TableCellBehaviour are kept.
    /// </summary>
    private void HandleOnInitialCellsAddedToBoard(List<Cell> cells)
    {
        tableCells = new List<Cell>();
        foreach(Cell cell in cells)
        {
            if(cell.GetComponent<TableCellBehaviour>())
            {
                tableCells.Add(cell);
            }
        }
    }

    private void SetupPathfinding()
    {
    }

    private List<CounterCellBehaviour> FetchNonemptyCounters()
    {
        return CookingProductManager.Instance.CountersWithFood();
    }

    private List<Cell> FetchValidTables()
    {
        List<Cell> validTables = new List<Cell>();
        foreach(Cell cell in tableCells)
        {
            TableCellBehaviour table = cell.GetComponent<TableCellBehaviour>();
            if(table && table.HasChair)
            {
                validTables.Add(cell);
            }
        }

        return validTables;
    }

    /// <summary>
    /// Returns the mean straight-line distance from a door-entry waypoint to the tables. It returns
    /// 0 when there are no tables or no such waypoint, which makes the walking part of the serve
    /// time 0.
    /// </summary>
    private float FetchAverageDistanceToValidTables(List<Cell> validTableCells)
    {
        if (validTableCells.Count <= 0)
            return 0;

        var spawnWaypoint = NPCWaypointManager.GetAnyWaypointOfType(NPCWaypointType.DoorEntry);
        if (!spawnWaypoint)
            return 0;

        var waypointPos = spawnWaypoint.transform.position;

        float distance = 0;

        foreach (Cell cell in validTableCells)
        {
            TableCellBehaviour table = cell.GetComponent<TableCellBehaviour>();
            if (table && table.HasChair)
            {
                distance += Vector3.Distance(waypointPos, table.transform.position);
            }
        }

        return distance / validTableCells.Count;
    }

    private bool SecondaryItemIsValidFoodForCounterCell(CounterCellBehaviour counter)
    {
        return counter.TotalOrderQuantity > 0;
    }

    private void SendTrackingChangeEvent(int timeElapsed, int peopleServed, int cashEarned, bool fromLogin)
    {
        var changeEvent = new FastSimulationChangeEventMessage(cashEarned, peopleServed, timeElapsed, fromLogin);
        ChangeEventController.Instance.AddChangeEvent(changeEvent);
    }

    private void ShowCashEarnedDialog(int cashEarned)
    {
        // Cash is added only when it is positive, after the dialog is queued, so a zero run shows
        // nothing and leaves the balance unchanged.
        if (cashEarned > 0)
        {
            var title = AppStrings.Instance.StringForKey("FAST_SIMULATION:EARNED:HEADER");
            var body = AppStrings.Instance.StringForKey("FAST_SIMULATION:EARNED:BODY", cashEarned);

            var messageView = new MessageViewController(title, body, "MessageDialog");
            MessageViewController.Present(messageView, ViewPresentation.Immediate);

            CurrencyManager.Instance.AddCurrency(cashEarned, CurrencyManager.CurrencyType.CASH);
        }
    }

    private void RunFastSimulation(int timeElapsed, bool fromLogin)
    {
        if (timeElapsed <= 0)
            return;

        if (AppConstants.Instance.FastSimulationDisabled)
            return;

        if (FastSimulationManager.disabled)
            return;

        SetupPathfinding();

        var counters = FetchNonemptyCounters();
        if (counters.Count <= 0)
            return;

        var validTables = FetchValidTables();
        var numValidTables = validTables.Count;
        if (numValidTables <= 0)
            return;

        float avgDistanceToTables = FetchAverageDistanceToValidTables(validTables);

        // npc spawn rate is a function of happiness level
        float maxHappiness = AppConstants.Instance.MaxNPCHappinessRating;
        // Keeps the happiness range at least 1 wide, so the division below never gets a zero or
        // negative divisor.
        if (maxHappiness <= AppConstants.Instance.BaseNPCHappinessRating)
            maxHappiness = AppConstants.Instance.BaseNPCHappinessRating + 1;

        float minSpawnFrequency = AppConstants.Instance.BaseNPCSpawnFrequency;
        float maxSpawnFrequency = AppConstants.Instance.MaxNPCSpawnFrequency;

        float happiness = UserInfo.Instance.Happiness;
        float minHappiness = AppConstants.Instance.BaseNPCHappinessRating;
        // Linear interpolation: base happiness gives the base frequency and max happiness gives
        // the max frequency. Example: frequencies 10 and 4, happiness range 0 to 100, happiness 50
        // gives 10 - (6 * 50 / 100) = 7.
        var spawnFrequency = minSpawnFrequency - (((minSpawnFrequency - maxSpawnFrequency) * (happiness - minHappiness)) / (maxHappiness - minHappiness));

        // A happiness above the max can push the value to 0 or below; setting it to 1 keeps the
        // division by spawnFrequency finite and positive.
        if (spawnFrequency <= 0)
            spawnFrequency = 1.0f;

        int eatingTime =
            AppConstants.Instance.EatingTimeSchedule.GetCurrentValue(UserInfo.Instance.Level);

        // serve time is a combination of the time it takes to go from the waypoint to the table
        // the time the wait at the table before ordering
        // the time the eat
        var stepTime = AppConstants.Instance.AvatarStepFrequency * AppConstants.Instance.AvatarStepSize;
        var pathTimeToTable = avgDistanceToTables / stepTime;
        float waitTime = AppConstants.Instance.MaxAvatarWaitTime;

        var serveTime = pathTimeToTable + waitTime + eatingTime;
        if (serveTime <= 0)
            serveTime = 1.0f;

        // People served is the smaller of two figures: arrivals (time / spawn interval) and
        // seating capacity (time / serve time * tables). Example: 3600 elapsed, interval 7, serve
        // time 60 and 4 tables give min(514.3, 240) = 240.
        var maxPeopleServedBySpawn = (int) Math.Min(timeElapsed/spawnFrequency, timeElapsed/serveTime * numValidTables);

        if (AppConstants.Instance.FastSimulationMultiplier > 0)
        {
            maxPeopleServedBySpawn = (int)(maxPeopleServedBySpawn * AppConstants.Instance.FastSimulationMultiplier);
        }
   
        var peopleServed = maxPeopleServedBySpawn;

        // Integer split of the customers across counters: 240 over 3 counters gives 80 each. Fewer
        // customers than counters gives 0, which ends the run with nothing served or reported.
        int foodQuantityNeeded = peopleServed/counters.Count;

        if (foodQuantityNeeded <= 0)
            return;

        var peopleToServeRemaining = peopleServed;
        int newMoney = 0;

        // First pass: each counter serves at most its equal share, limited by its own orders. Only
        // successful serves reduce the remaining count and add income.
        foreach (CounterCellBehaviour counter in counters)
        {
            var quantityServed = Math.Min(foodQuantityNeeded, counter.TotalOrderQuantity);
            if (quantityServed == 0 || !SecondaryItemIsValidFoodForCounterCell(counter))
            {
                continue;
            }

            if (!SecondaryItemIsValidFoodForCounterCell(counter))
            {
                continue;
            }

            var income = counter.IncomeFromServingQuantity(quantityServed);
            var didServe = counter.ServeFood(quantityServed);

            if(didServe)
            {
                peopleToServeRemaining -= quantityServed;
                newMoney += income;
            }
           
        }

        // Second pass: customers left over because some counters ran short go to any counter that
        // still has orders, in list order, until none are left.
        foreach (CounterCellBehaviour counter in counters)
        {
            if (peopleToServeRemaining <= 0)
                break;

            var quantityServed = Math.Min(peopleToServeRemaining, counter.TotalOrderQuantity);

            if (quantityServed == 0)
            {
                continue;
            }

            if (!SecondaryItemIsValidFoodForCounterCell(counter))
            {
                continue;
            }

            var income = counter.IncomeFromServingQuantity(quantityServed);
            var didServe = counter.ServeFood(quantityServed);

            if(didServe)
            {
                newMoney += income;
                peopleToServeRemaining -= quantityServed;
            }
        }

        // Reports the computed peopleServed rather than the count actually taken from counters,
        // together with the actual income.
        SendTrackingChangeEvent(timeElapsed, peopleServed, newMoney, fromLogin);
        ShowCashEarnedDialog(newMoney);
    }
}
