/*
 * Social popup view that forwards button, close and select-all toggle events to an
 * ISocialViewDataSource. When the view begins showing, it asks that data source to present its
 * collection controller into the embedded collection view.
 */
using Belsavel.Core;
using Belsavel.UI;
using UnityEngine;
using UnityEngine.Assertions;
using UnityEngine.UI;

namespace Belsavel.Social {

    public class SocialView : MonoBehaviour, IConfigurable<ISocialViewDataSource>, IViewEventSubscriber, IViewShowBeginSubscriber {
        [SerializeField]
        private SocialItemCollectionView _collectionView;
        [SerializeField]
        private FontController _executeButtonLabel;
        [SerializeField]
        private Button _executeButton;
        [SerializeField]
        private Toggle _selectAllToggle;
        private ISocialViewDataSource _dataSource;

        private void Awake() {
            // Registers for show and hide events; OnDestroy removes the registration from the same
            // helper.
            this.GetOrAddComponent<ViewShowHideHelper>().Subscribe(this);
        }

        private void OnDestroy() {
            GetComponent<ViewShowHideHelper>().Unsubscribe(this);
        }

        public void OnViewShowBegin(GameObject view) {
            // Uses _dataSource, so Configure must have run before the view starts showing.
            _dataSource.PresentCollectionViewController(_collectionView);
        }

        public void Configure(ISocialViewDataSource dataSource) {
            _dataSource = dataSource;
            // The select-all toggle starts on, matching the controller selecting every item when
            // it is presented.
            _selectAllToggle.isOn = true;
            _executeButtonLabel.text = _dataSource.ExecuteButtonText;
        }

        public void UpdateSelectAll(bool toggleOn) {
            _selectAllToggle.SetIsOn(toggleOn);
        }

        public void OnClosePressed() {
            _dataSource.OnClosePressed();
        }

        public void OnToggle(bool toggleOn) {
            // Changes for which WasTouched is false are not forwarded to the data source.
            if (!_selectAllToggle.WasTouched()) {
                return;
            }
            _dataSource.OnToggle(toggleOn);
        }

        public void OnExecuteButtonPressed() {
            _dataSource.OnExecuteButtonPressed();
        }

        public void ReloadIndex(int index) {
            _collectionView.ReloadIndex(index);
        }
    }
}
