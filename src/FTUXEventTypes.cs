/// <summary>
/// Event kinds for the first-time flow, from start or load through gameplay, items, endings and
/// gallery; Undefined is the zero default.
/// </summary>
public enum FTUXEventTypes
{
	Undefined,
	StartGame,
	LoadGame,
	LoadingScreenLoaded,
	GameplayLoaded,
	LeaveBed,
	EnterThroneRoom,
	PickupItem,
	UseItem,
	EndingReached,
	GalleryLoaded,
	PressPlayInGallery
}
