/*
 * Contract for a launcher that is driven by Run and Update and raises onAppClosed when its app
 * closes.
 */
using System;

public interface IAppLauncher
{
	event Action onAppClosed;

	void Update();
	void Run();
}
