/*
 * Enums for joystick layouts, keyboard layouts and character sets, plus a struct of string arrays
 * for each input action.
 */
using System.ComponentModel.Design;
using Rewired;

public enum JoystickTypes { TypeA, TypeB, TypeC, TypeD }
public enum KeyboardTypes { ZX, WX, VX, WASD, ZY }
public enum KeyboardCharset { ASCII, Japanese, Korean, ChineseSimplify, Cyrillic }

public struct KeyboardInputActions
{
    public string[] move;
    public string[] jump;
    public string[] action;
    public string[] pause;
}
