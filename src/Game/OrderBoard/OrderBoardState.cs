using System;
namespace Belsavel.Game.OrderBoard
{
    /// <summary>
    /// Enum for the different order board states
    /// </summary>
    public enum OrderBoardState
    {
        //Used when checking states
        INVALID = -1,
        
        //For when no customers are present.
        Idle = 0,
        
        // For when the customers are placed in boxes with their presents.
        Boxing = 1,
        
        // Used when all the boxes are finished and the customers present the finished orders.
        Finished = 2,
       
        // For when the board is locked or doesn't exist.
        Locked = 3
    }
}
