/// <summary>
/// Loaded and initialized last when the game starts; it has nothing to notify yet.
/// </summary>
public class ServiceNotification : Singleton<ServiceNotification>
{
	public void LoadAndInitialize()
	{
	}
}
