/*
 * Shows a reusable top-most slider with a message and an image that the player can close.
 * MessageSliderViewController holds the text and image path and queues ShowView, which reuses or
 * creates the slider and passes the controller itself to MessageSliderView. The view reads the
 * text and path from it and forwards close clicks to CloseSlider. On dismissal, the view drops its
 * controller, and the controller removes the queued ShowView, unsubscribes and releases the
 * slider.
 */
using UnityEngine;
using UnityEngine.UI;
using Belsavel.Core;
using Belsavel.Game;

namespace Belsavel.UI
{
    public class MessageSliderView : MonoBehaviour, IConfigurable<MessageSliderViewController>, IViewEventSubscriber, IViewDismissSubscriber
    {
        [SerializeField]
        private FontController _messageLabel;
        [SerializeField]
        private Image _imageView;

        private MessageSliderViewController _controller;

        /// <summary>
        /// Subscribes to the slider's own events so OnViewDismiss can release the controller;
        /// OnDestroy removes the subscription.
        /// </summary>
        private void Awake()
        {
            this.GetRequiredComponent<ViewShowHideHelper>().Subscribe(this);
        }

        private void OnDestroy()
        {
            this.GetRequiredComponent<ViewShowHideHelper>().Unsubscribe(this);
        }

        /// <summary>
        /// The controller itself serves as the config. The image loads asynchronously, so the
        /// sprite can appear after the text.
        /// </summary>
        public void Configure(MessageSliderViewController data)
        {
            _controller = data;
            _messageLabel.text = _controller.MessageText;
            _imageView.AsyncLoadSprite(_controller.ImagePath);
        }

        public void OnViewDismiss(GameObject view)
        {
            _controller = null;
        }

        public void OnCloseClicked()
        {
            _controller.CloseSlider();
        }
    }

    public class MessageSliderViewController : IViewEventSubscriber, IViewDismissSubscriber
    {
        private ReusableView _reusableSliderView;

        private string _messageText;
        private string _imagePath;

        public MessageSliderViewController(string message, string image)
        {
            _messageText = message;
            _imagePath = image;
        }

        public string MessageText
        {
            get { return _messageText; }
        }

        public string ImagePath
        {
            get { return _imagePath; }
        }

        public static void Present(MessageSliderViewController controller, ViewPresentation type)
        {
            Singleton<ViewPresentationManager>.Instance.Push(controller.ShowView, type, 0.0f);
        }

        private void ShowView()
        {
            ViewManagerExtensions.ReuseOrCreate<ReusableView>(ViewManagerRegistry.MainViewManager, "MessageSlider", delegate(ReusableView reusableView)
            {
                _reusableSliderView = reusableView;
                MessageSliderView sliderView = reusableView.GetComponent<MessageSliderView>();
                sliderView.Configure(this);
                _reusableSliderView.GetOrAddComponent<TopMostView>();
                _reusableSliderView.SubscribeToViewEvents(this);
                _reusableSliderView.Show();
            });
        }

        /// <summary>
        /// Clearing _reusableSliderView makes later CloseSlider calls do nothing.
        /// </summary>
        public void OnViewDismiss(GameObject view)
        {
            Singleton<ViewPresentationManager>.Instance.Remove(ShowView);
            _reusableSliderView.UnsubscribeToViewEvents(this);
            _reusableSliderView = null;
        }

        /// <summary>
        /// Does nothing before ShowView's callback has set the slider or after it has been
        /// dismissed.
        /// </summary>
        public void CloseSlider()
        {
            if (_reusableSliderView != null)
            {
                _reusableSliderView.Hide();
            }
        }
    }
}
