/*
 * Value struct bundling a touch-screen keyboard type, option flags and an int.
 */
using UnityEngine;

public struct KEYBOARD_INFO
{
    public TouchScreenKeyboardType type;
    public bool autoCorrect;
    public bool multiline;
    public bool secure;
    public bool alert;
    public bool hideInput;
    public int insert;
}
