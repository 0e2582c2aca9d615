/// <summary>
/// Reports whether it holds a stream chat message and returns that message.
/// </summary>
public interface ITwitchChat
{
    bool IsTwitchMessage();
    StreamChatMessage GetMessage();
}
