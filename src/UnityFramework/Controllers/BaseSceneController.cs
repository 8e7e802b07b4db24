/*
 * Base for scene controllers that reach the shared MainController through Main for delays,
 * navigation and going back. Start adjusts every CanvasScaler found in the loaded scenes, then
 * reports this controller to MainController under its GameObject's name, so subclasses overriding
 * Start must call base to keep both.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityUtilities.Diagnostics;
using UnityUtilities;

namespace UnityFramework.Controllers
{
    public abstract class BaseSceneController : MonoBehaviour
    {
        public bool Forever;
        public bool IsPopup;

        public MainController Main
        {
            get
            {
                return MainController.Instance;
            }
        }

        protected void Delay(Action action, float time)
        {
            Main.Delay(action, time);
        }

        protected virtual void NavigateTo(string sceneName)
        {
            Main.NavigateTo(sceneName, false);
        }

        /// <summary>
        /// Same as NavigateTo except that the second argument passed to MainController is true.
        /// </summary>
        protected virtual void Popup(string sceneName)
        {
            Main.NavigateTo(sceneName, true);
        }

        protected virtual void GoBack()
        {
            Main.GoBack();
        }

        public virtual void OnBackKeyPressed()
        {
        }

        public virtual void OnView()
        {
        }

        public virtual void OnFocus()
        {
        }

        protected virtual void Awake()
        {
        }

        protected virtual void Start()
        {
            // The 1f factor forces float division: 1920x1080 gives 1.78, where integer division
            // would give 1.
            var deviceRate = Screen.currentResolution.width * 1f / Screen.currentResolution.height;
            var scalers = FindObjectsOfType<CanvasScaler>();
            if (scalers == null)
            {
                return;
            }
            for (int i = 0; i < scalers.Length; i++)
            {
                if (scalers[i].screenMatchMode == CanvasScaler.ScreenMatchMode.MatchWidthOrHeight)
                {
                    // Each scaler compares the display ratio with its own reference ratio
                    // (1280x720 also gives 1.78): a true GreaterThanOrEquals sets 1, matching
                    // height, and false sets 0, matching width.
                    scalers[i].matchWidthOrHeight = deviceRate.GreaterThanOrEquals(scalers[i].referenceResolution.x / scalers[i].referenceResolution.y)
                        ? 1
                        : 0;
                }
            }

            if (Main != null)
            {
                Main.OnNavigated(gameObject.name, this);
            }
        }
    }
}
