using UnityEngine;

namespace Belsavel.UI
{
	/// <summary>
	/// A label in the game's font.
	/// </summary>
	public class FontController : MonoBehaviour
	{
		[SerializeField]
		private string _text;

		public string text
		{
			get { return _text; }
			set { _text = value; }
		}
	}
}
