/*
 * Extends the animator show/hide behavior with a storage-increase animation, started by setting a
 * named trigger.
 */
namespace Belsavel.Game
{
    public class StorageViewShowHideDelegate : AnimatorShowHideDelegate
    {
        /// <summary>
        /// Trigger name set by BeginStorageIncrease; it must match the animator's parameter name.
        /// </summary>
        public string StorageIncreaseParameter = "StorageIncrease";
        
        public void BeginStorageIncrease()
        {
            base.Adapter.SetTrigger(this.StorageIncreaseParameter);
        }
    }
}
