/*
 * Shows a reusable top-most slider with a message, an image and an action button, and runs an
 * action supplied by the caller when the button is tapped. The controller queues ShowView, which
 * reuses or creates the slider, gives its MessageActionSliderView a config holding this
 * controller, and shows it. The view forwards taps to the controller, which hides the slider and
 * runs the action. When the slider is dismissed, the view drops its controller and the controller
 * drops the slider.
 */
using UnityEngine;
using UnityEngine.UI;
using Belsavel.Core;
using Belsavel.Game;
using System;

namespace Belsavel.UI
{
    public class MessageActionViewConfig
    {
        public MessageActionSliderViewController controller;
        public string messageText;
        public string imagePath;
        public string actionButtonText;
    }

    public class MessageActionSliderView : MonoBehaviour, IConfigurable<MessageActionViewConfig>, IViewEventSubscriber, IViewDismissSubscriber
    {
        [SerializeField]
        private FontController _messageLabel;
        [SerializeField]
        private FontController _actionButtonLabel;
        [SerializeField]
        private Image _imageView;

        private MessageActionSliderViewController _controller;

        /// <summary>
        /// Subscribes to the slider's own show and hide events so OnViewDismiss can release the
        /// controller; OnDestroy removes the subscription.
        /// </summary>
        private void Awake()
        {
            this.GetRequiredComponent<ViewShowHideHelper>().Subscribe(this);
        }

        private void OnDestroy()
        {
            this.GetRequiredComponent<ViewShowHideHelper>().Unsubscribe(this);
        }

        public void Configure(MessageActionViewConfig data)
        {
            _controller = data.controller;
            _messageLabel.text = data.messageText;
            // The image loads asynchronously, so the sprite can appear after the text.
            _imageView.AsyncLoadSprite(data.imagePath);
            _actionButtonLabel.text = data.actionButtonText;
        }

        /// <summary>
        /// Releases the controller so the view keeps no reference to it after dismissal.
        /// </summary>
        public void OnViewDismiss(GameObject view)
        {
            _controller = null;
        }

        public void OnActionButtonTapped()
        {
            _controller.OnActionButtonTapped();
        }
    }

    public class MessageActionSliderViewController : IViewEventSubscriber, IViewDismissSubscriber
    {
        private ReusableView _reusableSliderView;

        private string _messageText;
        private string _imagePath;
        private Action _actionButtonCallback;
        private string _actionButtonText;

        public MessageActionSliderViewController(string message, string image, Action actionButtonCallback = null, string actionButtonText = "")
        {
            _messageText = message;
            _imagePath = image;
            // A null callback becomes an empty delegate, so OnActionButtonTapped can invoke it
            // without a null check.
            _actionButtonCallback = actionButtonCallback ?? delegate() { };
            _actionButtonText = actionButtonText;
        }

        public static void Present(MessageActionSliderViewController controller, ViewPresentation type)
        {
            Singleton<ViewPresentationManager>.Instance.Push(controller.ShowView, type, 0.0f);
        }

        private void ShowView()
        {
            ViewManagerExtensions.ReuseOrCreate<ReusableView>(ViewManagerRegistry.MainViewManager, "MessageActionSlider", delegate(ReusableView reusableView)
            {
                _reusableSliderView = reusableView;
                MessageActionSliderView sliderView = reusableView.GetComponent<MessageActionSliderView>();
                sliderView.Configure(new MessageActionViewConfig()
                {
                    controller = this,
                    messageText = _messageText,
                    imagePath = _imagePath,
                    actionButtonText = _actionButtonText
                });
                _reusableSliderView.GetOrAddComponent<TopMostView>();
                _reusableSliderView.SubscribeToViewEvents(this);
                _reusableSliderView.Show();
            });
        }

        public void OnViewDismiss(GameObject view)
        {
            // Removes the queued ShowView and the event subscription that ShowView added, then
            // lets go of the slider.
            Singleton<ViewPresentationManager>.Instance.Remove(ShowView);
            _reusableSliderView.UnsubscribeToViewEvents(this);
            _reusableSliderView = null;
        }

        public void OnActionButtonTapped()
        {
            // Hides the slider before running the action passed to the constructor.
            _reusableSliderView.Hide();
            _actionButtonCallback();
        }
    }
}
