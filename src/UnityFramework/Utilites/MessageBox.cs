/*
 * Shows a temporary text panel built from the MessageBox prefab: Show sets its size, colours, font
 * size, text and lifetime, and Update destroys the panel once that lifetime has passed.
 */
using UnityEngine;
using UnityEngine.UI;

namespace UnityFramework.Utilites
{
    public class MessageBox : MonoBehaviour
    {
        private float _duration;
        private float _elpsed;
        private static readonly Color DefaultBackgroudColor = new Color(0, 0, 0, 0.5f);

        public Text Message;
        public RectTransform RectTransform;
        public Image Background;

        public static void Show(string message)
        {
            // Defaults: 480x320, half-transparent black background, white 48-point text, shown for
            // 3 seconds.
            Show(message, 480, 320, DefaultBackgroudColor, Color.white, 48);
        }

        public static void Show(string message, float width, float height, Color backgroundColor, Color color, int fontSize, float duration = 3)
        {
            var messageboxObject = PrefabManager.Instantiate("MessageBox");
            var messageBox = messageboxObject.GetComponent<MessageBox>();
            messageBox.RectTransform.sizeDelta = new Vector2(width, height);
            messageBox.Background.color = backgroundColor;
            messageBox.Message.fontSize = fontSize;
            messageBox.Message.text = message;
            messageBox.Message.color = color;
            messageBox._duration = duration;
            // Moves the panel to the end of its sibling order, which for UI draws it over earlier
            // siblings.
            messageBox.transform.SetAsLastSibling();
        }

        void Update()
        {
            // Unscaled time keeps the countdown running even when Time.timeScale is 0.
            _elpsed += Time.unscaledDeltaTime;
            if(_elpsed >= _duration)
            {
                Destroy(gameObject);
            }
        }
    }
}
