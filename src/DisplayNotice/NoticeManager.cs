/*
 * Turns each notice in the DisplayNotices model into a shown dialog. This happens on Start and
 * again whenever a game-context update includes the DisplayNotices key. Each message's controller
 * class name is resolved by reflection, instantiated and presented in the background. Controllers
 * are not kept, so each pass presents every current notice again.
 */
using System.Collections.Generic;
using Belsavel.UI;
using Belsavel.Core;
using Belsavel.Core.GameContext;
using Belsavel.Game;
using UnityEngine;

namespace Belsavel.DisplayNotice {
	public class NoticeManager : MonoBehaviour {

        void Start() {
			// Subscribing before the first pass catches later updates. OnDestroy removes the
			// handler.
			GameContextController.OnGameContextUpdated += HandleOnGameContextUpdated;
			ProcessDisplayNotices();
		}
		
		void OnDestroy() {
			GameContextController.OnGameContextUpdated -= HandleOnGameContextUpdated;
		}
		
		void HandleOnGameContextUpdated(Dictionary<string, object> updatedKeys) {
			if(updatedKeys.ContainsKey("DisplayNotices")) {
				ProcessDisplayNotices();
			}
		}

		void ProcessDisplayNotices() {
            var notices = Singleton<DisplayNotices>.Instance.Notices;
			if (notices == null)
				return;
			
			foreach (var noticeObject in notices) {
				var noticeMessage = noticeObject as INoticeMessage;
				if (noticeMessage != null) {
					// A null class name, an unknown type or a type that is not a controller throws
					// in here. The error is only logged, so one bad notice does not stop the rest.
					try {
						var classType = System.Type.GetType(noticeMessage.ControllerNamespaceAndClassName);
						var noticeController = System.Activator.CreateInstance(classType) as INoticeViewController;
                        noticeController.SetNoticeMessage(noticeMessage);
                        noticeController.Present(ViewPresentation.Background);
					}
					catch {
						Debug.Log("Notice Failed to Activate");
					}
				}
			}
        }
    }
}
