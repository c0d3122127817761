/*
 * Board state whose tap response presents the locked-board view immediately, built from the cell's
 * item message, instead of the regular order board.
 */
using Belsavel.UI;

namespace Belsavel.Game.OrderBoard
{
    public class OrderBoardLockedState : OrderBoardStateMachineBehaviour
    {
        public override void HandleOrderBoardWasTapped()
        {
            OrderBoardLockedViewController controller = new OrderBoardLockedViewController(ItemMessage);
            OrderBoardLockedViewController.Present(controller, ViewPresentation.Immediate);
        }
    }
}
