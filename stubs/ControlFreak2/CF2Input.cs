// Stand-in for the ControlFreak2 touch-input plug-in: not its code. It reads the device input that
// the host and the tests feed through UnityEngine.Driver (keys and buttons held, touches).
using UnityEngine;

namespace ControlFreak2
{
    public static class CF2Input
    {
        public static int touchCount { get { return Driver.TouchCount; } }

        public static bool GetKey(KeyCode key) { return Driver.Held.Contains(key.ToString()); }

        public static bool GetButton(string buttonName) { return Driver.Held.Contains(buttonName); }
    }
}
