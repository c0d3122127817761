/*
 * A collectable object with its controller, visibility and collection delay, which can be
 * highlighted, collected or cleared.
 */
namespace Belsavel.CellBoard
{
    public interface IDoober
    {
        DooberController Controller { get; set; }

        bool IsVisible { get; set; }

        float CollectionDelay { get; set; }

        void Highlight(bool highlight);

        void OnCollect();

        void Clear();
    }
}
