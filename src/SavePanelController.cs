/*
 * Sets up the save-slot menu. On Start it numbers each child slot controller by its order and
 * shows the hero tool button once any slot has all endings. It then registers one extra slot,
 * numbered after the children, as not saveable. Closing the hero tool refreshes the hero skins
 * service.
 */
using UnityEngine;
using UnityEngine.UI;
using RSG;

public class SavePanelController : MonoBehaviour
{
	[SerializeField]
	private SaveSlotController slotPrefab;

	[SerializeField]
	private SaveSlotController slotWithoutSave;

	[SerializeField]
	private Button heroToolButton;

    private ISaveSlotService saveService;
	private AppLauncher heroToolLauncher;

	private void Awake()
	{
		saveService = Bridavia.Core.Get<ISaveSlotService>();
		heroToolLauncher = heroToolButton.GetComponent<AppLauncher>();
		heroToolLauncher.onAppClosed += OnToolClosed;
	}

    public void Start()
    {
        if (Application.isPlaying)
			LoadSlots();
    }

	private void LoadSlots()
	{
		IProgressionService progression = Bridavia.Core.Get<IProgressionService>();
		var hasSomeSlotWithAllEndings = false;
		var slotControllers = GetComponentsInChildren<SaveSlotController>();

		for (var i = 0; i < slotControllers.Length; i++)
		{
			var slotController = slotControllers[i];
			slotController.Setup(i);

			// The flag is OR-accumulated, so once a slot with all endings is found, the button
			// stays active for every later iteration.
			hasSomeSlotWithAllEndings |= slotController.HasAllEndings;
			heroToolButton.gameObject.SetActive(hasSomeSlotWithAllEndings);
		}

		// The extra slot's index equals the child count: with three children numbered 0 to 2, it
		// becomes slot 3.
		SetSlotNotSaveable(slotControllers.Length);
	}

	private void SetSlotNotSaveable(int lastSlot)
	{
		slotWithoutSave.Setup(lastSlot);
		saveService.AddNotSaveableSlot(lastSlot);
	}

	private void MakeAllSlotsNotSaveable()
	{
		saveService.GetMaxSlots()
		.Then(maxSlots =>
		{
			for (int i = 0; i < maxSlots; i++)
			{
				saveService.AddNotSaveableSlot(i);
			}
		})
		.Catch(e =>
		{
			Debug.LogError(e);
		});
	}

	private void OnToolClosed()
	{
		Bridavia.Core.Get<IHeroSkinsService>().Refresh();
	}
}
