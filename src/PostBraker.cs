using I2.Loc;
using System.Text;
using UnityEngine;
using Sirenix.Serialization;

/// <summary>
/// Sign that splits its message between two halves once it is broken, with each half kept in sync
/// with language changes.
/// </summary>
public class PostBraker : Braker
{
    static ILocalizationService localization;

    public GameObject SignMessageLeft;
    public GameObject SignMessageRight;
    public AudioSource audioSource;

    [OdinSerialize]
    public CharacterExclussion[] excludedCharacters;
    
    DisplayChat displayChat;
    DisplayChat leftDisplay;
    DisplayChat rightDisplay;

    protected override void Awake()
    {
        base.Awake();
        if (localization == null)
            localization = Bridavia.Core.Get<ILocalizationService>();
    }

    protected override void OnDamageApplied()
    {
        // The components are looked up on first damage, so GenerateLeft and GenerateRight can only
        // run after this.
        displayChat = GetComponent<DisplayChat>();
        leftDisplay = SignMessageLeft.GetComponent<DisplayChat>();
        rightDisplay = SignMessageRight.GetComponent<DisplayChat>();
        GetComponent<Collider2D>().enabled = false;
        displayChat.enabled = false;
        GenerateStrings();
        // Rebuilds both halves whenever the language changes; OnDestroy unsubscribes.
        localization.onLocalizeEvent += GenerateStrings;
        leftDisplay.onLocalizationChange = GenerateLeft;
        rightDisplay.onLocalizationChange = GenerateRight;
        audioSource.Play(); 
    }

    /// <summary>
    /// Crear el string de la derecha.
    /// Coge el texto localizado y lo pone en el nuevo campo de texto
    /// pero con solo la mitad de la longitud, para que se muestre solo la
    /// segunda mitad del mensaje.
    /// </summary>
    void GenerateRight()
    {
        string fullString = displayChat.useString ? displayChat.TextToDisplay : displayChat.localizedString.ToString();
        // Integer division puts the middle character in the right half: a length of 7 gives 3
        // characters on the left and 4 on the right.
        string secondHalfString = ExcludeCharacters(fullString.Substring(fullString.Length / 2));
        rightDisplay.TextToDisplay = "..." + secondHalfString;
    }

    /// <summary>
    /// Crear el string de la izquierda.
    /// Coge el texto localizado y lo pone en el nuevo campo de texto
    /// pero con solo la mitad de la longitud, para que se muestre solo la
    /// primera mitad del mensaje.
    /// </summary>
    void GenerateLeft()
    {
        string fullString = displayChat.useString ? displayChat.TextToDisplay : displayChat.localizedString.ToString();
        string firstHalfString = ExcludeCharacters(fullString.Substring(0, fullString.Length / 2));
        leftDisplay.TextToDisplay = firstHalfString + "...";
    }

    void GenerateStrings()
    {
        GenerateLeft();
        GenerateRight();
    }

    /// <summary>
    /// Exclusions run in array order, so an indexed exclusion sees the string as left by the
    /// exclusions before it.
    /// </summary>
    string ExcludeCharacters(string s)
    {
        StringBuilder sb = new StringBuilder(s);
        for (int i = 0; i < excludedCharacters.Length; i++)
        {
            sb = excludedCharacters[i].ApplyExclussion(sb);
        }
        return sb.ToString();
    }

    private void OnDestroy()
    {
        localization.onLocalizeEvent -= GenerateStrings;
    }

    /// <summary>
    /// Para excluir caracteres de la generación de textos.
    /// </summary>
    public class CharacterExclussion
    {
        public char character;

        public virtual StringBuilder ApplyExclussion(StringBuilder sb)
        {
            // Removes every occurrence of the character, not just the first.
            return sb.Replace(character.ToString(), "");
        }
    }

    /// <summary>
    /// Excluye un caracter en un determinado indice.
    /// Sirve, por ejemplo, para eliminar el primer punto de interrogación al inicio de un texto.
    /// </summary>
    public class IndexedCharacterExclussion : CharacterExclussion
    {
        public int index;
        public override StringBuilder ApplyExclussion(StringBuilder sb)
        {
            // An index past the end, or a different character at that index, leaves the text
            // unchanged.
            if (index >= sb.Length) return sb;
            if (sb[index] != character) return sb;
            return sb.Remove(index, 1);
        }
    }

}
