/*
 * Controls the social item list: it owns the set of selected ids, acts as selection delegate for
 * the rows, and exposes the current ISocialCollectionDataSource as the collection's data provider
 * and callback subscriber. UpdateCollectionDelegate must run before Present, because it creates
 * the selection set and registers this controller with the data source. Presenting configures the
 * view, selects every item and reloads. Selection changes update the select-all toggle through the
 * ISocialViewDataSource.
 */
using System.Collections.Generic;
using Belsavel.UI;
using Belsavel.Game;

namespace Belsavel.Social {

    public class SocialItemCollectionViewController : ISocialSelectionDelegate, ISocialItemCollectionViewDataSource {
        private SocialItemCollectionView _collectionView;
        private ISocialViewDataSource _socialViewDataSource;
        private ISocialCollectionDataSource _socialCollectionDelegate;
        private HashSet<string> _selectedSocialIds;

        public SocialItemCollectionViewController(SocialItemCollectionView inView, ISocialViewDataSource dataSource) {
            _collectionView = inView;
            _socialViewDataSource = dataSource;
        }

        /// <summary>
        /// Swapping data sources discards the previous selection.
        /// </summary>
        public void UpdateCollectionDelegate(ISocialCollectionDataSource socialCollectionDelegate) {
            _socialCollectionDelegate = socialCollectionDelegate;
            _selectedSocialIds = new HashSet<string>();
            _socialCollectionDelegate.SelectionDelegate = this;
        }

        public static void Present(SocialItemCollectionViewController controller) {
            controller.ShowView();
        }

        public ICollectionViewDataProvider CollectionViewDataProvider {
            get {
                return _socialCollectionDelegate;
            }
        }

        public ICollectionElementCallbackSubscriber CollectionElementCallbackSubscriber {
            get {
                return _socialCollectionDelegate;
            }
        }

        public bool AddSelectedSocialId(string socialId) {
            _selectedSocialIds.Add(socialId);
            UpdateSelectAll();
            // Both add and remove always return true, so row views never revert their toggles for
            // this delegate.
            return true;
        }

        public bool RemoveSelectedSocialId(string socialId) {
            _selectedSocialIds.Remove(socialId);
            UpdateSelectAll();
            return true;
        }

        public bool IsSocialIdSelected(string socialId) {
            return _selectedSocialIds.Contains(socialId);
        }

        public SocialViewFlow ExecuteOnSelection() {
            if (_selectedSocialIds.Count > 0) {
                var success = _socialCollectionDelegate.OnExecuteTapped(_selectedSocialIds);
                // A true result from the data source maps to SocialViewContinue, false to
                // SocialViewDismiss.
                return success ? SocialViewFlow.SocialViewContinue : SocialViewFlow.SocialViewDismiss;
            } else {
                NothingSelectedError();
                return SocialViewFlow.SocialViewDoNothing;
            }
        }

        /// <summary>
        /// Turning on adds every id from the data source; turning off clears the set. Either way
        /// the whole list reloads so the row toggles match.
        /// </summary>
        public void SelectAll(bool toggleOn) {
            if (toggleOn) {
                _socialCollectionDelegate.SelectAll(_selectedSocialIds);
            } else {
                _selectedSocialIds.Clear();
            }
            _collectionView.ReloadData();
        }

        private void UpdateCollectionData() {
            SelectAll(true);
            _collectionView.ReloadData();
        }

        private void ShowView() {
            _collectionView.Configure(this);
            UpdateCollectionData();
        }

        private void UpdateSelectAll() {
            // Reports "all selected" only when the selected count equals the element count.
            _socialViewDataSource.UpdateSelectAll(_selectedSocialIds.Count == _socialCollectionDelegate.GetElementsCount());
        }

        private void NothingSelectedError() {
            var alert = new MessageViewController(AppSharedStrings.FailMessageTitle, AppSharedStrings.FailMessageBodySocialNoSelections);
            MessageViewController.Present(alert, ViewPresentation.Immediate);
        }
    }
}
