/*
 * Switches the shop view's animator into or out of its edit state on layer 0 through a bool
 * parameter, setting the parameter only when the current state differs from the one requested.
 */
namespace Belsavel.Game
{
    public class ShopViewAnimatorEditHideDelegate : AnimatorShowHideDelegate
    {
        public string EditStateName = "Edit";
        public string EditParameter = "EditMode";

        public void BeginViewEdit()
        {
            if (!Adapter.IsInState(EditStateName, 0))
            {
                Adapter.SetBool(EditParameter, true);
            }
        }

        public void BeginViewIdle()
        {
            if (Adapter.IsInState(EditStateName, 0))
            {
                Adapter.SetBool(EditParameter, false);
            }
        }

        public bool IsInEditState()
        {
            return Adapter.IsInState(EditStateName, 0);
        }
    }
}
