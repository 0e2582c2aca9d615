/*
 * Drives one save-slot button. Setup stores the slot index and, for saveable slots, asks the save
 * service asynchronously whether the slot is empty. It then fills in either a new-game or no-save
 * tag, or the hero name, progress percentage and save date or play time. Holding the delete input
 * while this button is selected fills a ten-second timer with rumble and shaking, after which the
 * slot is erased and shown again as empty. Clicking makes this the current slot, reloads
 * progression and notifies the title director.
 */
using DG.Tweening;
using I2.Loc;
using RSG;
using System;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class SaveSlotController : MonoBehaviour
{
	public bool HasAllEndings { get; internal set; }

	[SerializeField]
	private TextMeshProUGUI slotNumberText;
	[SerializeField]
	private TextMeshProUGUI progressText;
	[SerializeField]
	private TextMeshProUGUI dateText;
	[SerializeField]
	private TextMeshProUGUI newLabel;
	[SerializeField]
	private Button button;
	[SerializeField]
	private LocalizedString newGameLabel;
	[SerializeField]
	private LocalizedString noSaveLabel;
	[SerializeField]
	private AnimationCurve vibrationIntensityCurve;
	[SerializeField]
	private int maxCharactersName = 10;
	[SerializeField]
    private bool isSaveableSlot = true;

	private ISaveSlotService saveService;
	private IProgressionService progression;
	private IInputService input;
	private ILocalizationService localization;

	private int slot;
	private FTUXComponent FTUX;
	private bool isEmpty;

	private float deleteTimer;
	/// <summary>
	/// This is how many seconds the input must be held; when the input is released, the timer
	/// drains at the same real-time rate.
	/// </summary>
	private const float timeToDelete = 10f;

	/// <summary>
	/// Set during the delete pop-in animation, so Update and DeleteSlot ignore input until the
	/// animation finishes.
	/// </summary>
	private bool deleting;

	private void Awake ()
	{
		saveService = Bridavia.Core.Get<ISaveSlotService> ();
		progression = Bridavia.Core.Get<IProgressionService> ();
		localization = Bridavia.Core.Get<ILocalizationService> ();
		input = Bridavia.Core.Get<IInputService> ();
		FTUX = GetComponent<FTUXComponent> ();

		button.onClick.AddListener (OnClick);
	}

	private void OnDestroy ()
	{
		localization.onLocalizeEvent -= OnLocalizeEvent;
	}

    private void Update()
    {
        // Empty and non-saveable slots have nothing to delete, so neither the timer nor the
        // shaking runs for them.
        if(!deleting && !isEmpty && isSaveableSlot)
        {
            if (input.DeleteSlotPressed)
            {
                // Time builds up only while this slot's button is the selected UI object; holding
                // delete on another slot leaves this timer unchanged.
                if (EventSystem.current.currentSelectedGameObject == button.gameObject)
                {
                    deleteTimer += Time.unscaledDeltaTime;
                    // Vibration intensity follows the inspector curve over progress 0..1; at
                    // deleteTimer 5 the curve is sampled at 0.5.
                    input.Vibrate(vibrationIntensityCurve.Evaluate(Mathf.InverseLerp(0, timeToDelete, deleteTimer)));
                }
            }
            else if (deleteTimer > 0)
            {
                // Releasing early drains the timer back at real-time speed, so a 4-second hold
                // takes 4 seconds to settle back to zero.
                deleteTimer -= Time.unscaledDeltaTime;
                input.Vibrate(vibrationIntensityCurve.Evaluate(Mathf.InverseLerp(0, timeToDelete, deleteTimer)));
            }

            deleteTimer = Mathf.Clamp(deleteTimer, 0, timeToDelete);

            if(deleteTimer >= timeToDelete)
            {
                deleteTimer = 0;
                DeleteSlot(slot);
                input.StopVibration();
            }

            (transform.GetChild(0) as RectTransform).anchoredPosition = UnityEngine.Random.insideUnitCircle * deleteTimer * 2;
        }
    }

    private void DeleteSlot(int slotNumber)
    {
        if (!deleting)
        {
            deleting = true;
            // The slot is marked empty before Setup, so Update stops handling delete at once; the
            // async empty check then builds the empty-slot view.
            isEmpty = true;
            saveService.RemoveSlot(slotNumber);
            Setup(slotNumber);

            transform.localScale = Vector3.zero;
            // The pop-in from scale zero back to one clears deleting when it completes.
            transform.DOScale(1f, 1f).SetEase(Ease.OutBack).OnComplete(()=>deleting = false);
        }
    }

	public void Setup(int slotNumber)
	{
		slot = slotNumber;
        if (isSaveableSlot)
			PutDataInSlot();
	}

	public void Select()
	{
		button.Select ();
	}

    private void PutDataInSlot()
	{
		// The base size is reset here because the empty branch doubles it; without this reset,
		// Setup after a delete would go from 40 to 80 and then keep growing.
		dateText.fontSize = 40f;
		saveService.IsSlotEmpty(slot)
		           .Then (OnSlotEmptyRetrieved);
	}

	private void OnSlotEmptyRetrieved(bool empty)
	{
		if (empty)
		{
			dateText.fontSize *= 2;
			isEmpty = empty;
			progressText.gameObject.SetActive(false);
			slotNumberText.gameObject.SetActive(false);
			RefreshEmptySlotTag (slot);

			// Only empty slots listen for language changes, since only their tag text is localized
			// here; OnDestroy removes the handler.
			localization.onLocalizeEvent += OnLocalizeEvent;
			button.image.color = new Color32(200, 200, 200, 200);
		}
		else
		{
			SetName ();
			SetProgression();
			SetTime ();
		}
	}

	private void SetProgression()
	{
		ProgressionUtils.GetProgressionValueFromSlot(slot, value =>
		{
			progressText.text = $"{value}%";
		});
	}

	private void SetTime ()
	{
		// Time-attack saves show total play time; other saves show the save date with its space
		// replaced by a line break.
		saveService.Load<bool> (slot, "TimeAttack", false)
		           .Then (isTimeAttack =>
		           {
			           if (isTimeAttack)
			           {
				           saveService.Load<float> (slot, "TimePlaying", 0f)
				                 .Then (time => dateText.text = InsideGameTime.GetTimeFormat(time));
			           }
			           else
			           {
				           saveService.GetSlotSaveTime (slot)
				                 .Then (date => dateText.text = date.ToString().Replace(' ', '\n'));
			           }
		           });
	}

	private void SetName ()
	{
		saveService.Load<string> (slot, LocalizationParameterKeys.hero.ToString(), "")
		           .Then (name =>
		           {
			           // An empty stored name falls back to the localized default hero name.
			           var displayName = string.IsNullOrEmpty (name) ? localization.GetLocalizedString("parameters/characternames/hero") : name;
			           slotNumberText.text = string.Format ("#{0}: {1}", GetDisplaySlotNumber(), AdaptName (displayName));
		           });
	}

	private void OnLocalizeEvent ()
	{
		RefreshEmptySlotTag (slot);
	}

	/// <summary>
	/// Names shorter than maxCharactersName pass through unchanged; longer ones are cut to that
	/// many characters plus "...", so with the default of 10, a ten-letter name still gains the
	/// ellipsis.
	/// </summary>
	private string AdaptName (string heroName)
	{
		if (heroName.Length < maxCharactersName)
		{
			return heroName;
		}
		else
		{
			return heroName.Substring (0, maxCharactersName) + "...";
		}
	}

	private void RefreshEmptySlotTag (int slot)
	{
		dateText?.gameObject.SetActive(false);
		newLabel?.gameObject.SetActive(true);

		saveService.IsSaveableSlot(slot)
			.Done(
				(bool result) =>
				{ 					
					newLabel.text = result ? newGameLabel : noSaveLabel;
				});
	}

	private void OnClick ()
	{
		// The current slot is set before Reload so that progression loads this slot's data; empty
		// slots start in time-attack mode.
		saveService.CurrentSlot = slot;
		progression.Reload (false);
        
		if (isEmpty)
		{
			progression.SetTimeAttack (true);
		}
		TitleDirector.instance.OnSaveSlotSelected ();

		FTUX.TriggerEvent ();
	}

    /// <summary>
    /// Slots are zero-based internally, but the numbers shown to the player start at 1.
    /// </summary>
    public int GetDisplaySlotNumber()
    {
        return slot + 1;
    }	
}
