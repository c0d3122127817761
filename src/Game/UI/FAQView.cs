/*
 * Three handlers each show the same confirmation dialog, with an attention title and the browser
 * confirmation text. Only the continue closure opens a web page. The three methods differ only in
 * the page opened: the terms page, the privacy page, or the help URL from SharedConstants. Nothing
 * leaves the app until the player presses continue in the dialog.
 */
using UnityEngine;
using Belsavel.Core;
using Belsavel.Core.AppConstants;
using Belsavel.UI;

namespace  Belsavel.Game.UI {
    public class FAQView : MonoBehaviour {

        public FAQView () {
        }
        public void OpenTOSURL(){
            // The continue label comes from localized strings, so it follows the current language.
            string continueString = AppStrings.Instance.StringForKey("GENERIC_WORD:CONTINUE");
            System.Action continueClosure = () => {                
                // The page opens only when the continue closure runs, not when the dialog is
                // presented.
                Application.OpenURL("http://www.studio.example/terms");
            };
            MessageViewController controller = new MessageViewController(AppStrings.Instance.StringForKey("GENERIC_WORD:ATTENTION"),
                AppStrings.Instance.StringForKey("BROWSER:CONFIRMATION_MESSAGE"),
                "MessageDialog",
                continueString,
                null,
                continueClosure,
                null,
                true);
			MessageViewController.Present(controller);
        }
        public void OpenPrivacyURL(){
            string continueString = AppStrings.Instance.StringForKey("GENERIC_WORD:CONTINUE");
            System.Action continueClosure = () => {                
                Application.OpenURL("http://www.studio.example/privacy");
            };
            MessageViewController controller = new MessageViewController(AppStrings.Instance.StringForKey("GENERIC_WORD:ATTENTION"),
                AppStrings.Instance.StringForKey("BROWSER:CONFIRMATION_MESSAGE"),
                "MessageDialog",
                continueString,
                null,
                continueClosure,
                null,
                true);
			MessageViewController.Present(controller);
        }
        public void OpenHelpURL() {
            string continueString = AppStrings.Instance.StringForKey("GENERIC_WORD:CONTINUE");
            System.Action continueClosure = () => {                
                // The help URL is read when continue is pressed, so it reflects the
                // SharedConstants value at that moment.
                Application.OpenURL(Singleton<SharedConstants>.Instance.HelpUrl);
            };
            MessageViewController controller = new MessageViewController(AppStrings.Instance.StringForKey("GENERIC_WORD:ATTENTION"),
                AppStrings.Instance.StringForKey("BROWSER:CONFIRMATION_MESSAGE"),
                "MessageDialog",
                continueString,
                null,
                continueClosure,
                null,
                true);
			// The dialog is presented, and the help page opens only if the player continues.
			MessageViewController.Present(controller);
        }
    }
}
