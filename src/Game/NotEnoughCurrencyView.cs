/*
 * Fills labels from a data source, toggles the multi-option descriptor, and defers item building
 * and close handling to the delegate the data source supplies. Configure must run before the view
 * begins showing, because the show callback uses that delegate.
 */
using System;

using UnityEngine;

using Belsavel.Core;
using Belsavel.UI;

namespace Belsavel.Game
{
	public class NotEnoughCurrencyView : MonoBehaviour, IViewEventSubscriber, IViewShowBeginSubscriber
	{
		[SerializeField] private FontController _headerLabel;
		[SerializeField] private FontController _requiredActionLabel;
		[SerializeField] private RectTransform  _partsContainer;
		[SerializeField] private GameObject     _multiOptionDescriptor;
		
		public float purchaseAnimationMultiplier = 0.5f;
		public float purchaseAnimationDuration = 0.1f;

		INotEnoughCurrencyDelegate _notEnoughCurrencyDelegate;
		
		void Awake()
		{
			// Adds the helper if missing so show-begin callbacks reach this view.
			this.GetOrAddComponent<ViewShowHideHelper>().Subscribe (this);
		}

		void OnDestroy()
		{
			GetComponent<ViewShowHideHelper>().Unsubscribe (this);
		}
		
		public void Configure(INotEnoughCurrencyDataSource dataSource)
		{
			_headerLabel.text = dataSource.HeaderText;
			_requiredActionLabel.text = dataSource.RequiredActionText;

			// Kept for the show and close callbacks; a null delegate makes both throw.
			_notEnoughCurrencyDelegate = dataSource.NotEnoughCurrencyDelegate;
			
			_multiOptionDescriptor.SetActive(dataSource.ShouldShowMultiOptionDescriptor);
		}
		
		public void OnViewShowBegin (GameObject view)
		{
			_notEnoughCurrencyDelegate.InitializeItemViews(_partsContainer);
		}

		// UI events.
		
		public void OnClosePressed()
		{
			_notEnoughCurrencyDelegate.OnClosePressed();
		}
	}
}
