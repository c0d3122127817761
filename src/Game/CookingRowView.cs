/*
 * Renders one row of a recipe list from the AppCraftMessage and controller handed to Configure,
 * and passes toggle selection back to that controller. Configure picks the row's state (known,
 * learnable, locked by level, discovery in progress, or locked by a task) by asking the discovery,
 * quest and user-level singletons, then adds mastery, quest-task and limited-time badges on top.
 * For limited-time crafts, including recipes whose discovery craft is limited-time, a coroutine
 * polls once a second and switches the row to an expired state; Cleanup stops that polling. The
 * task-lock info button reuses the quest id stored by Configure to build its tooltip.
 */
using GameContext = Belsavel.Core.GameContext;
using System;
using System.Collections;
using Belsavel.Core;
using Belsavel.Actions;
using Belsavel.UI;
using Belsavel.Quests;
using UnityEngine;
using UnityEngine.UI;

namespace Belsavel.Game
{
    public class CookingRowView : MonoBehaviour, IConfigurable<CookingRowViewConfig>, ICollectionViewElement, ISelectableElement
    {
        /// <summary>
        /// Fallback icon used by the task-lock tooltip when the locking quest has no data.
        /// </summary>
        public const string kGenericQuestImage = "icon_quest_small.png";
        /// <summary>
        /// Fallback title paired with kGenericQuestImage for the same case.
        /// </summary>
        public const string kGenericQuestTitle = "Task";
        /// <summary>
        /// Seconds between expiry checks in CheckExpired.
        /// </summary>
        private const float kExpiredCheckFrequency = 1f;

        [SerializeField]
        private FontController _nameLabel = null;
        
        [SerializeField]
        private FontController _quantityLabel = null;
        
        [SerializeField]
        private FontController _timeLabel = null;
        
        [SerializeField]
        private FontController _costLabel = null;
        
        [SerializeField]
        private FontController _lockedLabel = null;

        [SerializeField]
        private FontController _taskLockedLabel = null;

        [SerializeField]
        private Image _ingredientsOwnedImage = null;

        [SerializeField]
        private Image _recipeImage = null;

        [SerializeField]
        private Image _masteryLevelIcon = null;

        [SerializeField]
        private GameObject _unlockedContainer = null;
        
        [SerializeField]
        private GameObject _lockedContainer = null;

        [SerializeField]
        private GameObject _disabledContainer = null;

        [SerializeField]
        private GameObject _learnContainer = null;

        [SerializeField]
        private GameObject _currencyContainer = null;

        [SerializeField]
        private GameObject _masteryContainer = null;
        
        [SerializeField]
        private GameObject _questTaskContainer = null;

        [SerializeField]
        private GameObject _limitedTimeContainer = null;

        [SerializeField]
        private GameObject _taskLockedContainer = null;

        [SerializeField]
        private GameObject _taskLockedInfoButton = null;

        [SerializeField]
        private GameObject _expiredContainer = null;

        [SerializeField]
        private Toggle _toggle = null;

        private AppCraftMessage _craftMessage;
        private CookingCollectionViewController _controller;
        /// <summary>
        /// Set in Configure and read later by the task-lock info button, so that button only works
        /// after Configure has run.
        /// </summary>
        private int _lockedQuestId;
        /// <summary>
        /// Filled through the out parameter in OnLockedByTaskInfoButtonTapped and read afterwards
        /// by DismissAndShowQuestId.
        /// </summary>
        private int _visibleQuestId;
        private bool _selected;

        public int Index { get; set; }

        public bool Selected
        {
            get { return _selected; }
            // Writes through to the toggle so the stored flag and the visible toggle stay in step.
            set
            {
                _selected = value;
                _toggle.SetIsOn(_selected);
            }
        }

        public ElementSelectionCallback OnElementSelected { get; set; }

        /// <summary>
        /// Must run before any other member is used, since it is the only place _controller and
        /// _craftMessage are assigned.
        /// </summary>
        public void Configure(CookingRowViewConfig config)
        {
            _controller = config.controller;
            _craftMessage = config.craftMessage;

            _nameLabel.text = _craftMessage.Name;
            _quantityLabel.text = string.Format("{0}", _craftMessage.Yield);
            _timeLabel.text = TimeUtils.FormatShortTimeString(_craftMessage.Maturity);
            if (_craftMessage.Income > 0)
            {
                _currencyContainer.gameObject.SetActive(true);
                _costLabel.text = string.Format("{0}", _craftMessage.Income);
            }
            else
            {
                _currencyContainer.gameObject.SetActive(false);
            }

            //state configuration: selectable, locked, unknown, unknown locked
            var recipeId = _craftMessage.BaseCraft.craftId;
            var unlocked = _craftMessage.IsUnlocked();
            var hasIngredients = _craftMessage.CanCraft();
            var known = DiscoveryManager.Instance.IsKnownRecipe(recipeId);
            var discoveryInProgress = false;
            // Starts with the quest locking the recipe itself; this is replaced below by the
            // discovery craft's locking quest when the recipe is unknown and a discovery craft
            // exists.
            _lockedQuestId = QuestManager.Instance.QuestIdLockingCraftId(recipeId);
            
            var discoveryCraft = DiscoveryManager.Instance.DiscoveryCraftForRecipe(recipeId);
            if (!known && discoveryCraft != null)
            {
                var discoveryCraftId = discoveryCraft.BaseCraft.craftId;
                discoveryInProgress = DiscoveryManager.Instance.IsInProgress(discoveryCraftId);
                _lockedQuestId = QuestManager.Instance.QuestIdLockingCraftId(discoveryCraftId);
            }

            // Example: unlocked, unknown, discovery in progress gives learn hidden, unlocked
            // hidden and locked shown; unlocked and known gives only the unlocked container.
            _unlockedContainer.SetActive(unlocked && known);
            _learnContainer.SetActive(unlocked && !known && !discoveryInProgress);
            _taskLockedContainer.SetActive(false);
            _expiredContainer.SetActive(false);
            _lockedContainer.SetActive(!unlocked || discoveryInProgress);
            // Reads activeSelf right after the SetActive above, so those two lines must stay in
            // this order. A locked row or one with selection disabled cannot be toggled.
            _toggle.interactable = !_lockedContainer.activeSelf && config.craftMessage.IsSelectionEnabled;
            _disabledContainer.SetActive(!config.craftMessage.IsSelectionEnabled);
            _ingredientsOwnedImage.gameObject.SetActive(hasIngredients);

            _recipeImage.AsyncLoadSprite(_craftMessage.ProductItemMessage.CellBoardItem.thumbnail);

            // Example: minLevel 12 against user level 10 makes levelLocked true.
            var levelLocked = _craftMessage.BaseCraft.minLevel > UserInfo.Instance.Level;
            // Label precedence is discovery in progress, then level, then task lock. The task-lock
            // branch swaps the locked container for the task-locked one, so later checks see the
            // locked container as inactive.
            if (_lockedContainer.activeSelf)
            {
                if (!known && discoveryInProgress)
                {
                    _lockedLabel.text = AppSharedStrings.DiscoveryInProgressString;
                }
                else if (levelLocked)
                {
                    _lockedLabel.text = string.Format(AppSharedStrings.ItemLockedLevelString, _craftMessage.BaseCraft.minLevel);
                }
                else if (_craftMessage.IsLockedByTask())
                {
                    _lockedContainer.SetActive(false);
                    _taskLockedContainer.SetActive(true);
                    var questLocking = QuestManager.Instance.LoadQuestById(_lockedQuestId);
                    // The info button only appears when the locking quest can be loaded, matching
                    // the null return in OnLockedByTaskInfoButtonTapped.
                    _taskLockedInfoButton.SetActive(questLocking != null);
                    _taskLockedLabel.text = AppSharedStrings.CraftLockedByQuestString;
                }
            }

            if (ShouldShowMasteryForCraft(_craftMessage))
            {
                _masteryContainer.SetActive(true);
                _masteryLevelIcon.AsyncLoadSprite(_craftMessage.CraftMasteryDataSource.MasteryCurrentLevelIcon);
            }
            else
            {
                _masteryContainer.SetActive(false);
            }

            // The quest badge is suppressed when the task-locked container is showing, which
            // depends on the swap done above.
            if (ShouldShowQuestTaskBadgeForCraft(_craftMessage) && !_taskLockedContainer.activeSelf)
            {
                _questTaskContainer.SetActive(true);
            }
            else
            {
                _questTaskContainer.SetActive(false);
            }

            var limitedTimeCraft = IsCraftOrDiscoveryLimitedTime(_craftMessage);
            // A task-locked row passes this check because its locked container was turned off
            // above, so it can still show the limited-time badge.
            if (!_lockedContainer.activeSelf && limitedTimeCraft)
            {
                _limitedTimeContainer.SetActive(true);
            }
            else
            {
                _limitedTimeContainer.SetActive(false);
            }

            // Expiry polling starts for every limited-time craft, locked or not; each call to
            // Configure starts another coroutine unless Cleanup ran first.
            if (limitedTimeCraft)
            {
                StartCoroutine(CheckExpired());
            }
        }

        /// <summary>
        /// The first check runs immediately, then one per kExpiredCheckFrequency; the loop ends on
        /// the first expired result.
        /// </summary>
        private IEnumerator CheckExpired()
        {
            while (RefreshExpiredCheck())
            {
                yield return new WaitForSeconds(kExpiredCheckFrequency);
            }
        }

        /// <summary>
        /// Returns false to stop polling once expired. It then hides every state and badge
        /// container, leaving only the expired container, and blocks the toggle.
        /// </summary>
        private bool RefreshExpiredCheck()
        {
            if (_craftMessage.IsExpired())
            {
                DeselectIfSelected();
                _expiredContainer.SetActive(true);
                _toggle.interactable = false;
                _questTaskContainer.SetActive(false);
                _taskLockedContainer.SetActive(false);
                _limitedTimeContainer.SetActive(false);
                _masteryContainer.SetActive(false);
                _currencyContainer.SetActive(false);
                _disabledContainer.SetActive(false);
                _learnContainer.SetActive(false);
                _unlockedContainer.SetActive(false);
                _lockedContainer.SetActive(false);
                return false;
            }
            return true;
        }

        private void DeselectIfSelected()
        {
            // The controller is only told about deselection when this row was actually selected.
            if (Selected)
            {
                Selected = false;
                _controller.DeselectCurrentElement();
            }
        }

        /// <summary>
        /// True when the craft itself is limited-time, or when the recipe is still unknown and its
        /// discovery craft is limited-time.
        /// </summary>
        private bool IsCraftOrDiscoveryLimitedTime(AppCraftMessage craftMessage)
        {
            if (_craftMessage.IsLimitedTimeCraft)
            {
                return true;
            }

            if (!DiscoveryManager.Instance.IsKnownRecipe(craftMessage.BaseCraft.craftId))
            {
                var discoveryCraft = DiscoveryManager.Instance.DiscoveryCraftForRecipe(craftMessage.BaseCraft.craftId);
                if (discoveryCraft != null && discoveryCraft.IsLimitedTimeCraft)
                {
                    return true;
                }
            }
            return false;
        }

        private bool ShouldShowMasteryForCraft(AppCraftMessage craftMessage)
        {
            // Mastery is shown only for unlocked mastery crafts at level 1 or above, so a level-0
            // mastery craft shows no icon.
            if (craftMessage.IsMastery && craftMessage.IsUnlocked() && craftMessage.CraftMasteryDataSource.MasteryCurrentLevel >= 1)
            {
                return true;
            }
            return false;
        }

        private bool ShouldShowQuestTaskBadgeForCraft(AppCraftMessage craftMessage)
        {
            // Starting or harvesting this craft both count as craft tasks for the badge.
            var craftTasks = new[]
                {
                    QuestTaskType.QuestTaskStartCraft,
                    QuestTaskType.QuestTaskHarvestCraft
                };

            var activeTasks = QuestTaskRegistry.Instance.GetActiveCraftTasksRequiringCraftId(craftTasks, craftMessage.BaseCraft.craftId);
            if (activeTasks.Count > 0)
            {
                return true;
            }

            // When no craft task matches, falls back to active discovery tasks on the recipe's
            // discovery craft.
            if (ShouldShowQuestTaskBadgeForDiscoveryCraft(craftMessage))
            {
                return true;
            }

            return false;
        }

        private bool ShouldShowQuestTaskBadgeForDiscoveryCraft(AppCraftMessage craftMessage)
        {
            // A recipe with no discovery craft never shows a badge from discovery tasks.
            var discoveryCraft = DiscoveryManager.Instance.DiscoveryCraftForRecipe(_craftMessage.BaseCraft.craftId);
            if (discoveryCraft == null)
            {
                return false;
            }

            var discoveryTasks = new QuestTaskType[]
                                     {
                                         AppQuestTaskType.QuestTaskDiscovery,
                                         AppQuestTaskType.QuestTaskHaveDiscovery
                                     };

            var activeDiscoveryTasks = QuestTaskRegistry.Instance.GetActiveCraftTasksRequiringCraftId(discoveryTasks, discoveryCraft.BaseCraft.craftId);
            if (activeDiscoveryTasks.Count == 0)
            {
                return false;
            }

            return true;
        }

        public void Cleanup()
        {
            // Stops the expiry polling started by Configure.
            StopAllCoroutines();
        }

        public void OnToggleValueChanged(bool enabled)
        {
            // Returns early, without notifying anyone, unless the toggle reports it was touched.
            if(!_toggle.WasTouched())
            {
                return;
            }

            if (OnElementSelected != null)
            {
                OnElementSelected(this, enabled);
            }

            // Only selection is sent to the controller with Index; turning the toggle off only
            // reaches the OnElementSelected listener.
            if (enabled)
            {
                _controller.OnElementSelected(Index);
            }
        }

        public void OnLockedByTaskInfoButtonTapped()
        {
            // Does nothing unless the craft is still locked by a task at tap time.
            if (!_craftMessage.IsLockedByTask())
            {
                return;
            }

            string questImage = kGenericQuestImage;
            string questTitle = kGenericQuestTitle;
            IQuest questLocking = QuestManager.Instance.LoadQuestById(_lockedQuestId);
            if (questLocking == null)
            {
                return;
            }

            GameContext.QuestMessage questMessage = questLocking.GetData();
            // Starts from the generic image and title and uses the quest's own icon and title when
            // it has data.
            if (questMessage != null)
            {
                questImage = questMessage.icon;
                questTitle = questMessage.title;
            }

            // When the locking quest or a parent is visible, the out value names the quest to open
            // and the tooltip offers a go-to-quest action; otherwise a plain tooltip describes a
            // future quest.
            if (VisibleQuestList.Instance.IsQuestIdOrParentVisible(_lockedQuestId, out _visibleQuestId))
            {
                var visibleQuest = QuestManager.Instance.LoadQuestById(_visibleQuestId);
                // With this constant set, the visible quest's title and icon replace the locking
                // quest's.
                if (AppConstants.Instance.ReplaceTooltipWithVisibleQuestTitle && visibleQuest.GetData() != null)
                {
                    questTitle = visibleQuest.GetData().title;
                    questImage = visibleQuest.GetData().icon;
                }

                string tooltipText = string.Format(AppSharedStrings.TooltipLockedByCurrentQuestString, questTitle);
                MessageActionSliderViewController.Present(new MessageActionSliderViewController(tooltipText, questImage, DismissAndShowQuestId,
                                                                                                AppSharedStrings.TooltipGoToQuestString), ViewPresentation.Immediate);
            }
            else
            {
                string tooltipText = string.Format(AppSharedStrings.TooltipLockedByFutureQuestString, questTitle);
                MessageSliderViewController.Present(new MessageSliderViewController(tooltipText, questImage), ViewPresentation.Immediate);
            }
        }

        private void DismissAndShowQuestId()
        {
            _controller.DismissDialog();

            // Stops after closing the dialog when no positive quest id was stored.
            if (_visibleQuestId <= 0)
            {
                return;
            }

            // Declared as null first so the lambda can refer to itself and unsubscribe after its
            // first run, opening the quest view once.
            Action showQuestView = null;
            showQuestView = () =>
            {
                QuestViewController.Present(new QuestViewController(_visibleQuestId), ViewPresentation.Immediate);
                GameActionZoomToPosition.CameraUndoZoomedToPositionFinished -= showQuestView;
            };

            GameActionZoomToPosition.CameraUndoZoomedToPositionFinished += showQuestView;
        }
    }
}
