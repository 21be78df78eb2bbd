// Stand-in for the Unity engine (UnityEngine): the on-screen keyboard, whose text and closing the host supplies. Nothing is drawn or heard.
namespace UnityEngine
{
    public enum TouchScreenKeyboardType
    {
        Default = 0,
        ASCIICapable = 1,
        NumbersAndPunctuation = 2,
        URL = 3,
        NumberPad = 4,
        PhonePad = 5,
        NamePhonePad = 6,
        EmailAddress = 7
    }

    public class TouchScreenKeyboard
    {
        // The keyboard last opened (EngineHost.Keyboard).
        internal static TouchScreenKeyboard current;

        internal TouchScreenKeyboardType type;

        internal TouchScreenKeyboard(string text, TouchScreenKeyboardType keyboardType)
        {
            this.text = text;
            type = keyboardType;
            active = true;
        }

        public string text { get; set; }
        public bool active { get; set; }
        public bool done { get; internal set; }

        public static TouchScreenKeyboard Open(string text, TouchScreenKeyboardType keyboardType)
        {
            if (current != null)
            {
                current.active = false;
            }
            current = new TouchScreenKeyboard(text, keyboardType);
            return current;
        }
    }
}
