/*
 * Configuration holding the delete-confirm view controller for its view.
 */
namespace Belsavel.Game
{
    public class OrderBoardDeleteConfirmConfig
    {
        public OrderBoardDeleteConfirmViewController controller;
    }
}
