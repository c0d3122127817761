using Belsavel.Core;
using Belsavel.UI;
using UnityEngine;
using UnityEngine.UI;

namespace Belsavel.Game.UI
{
	public class UISpaceFloatingTextView : MonoBehaviour
	{
		[SerializeField]
		private FontController _label;
		[SerializeField]
		private Image _image;

		public void Configure(string text, string imageName)
		{
			_label.text = text;
			_image.AsyncLoadSprite(imageName);
		}
	}

	/// <summary>
	/// A text with its icon that floats up from a point of the screen and goes by itself, such as
	/// what an item cost.
	/// </summary>
	public class UISpaceFloatingTextViewController
	{
		private readonly string _prefabName;
		private readonly Vector3 _position;
		private readonly string _text;
		private readonly string _imageName;

		public UISpaceFloatingTextViewController(string prefabName, Vector3 position, string text, string imageName)
		{
			_prefabName = prefabName;
			_position = position;
			_text = text;
			_imageName = imageName;
		}

		public static void Present(UISpaceFloatingTextViewController controller)
		{
			ViewManagerRegistry.MainViewManager.Create<ReusableView>(controller._prefabName, view => {
				view.transform.position = controller._position;
				view.GetComponent<UISpaceFloatingTextView>().Configure(controller._text, controller._imageName);
				view.Show();
			});
		}
	}
}
