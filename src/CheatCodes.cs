/*
 * Detects cheat codes typed on the keyboard and runs the action mapped to each one. Each frame, a
 * letter or minus key press goes into a rolling buffer of at most maxBufferCapacity characters.
 * Any code found inside that buffer fires and the buffer is cleared. Codes can also come from an
 * E_ApplyCheatCode event or a direct InvokeCheat call, which match the whole uppercased string
 * against each key.
 */
using UnityEngine;
using Sirenix.OdinInspector;
using Sirenix.Serialization;
using System;
using System.Linq;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;

public class CheatCodes : SerializedMonoBehaviour
{
    [SerializeField] int maxBufferCapacity;

    KeyCode[] keyCodes;

    IInputService input;

    StringBuilder buffer = new StringBuilder();

    char keyPressed;

    /// <summary>
    /// Keys must be uppercase to ever match, since typed letters come from the KeyCode names A to Z
    /// and InvokeCheat uppercases its input.
    /// </summary>
    [OdinSerialize] Dictionary<string, Action> cheatCodes = new Dictionary<string, Action>();

    void Awake()
    {
        input = Bridavia.Core.Get<IInputService>();

        RegisterValidKeyCodes();
        Events.Subscribe<Messages.E_ApplyCheatCode>(gameObject, OnCheatCodeReceived);
    }

    void OnCheatCodeReceived(Messages.E_ApplyCheatCode e)
    {
        InvokeCheat(e.cheatCode);
    }

    void Update()
    {
        ProcessInput();
    }

    void ProcessInput()
    {
        if (input.AnyKeyDown)
        {
            // Only the first key pressed in keyCodes order counts each frame, so two letters
            // pressed in the same frame add one character.
            if (GetKeyValidPressed(out keyPressed))
            {
                AddCharToBuffer(keyPressed);
                CheckCurrentBuffer();
            }
        }
    }

    public void InvokeCheat(string code)
    {
        foreach (var cheat in cheatCodes.Keys)
        {
            if (code.ToUpper() == cheat)
            {
                cheatCodes[cheat]?.Invoke();
                Debug.Log($"Cheat Code {cheat} activated!!");
            }
        }
    }

    void CheckCurrentBuffer()
    {
        string bufferString = buffer.ToString();
        foreach (var cheat in cheatCodes.Keys)
        {
            // A substring test, so a code fires even when other letters were typed before it.
            // bufferString was read before Clear, so any other code in that same text also fires
            // in this pass.
            if (bufferString.Contains(cheat))
            {
                cheatCodes[cheat]?.Invoke();
                Debug.Log($"Cheat Code {cheat} activated!!");

                buffer.Clear();
            }
        }
    }

    void AddCharToBuffer(char keyPressed)
    {
        buffer.Append(keyPressed);
        // Drops the oldest character once over capacity. For example, with capacity 5, typing
        // ABCDEF leaves BCDEF. A code longer than the capacity can never be typed.
        if (buffer.Length > maxBufferCapacity)
            buffer.Remove(0, 1);
    }

    bool GetKeyValidPressed(out char pressed)
    {
        for (int i = 0; i < keyCodes.Length; i++)
        {
            if (input.GetKeyDown(keyCodes[i]))
            {
                pressed = ConvertKey(keyCodes[i]);
                return true;
            }
        }

        pressed = '\0';
        return false;
    }

    char ConvertKey(KeyCode key)
    {
        if (key == KeyCode.Minus)
            return '-';

        // Letter key names are one character long, so KeyCode.Q gives 'Q'.
        return key.ToString()[0];
    }

    void RegisterValidKeyCodes()
    {
        // Keeps only KeyCode names made of a single uppercase letter, which selects the letter
        // keys. Minus is added by hand because its name is longer.
        Regex regex = new Regex(@"^[A-Z]$");
        var alphaKeys = Enum.GetValues(typeof(KeyCode))
            .Cast<KeyCode>()
            .Where(key => regex.IsMatch(key.ToString()))
            .ToList();
        alphaKeys.Add(KeyCode.Minus);

        keyCodes = alphaKeys.ToArray();
    }

    public static class Messages
    {
        public struct E_ApplyCheatCode
        {
            public string cheatCode;
        }
    }
}
