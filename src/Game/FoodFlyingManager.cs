/*
 * Shows a cell's food model and flies it into place. UpdateFood destroys any current model and,
 * when the cell has a food id, asks the ItemInstantiator for a new one, which is parented to the
 * anchor. Per-frame calls to UpdateAnimation then move it along a curve to the anchor. The food id
 * is read and written directly on the cell's base data, and setting it always rebuilds the model.
 */
using UnityEngine;
using System;


using Belsavel.Core;
using Belsavel.CellBoard;
using Belsavel.Items;

namespace Belsavel.Game
{
    public class FoodFlyingManager
    {
        protected const float kFoodAnimationSpeed = 2.0f;
        protected const float kFoodAnimationJumpAmount = 1.5f;

        public GameObject _food;
        public Transform _foodAnchor;

        public ItemInstantiator _instantiator;
        public AppCell _cell;
        protected bool _animating;
        protected Vector3 _animationMidPoint = Vector3.zero;
        public Vector3 _foodAnimationStartPoint = Vector3.zero;
        /// <summary>
        /// Starts at 1, so food built without a reset to 0 is left at the anchor instead of flying;
        /// 0 means a fresh fly-in is due.
        /// </summary>
        public float _foodAnimationTime = 1f;
        bool _orderBoardManager;

        public FoodFlyingManager(AppCell cell, ItemInstantiator instantiator, bool orderBoardManager)
        {
            _cell = cell;
            _instantiator = instantiator;
            _orderBoardManager = orderBoardManager;
        }

        public static event Action<FoodFlyingManager> FoodFlyingComplete = delegate {};
        
        
        public void UpdateAnimation()
        {
            if (!_animating)
            {
                return;
            }
            if (_food == null || _foodAnchor == null)
            {
                _animating = false;
                return;
            }
            // A speed of 2 makes a full flight take half a second.
            _foodAnimationTime += Time.deltaTime * kFoodAnimationSpeed;
            if (_foodAnimationTime < 1.0f)
            {
                // A quadratic Bezier in t = _foodAnimationTime, with the raised midpoint as
                // control point and the anchor as the end point.
                var p = (float)Math.Pow((1.0f - _foodAnimationTime), 2) * _food.transform.position + 
                    2 * (1.0f - _foodAnimationTime) * _foodAnimationTime * _animationMidPoint + 
                    _foodAnimationTime * _foodAnimationTime * _foodAnchor.transform.position;
                _food.transform.position = p;
            }
            if (_foodAnimationTime >= 1.0f)
            {
                _animating = false;
                _food.transform.position = _foodAnchor.transform.position;
                // Only managers built with orderBoardManager set raise the static completion
                // event.
                if (_orderBoardManager)
                {
                    FoodFlyingComplete(this);
                }
            }
        }

        protected void SetFoodPosition()
        {
            // The start is moved to the anchor's height, and the control point sits halfway along,
            // raised by 1.5; e.g. start (0,0,0) and anchor (4,1,0) give start (0,1,0) and control
            // point (2,2.5,0).
            _foodAnimationStartPoint.y = _foodAnchor.position.y;
            _food.transform.position = _foodAnimationStartPoint;
            _animationMidPoint = (_foodAnimationStartPoint + _foodAnchor.transform.position) / 2;
            _animationMidPoint.y += kFoodAnimationJumpAmount;
            _animating = true;
        }

        public void UpdateFood()
        {
            if (_foodAnchor == null)
            {
                return;
            }
            if (_food != null)
            {
                UnityEngine.Object.Destroy(_food);
                _food = null;
                _foodAnimationTime = 0f;
            }
            // The guard and the flag set right after the request keep a second model from being
            // requested while one flight is pending or running.
            if (SecondaryItemId != 0 && !_animating)
            {
                _instantiator.InstantiateItem(SecondaryItemId, delegate(GameObject newObject)
                {
                    // The id may have been cleared while the model loaded, in which case the new
                    // model is discarded.
                    if (SecondaryItemId == 0)
                    {
                        UnityEngine.Object.Destroy(newObject);
                        return;
                    }
                    _food = newObject;
                    newObject.transform.SetParent(_foodAnchor);
                    newObject.transform.localPosition = Vector3.zero;
                    _food.SetLayerRecursively(Cell.kCellLayerName);
                    if (_foodAnimationTime == 0f)
                    {
                        SetFoodPosition();
                    }
                }
                );
                _animating = true;
            }
        }

        public int SecondaryItemId
        {
            get
            {
                if (_cell != null)
                {
                    return _cell.AppCellInfo.BaseCell.secondaryItemId;
                }
                return 0;
            }
            set
            {
                if (_cell != null)
                {
                    if (_cell.AppCellInfo.BaseCell.secondaryItemId != value)
                    {
                        _cell.AppCellInfo.BaseCell.secondaryItemId = value;
                    }

                    UpdateFood();
                }
            }
        }

        public virtual void FlyingAnimationComplete() { }
    }
}
