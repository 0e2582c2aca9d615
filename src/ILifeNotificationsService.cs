/// <summary>
/// Reminds the player by push notification when the lives are full again; it works by itself once
/// created, so it has no members.
/// </summary>
public interface ILifeNotificationsService
{
}
