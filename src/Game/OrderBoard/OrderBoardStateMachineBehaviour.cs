/*
 * Animator state behaviour for an order board cell that reacts to taps only while its state is
 * active. Entering the state subscribes to the cell's tap event. When a CTA state name is set, it
 * also finds or creates a "CTA" child under the cell's pivot and shows a tappable call to action
 * there. Exiting unsubscribes and hides that CTA. A tap from either the cell or the CTA opens the
 * order board, unless the order board tutorial plays instead. OrderBoardCell must be assigned
 * before the state is entered, since every handler reads it.
 */
using Belsavel.Core;
using UnityEngine;
using Belsavel.Audio;
using Belsavel.CellBoard;
using Belsavel.InputHandling;
using Belsavel.Tutorials;

namespace Belsavel.Game.OrderBoard
{
    public class OrderBoardStateMachineBehaviour : StateMachineBehaviour, ICTATap
    {
        public OrderBoardBehaviour OrderBoardCell { get; set; }

        public string AudioFilename;

        public Vector3 ctaOffset;

        private GameObject _ctaContainer;
        private CTATappableBehaviour _cta;
        /// <summary>
        /// Left empty, no CTA is shown for this state.
        /// </summary>
        public string ctaStateName = string.Empty;

        private void OnDestroy()
        {
            OrderBoardCell.OrderBoardWasTapped -= HandleOrderBoardWasTapped;
        }

        public AppItemMessage ItemMessage
        {
            get { return OrderBoardCell.ItemMessage; }
        }

        public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
            OrderBoardCell.OrderBoardWasTapped += HandleOrderBoardWasTapped;

            if (!string.IsNullOrEmpty(ctaStateName))
            {
                var ctaTransform = OrderBoardCell.Pivot.FindChild("CTA");

                if (ctaTransform != null)
                {
                    _ctaContainer = ctaTransform.gameObject;
                }
                else
                {
                    _ctaContainer = OrderBoardCell.Pivot.AddChild("CTA");
                }

                _cta = _ctaContainer.gameObject.GetOrAddComponent<CTATappableBehaviour>();
                _cta.ShowTappableCTAForState(ctaStateName, this);
                _cta.transform.localPosition = ctaOffset;
            }
        }

        public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
            OrderBoardCell.OrderBoardWasTapped -= HandleOrderBoardWasTapped;

            if (_cta != null)
            {
                _cta.HideCTA();
            }
        }


        /// <summary>
        /// Virtual so a state can replace the response; when PlayTutorial returns true the tutorial
        /// takes over and no board opens.
        /// </summary>
        public virtual void HandleOrderBoardWasTapped()
        {
            if(Singleton<TutorialManager>.Instance.PlayTutorial(Singleton<AppConstants>.Instance.OrderboardTutorialId))
            {
                return;
            }

            OrderBoardViewController controller = new OrderBoardViewController();
            OrderBoardViewController.Present(controller, global::Belsavel.UI.ViewPresentation.Immediate);
        }


        #region ICTATap

        public void OnCTATap()
        {
            // The sound and the selection happen only on CTA taps; a direct cell tap goes straight
            // to the handler.
            Singleton<AudioController>.Instance.PlaySFX(AudioFilename, 1f, 0f);
            HandleOrderBoardWasTapped();

            Singleton<SelectionManager>.Instance.SelectObject(OrderBoardCell.gameObject);
        }

        #endregion
    }
}
