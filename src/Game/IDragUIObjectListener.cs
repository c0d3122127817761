/*
 * Receives Unity EventSystems drag begin, drag and drag end for a UI object, plus pointer up.
 */
using UnityEngine.EventSystems;

namespace Belsavel.Game
{
    public interface IDragUIObjectListener
    {
        void OnUIObjectBeginDrag(PointerEventData eventData);

        void OnUIObjectDrag(PointerEventData eventData);

        void OnUIObjectEndDrag(PointerEventData eventData);

        void OnPointerUp(PointerEventData eventData);
    }
}
