/*
 * Touch state: down, up and touching flags, the touch count, and a 2D position.
 */
using UnityEngine;

namespace Belsavel.InputHandling
{
    public interface ITouchHandler
    {
        bool IsTouchDown { get; }

        bool IsTouchUp { get; }

        bool IsTouching { get; }

		int TouchCount { get; }

        Vector2 TouchPosition { get; }
        
    }
}
