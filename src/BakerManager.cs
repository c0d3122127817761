/*
 * Keeps a single avatar object parented under this singleton and rebuilds it whenever the board's
 * initial cells are added or the game context reports a "Board" key. Awake hooks both static
 * events and OnDestroy unhooks them. Each rebuild stops coroutines on the prefab loader, destroys
 * the current avatar, then asks the loader for a new instance. The loader's callback parents that
 * instance here and stores it, so GetBaker returns null until the callback has run.
 */
using System;
using System.Collections.Generic;
using Belsavel.CellBoard;
using Belsavel.Core;
using Belsavel.Core.GameContext;
using UnityEngine;

public class BakerManager : Singleton<BakerManager>
{
    private const string AVATAR_PREFAB_NAME = "char_1301001";    
    private const int WAYPOINT_ALTERNATIVES_LENGTH = 3;
        
    private GameObject _baker;
    private PrefabLoader _prefabLoader;

    void Awake()
    {
        _prefabLoader = gameObject.GetOrAddComponent<PrefabLoader>();
        // Static events hold a reference to this manager, so both handlers are removed again in
        // OnDestroy.
        BoardManager.OnInitialCellsAddedToBoard += HandleOnInitialCellsAddedToBoard;
        GameContextController.OnGameContextUpdated += HandleOnGameContextUpdated;
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        BoardManager.OnInitialCellsAddedToBoard -= HandleOnInitialCellsAddedToBoard;
        GameContextController.OnGameContextUpdated -= HandleOnGameContextUpdated;
    }
    
    private void InstantiateSam()
    {
        _prefabLoader.InstantiateObject(AVATAR_PREFAB_NAME, delegate(GameObject newObj) {
            newObj.transform.parent = transform;
            _baker = newObj;
        });
    }

    public void InstantiateSamWithPosition()
    {
        _prefabLoader.InstantiateObject(AVATAR_PREFAB_NAME, delegate(GameObject newObj) {
            newObj.transform.parent = transform;
            _baker = newObj;
        });
    }
    
    private bool ShouldSpawn()
    {
        if (UserInfo.Instance.Level > 1)
        {
            return true;
        }
        return false;
    }

    private void HandleOnInitialCellsAddedToBoard(IEnumerable<Cell> cells)
    {  
        // Re-adds the loader if it is missing; Unity compares a destroyed component as null.
        if (_prefabLoader == null)
        {
            _prefabLoader = gameObject.GetOrAddComponent<PrefabLoader>();
        }
        _prefabLoader.StopAllCoroutines();
        if (_baker != null)
        {
            UnityEngine.Object.Destroy(_baker);
            _baker= null;
        }
        InstantiateSam();
    }
    
    private void HandleOnGameContextUpdated(Dictionary<string, object> updatedKeys)
    {        
        // Other context keys leave the avatar untouched.
        if (!updatedKeys.ContainsKey("Board"))
            return;

        if (_prefabLoader == null)
        {
            _prefabLoader = gameObject.GetOrAddComponent<PrefabLoader>();
        }
        _prefabLoader.StopAllCoroutines();
        if (_baker != null)
        {
            UnityEngine.Object.Destroy(_baker);
            _baker= null;
        }
        InstantiateSam();
    }
    
    /// <summary>
    /// Null before the first load callback and right after a rebuild destroys the old avatar.
    /// </summary>
    public GameObject GetBaker()
    {
        return _baker;
    }
}
