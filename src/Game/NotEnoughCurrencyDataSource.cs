/*
 * Two interfaces for a not-enough-currency view: the data source gives header and action text, a
 * multi-option flag and the delegate, and the delegate fills an item container and handles
 * closing.
 */
using UnityEngine;

namespace Belsavel.Game
{
    public interface INotEnoughCurrencyDelegate
    {
        void InitializeItemViews( RectTransform partsContainer );
        void OnClosePressed();
    }

    public interface INotEnoughCurrencyDataSource
    {
        string HeaderText { get; }

        string RequiredActionText { get; }

        bool ShouldShowMultiOptionDescriptor { get; }

        INotEnoughCurrencyDelegate NotEnoughCurrencyDelegate { get; }
    }
}
