/*
 * Nine anchor points; Center is declared first, so it is 0 and the default.
 */
using UnityEngine;

namespace Belsavel.Core
{
    public enum Anchor
    {
        Center, 
        TopLeft,
        TopCenter,
        TopRight,
        LeftCenter,
        RightCenter,
        BottomLeft,
        BottomCenter,
        BottomRight
     }
}
