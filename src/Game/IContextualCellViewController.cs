/*
 * A view controller configured with a MonoBehaviour, which has Present and Dismiss.
 */
using Belsavel.Core;

using UnityEngine;

namespace Belsavel.Game
{
    public interface IContextualCellViewController : IConfigurable<MonoBehaviour>
    {
        void Present();

        void Dismiss();
    }
}
