// Stand-in for Unity's UI package (UnityEngine.UI), which can't be had here: the label and the
// button that the scripts use, with Click for the host, a tap that does nothing on a locked button.
using System;
using System.Collections.Generic;

namespace UnityEngine.UI
{
    public class Text : MonoBehaviour { public string text; }

    public class Button : MonoBehaviour
    {
        public bool interactable = true;
        public ButtonClickedEvent onClick = new ButtonClickedEvent();

        public void Click()
        {
            if (interactable) onClick.Invoke();
        }

        public class ButtonClickedEvent
        {
            List<Action> listeners = new List<Action>();
            public void AddListener(Action call) => listeners.Add(call);
            public void Invoke() => listeners.ForEach(l => l());
        }
    }
}
