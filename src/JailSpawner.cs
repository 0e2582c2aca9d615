using UnityEngine;
using System.Collections.Generic;
using RSG;

/// <summary>
/// Spawns prisoners into child HeroJail objects, picking jail slots from a shuffled cycle of
/// indices.
/// </summary>
public class JailSpawner : MonoBehaviour
{
	public int displayedJails = 3;

	List<HeroJail> heroJails;
	List<int> nextRandoms = new List<int>();

	int[] available;

	ISkinJailService currentJails => Bridavia.Core.Get<ISkinJailService>();

	void Awake()
	{
		currentJails.Spawner = this;
		Events.Subscribe<SkinJailServiceUtils.Messages.E_OnJailOpened>(gameObject, OnJailOpened);
	}

	void Start()
	{
		available = currentJails.Available;
		// With nothing available no jail is filled, and nextRandoms stays empty, so a later
		// GetRandom call would index an empty list.
		if (available.Length == 0) return;

        FillJailList();
        
        // Spawning starts at the last index and walks down to 0, one skin request at a time.
        SpawnJails(available.Length - 1);
	}

	void OnJailOpened(SkinJailServiceUtils.Messages.E_OnJailOpened e)
	{
		// The opened jail's slot is freed first, so the opened jail itself may be picked again.
		currentJails.Replace(e.id, SkinJailServiceUtils.NO_ID);
		currentJails.Replace(SkinJailServiceUtils.NO_ID, GetRandom());
	}

	/// <summary>
	/// Round-robin over the shuffled indices: with [2,0,1] this returns 2 and leaves [0,1,2].
	/// Jails already held by a slot are passed over while a free one remains.
	/// </summary>
	int GetRandom()
	{
		var jailID = nextRandoms[0];
		for (int i = 0; i < nextRandoms.Count; i++)
		{
			jailID = nextRandoms[0];
			// Cycle the first element to the end of the list
			nextRandoms.RemoveAt(0);
			nextRandoms.Add(jailID);
			if (!currentJails.Contains(jailID)) break;
		}
		return jailID;
    }

    void FillJailList()
    {
        heroJails = new List<HeroJail>();

        int jailID = 0;
        foreach (var t in transform.GetChildren())
        {
            HeroJail h = t.GetComponent<HeroJail>();
            if (h != null)
			{
                heroJails.Add(h);

				nextRandoms.Add(jailID);
				jailID++;
			}
        }
		// Shuffle has to run after every jail index is added, or the cycle would follow child
		// order.
		Shuffle();
    }

    void SpawnJails(int index)
	{
		var prisonerID = available[index];
		// A -1 entry is an empty slot; it gets a jail index here and the service records it
		// through Replace(-1, ...).
		if (prisonerID == SkinJailServiceUtils.NO_ID)
		{
			prisonerID = GetRandom();
			available[index] = prisonerID;
			currentJails.Replace(SkinJailServiceUtils.NO_ID, prisonerID);
		}

		// The next jail spawns only after this skin's promise resolves, so a promise that never
		// resolves stops the chain.
		Bridavia.Core.Get<IHeroSkinsService>().RandomNew.Then((skin) =>
		{
			PutSkin(skin, prisonerID, index);
		});
	}

	void PutSkin(SkinDataInfo skin, int id, int index)
	{
		var jail = heroJails[id];
		jail.skin = skin;
		jail.gameObject.SetActive(true);

		Events.Trigger(new SkinJailServiceUtils.Messages.E_OnJailSpawned() { id = id });
		index--;
		if (index >= 0)
		{
			SpawnJails(index);
		}
	}

	public HeroJail GetJail(int ID)
	{
		return heroJails[ID];
    }

    /// <summary>
    /// Fisher–Yates shuffle over nextRandoms, which holds one entry per jail.
    /// </summary>
    public void Shuffle()
    {
        int n = heroJails.Count;
        while (n > 1)
        {
            n--;
            int k = UnityEngine.Random.Range(0, n + 1);
            int value = nextRandoms[k];
            nextRandoms[k] = nextRandoms[n];
            nextRandoms[n] = value;
        }
    }
}
