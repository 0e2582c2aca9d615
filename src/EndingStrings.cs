/// <summary>
/// Plain holder for four strings about an ending: title, narration, hint and nextItroText.
/// </summary>
public class EndingStrings
{
    public string title;
    public string narration;
    public string hint;
    public string nextItroText;
}
