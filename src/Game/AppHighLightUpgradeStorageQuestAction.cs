/*
 * Quest action that opens the storage view for the board's default storage cell, presented
 * immediately, with the constructor's second argument set to true, and always reports success.
 */
using UnityEngine;
using Belsavel.CellBoard;
using Belsavel.QuestActions;
using Belsavel.UI;

namespace Belsavel.Game
{
    public class AppHighLightUpgradeStorageQuestAction : IQuestAction
    {
        /// <summary>
        /// commandComponents is never read, so any arguments after the command are ignored.
        /// </summary>
        public bool Perform(string[] commandComponents)
        {
            StorageCellBehaviour cellToHighlight = BoardStorageManager.Instance.GetDefaultStorageCell();

            StorageViewController storageViewController = new StorageViewController(cellToHighlight, true);
            StorageViewController.Present(storageViewController, ViewPresentation.Immediate);
            return true;
        }

        public string GetCommand()
        {
            return "highLightUpgradeStorage";
        }

        public QuestActionPriority GetPriority()
        {
            return QuestActionPriority.GameSpecific;
        }
    }
}
