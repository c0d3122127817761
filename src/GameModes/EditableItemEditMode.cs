namespace Belsavel.GameModes
{
	/// <summary>
	/// Editing one item of the board: it is lifted, can be dragged and turned, and is bought or put
	/// back.
	/// </summary>
	public class EditableItemEditMode : GameMode<EditableItemEditMode>
	{
	}
}
