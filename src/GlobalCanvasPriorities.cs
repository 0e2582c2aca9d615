/// <summary>
/// Fixed integer priorities for globally shown canvas elements: pause is 100, options is 1000 and
/// skin selection is 2000. They match the int priority parameter of IGlobalCanvasService, and the
/// wide gaps leave room for new levels between them.
/// </summary>
public static class GlobalCanvasPriorities
{
    public const int PROTOTYPE_PAUSE = 100;
    public const int OPTIONS         = 1000;
    public const int SKIN_SELECTION  = 2000;
}
