/*
 * Creates and destroys the cell for one value-pack item, optionally followed by a "plus" separator
 * cell. Both prefabs load through callbacks, so the fields are set only after loading completes.
 */
namespace Belsavel.Game
{
    using Belsavel.Core;
    using Belsavel.UI;
    using UnityEngine;

    public class ValuePackItemViewController : IPoolableViewController
    {
        private GameObject _parentObject;
        private IValuePackItem _packItem;
        private ValuePackItemView _view;
        private GameObject _plusObject;
        private bool _withPlus;

        public ValuePackItemViewController(GameObject parentObject, IValuePackItem packItem, bool withPlus)
        {
            this._parentObject = parentObject;
            this._packItem = packItem;
            this._withPlus = withPlus;
        }

        private void ShowView()
        {
            // The view and its data are filled only once the prefab has been instantiated.
            PrefabLoader.InstantiateOnObject(this._parentObject, "ValuePackItemCell", delegate (GameObject obj)
            {
                this._view = obj.GetComponent<ValuePackItemView>();
                this.ReloadData();
            });
            // When a plus separator is requested, it is instantiated into the same parent after
            // the item cell.
            if (this._withPlus)
            {
                PrefabLoader.InstantiateOnObject(this._parentObject, "ValuePackItemPlusCell", delegate (GameObject obj)
                {
                    this._plusObject = obj;
                });
            }
            else
            {
                this._plusObject = null;
            }
        }

        public void Present()
        {
            this.ShowView();
        }

        public void Refresh()
        {
            this.ReloadData();
        }

        /// <summary>
        /// Destroys whichever of the two objects exist and clears the fields, so calling it again
        /// does nothing.
        /// </summary>
        public void Dismiss()
        {
            if (this._view != null)
            {
                Object.Destroy(this._view.gameObject);
                this._view = null;
            }
            if (this._plusObject != null)
            {
                Object.Destroy(this._plusObject);
                this._plusObject = null;
            }
        }

        private void ReloadData()
        {
            this._view.Configure(this._packItem);
        }
    }
}
