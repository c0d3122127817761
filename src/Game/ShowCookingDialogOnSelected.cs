/*
 * Opens the cooking dialog for a cooking cell and frames the camera on it. Showing the dialog
 * presents the view, zooms, adds a pulse effect, pauses NPC navigation outside tutorials and
 * disables CTAs. The static ViewWasDismissed event, filtered to this cell's id, reverses each of
 * these steps. The zoom target is offset sideways by a distance taken from the screen, computed
 * once and then reused.
 */
using UnityEngine;

using Belsavel.InputHandling;
using Belsavel.Core;
using Belsavel.CellBoard;
using Belsavel.CellBoard.NPCs;
using Belsavel.UI;
using Belsavel.CameraTools;
using Belsavel.Actions;
using Belsavel.Tutorials;

namespace Belsavel.Game
{
    [RequireComponent(typeof(CookingCellBehaviour))]
    public class ShowCookingDialogOnSelected : MonoBehaviour
    {
        float? _cachedHorizontalDistance;
        const float kDistanceFromTargetForward = 7.0f;
        CookingCellBehaviour _cookingCellBehaviour;
        CameraController _camController;
        GameActionZoomToPosition _zoomAction;

        public float HorizontalDistance
        {
            get
            {
                if (_cachedHorizontalDistance == null)
                {
                    // Casts rays through the screen centre and through the point a third of the
                    // way across, then measures between their points 7 units along; this is how
                    // far sideways something at depth 7 moves from the centre to the one-third
                    // mark.
                    var screenCenterRay = _camController.AttachedCamera.ScreenPointToRay(new Vector3(Screen.width / 2, Screen.height / 2));
                    var screenThirdRay = _camController.AttachedCamera.ScreenPointToRay(new Vector3(Screen.width / 3, Screen.height / 2));

                    var screenCenterWorldPos = screenCenterRay.GetPoint(kDistanceFromTargetForward);
                    var screenThirdWorldPos = screenThirdRay.GetPoint(kDistanceFromTargetForward);

                    _cachedHorizontalDistance = Vector3.Distance(screenCenterWorldPos, screenThirdWorldPos);
                }

                return _cachedHorizontalDistance.Value;
            }
        }

        void Awake()
        {
            _cookingCellBehaviour = gameObject.GetRequiredComponent<CookingCellBehaviour>();
            _camController = Camera.main.GetComponent<CameraController>();
            // The event is static and shared by every instance, so it is removed in OnDestroy and
            // filtered by cell id in the handler.
            CookingViewController.ViewWasDismissed += HandleViewWasDismissed;
        }

        void OnDestroy()
        {
            CookingViewController.ViewWasDismissed -= HandleViewWasDismissed;
        }

        void OnObjectTapEnded(TappableObject tappableObject)
        {
            // A tap that was a hold does not open the dialog.
            if (tappableObject.IsHolding)
            {
                return;
            }
            ShowCookingDialogView();
        }

        public void ShowCookingDialogView()
        {
            DisplayCookingView();
            ExecuteZoomAction();
            PlayPulseEffect();
            if (!TutorialManager.Instance.IsUserInTutorial())
            {
                NPCEventManager.PauseNavigation();
            }
            CTABehaviour.DisableCTAs();
        }

        void HandleViewWasDismissed(ulong cellId)
        {
            if (cellId != _cookingCellBehaviour.Cell.CellId)
            {
                return;
            }

            StopPulseEffect();
            UndoZoomAction();
            if (!TutorialManager.Instance.IsUserInTutorial())
            {
                NPCEventManager.ResumeNavigation();
            }
            CTABehaviour.EnableCTAs();
        }

        //---Effects
        void DisplayCookingView()
        {
            var appliance = _cookingCellBehaviour.GetApplianceType();
            //- appliance type
            var appCraftList = ApplianceCraftList.Instance.GetCraftListForApplianceType(appliance);
            //- most recent craft
            var selectedCraftIndex = appCraftList.FindIndex(craftMsg => craftMsg.BaseCraft.craftId == _cookingCellBehaviour.MostRecentCraftId);
            // With no recent craft, the first list entry is preselected only when exactly one
            // recipe is unlocked.
            if (selectedCraftIndex == -1 && HasOneUnlockedRecipe(appCraftList))
            {
                selectedCraftIndex = 0;
            }

            //- present view
            var vc = new CookingViewController(appCraftList, _cookingCellBehaviour.Cell.CellId, _cookingCellBehaviour.CookingApplianceItemMessage, selectedCraftIndex, true);
            CookingViewController.Present(vc, ViewPresentation.Background);
        }

        bool HasOneUnlockedRecipe(System.Collections.Generic.List<AppCraftMessage> appCraftList)
        {
            int numCraftsAvailable = 0;
            for (int i = 0; i < appCraftList.Count; i++)
            {
                if (appCraftList[i].IsUnlocked())
                {
                    numCraftsAvailable++;
                    // Stops at the second unlocked recipe; an empty list or one with nothing
                    // unlocked also gives false.
                    if (numCraftsAvailable > 1) //- we have multiple, don't autoselect one
                    {
                        return false;
                    }
                }
            }
            return numCraftsAvailable == 1; //- only if we found exactly 1 unlocked recipe
        }

        void PlayPulseEffect()
        {
            gameObject.AddComponent<CellPulseEffect>();
        }

        void StopPulseEffect()
        {
            gameObject.RemoveComponent<CellPulseEffect>();
        }

        void ExecuteZoomAction()
        {
            // Goes 7 units back along the camera's forward from the focal point, then right by
            // HorizontalDistance, so a camera placed here sees the cell left of centre, near the
            // one-third mark.
            var startPoint = _cookingCellBehaviour.FocalPoint - _camController.transform.forward * kDistanceFromTargetForward;
            startPoint += _camController.transform.right * HorizontalDistance;
            _zoomAction = new GameActionZoomToPosition(startPoint);
            _zoomAction.Execute();
        }

        void UndoZoomAction()
        {
            //- don't zoom out during tutorial
            if (TutorialManager.Instance.IsUserInTutorial())
            {
                return;
            }
            // With no stored action, one is made at the current camera position only so its Undo
            // can still zoom out.
            if (_zoomAction != null)
            {
                _zoomAction.Undo();
            }
            else //- action no longer exists but we still need to zoom out
            {
                _zoomAction = new GameActionZoomToPosition(Camera.main.transform.position);
                _zoomAction.Undo();
            }
        }

    }
}
