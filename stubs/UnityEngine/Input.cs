// Stand-in for Unity's Input and KeyCode (UnityEngine): no keyboard, mouse or touch; nothing is ever pressed.
namespace UnityEngine {
    public static class Input {
        public static bool GetKeyDown(KeyCode key) { return false; }
    }

    public enum KeyCode { None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32 }
}
