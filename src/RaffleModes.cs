/*
 * Three ways to pick a raffle winner as a string: a random participant, the first one, or the top
 * bits donor. CurrencyRaffleMode builds its ranking from E_OnBitsReceived events, summing repeat
 * donations by username and sorting highest first. A pick removes the top donor and broadcasts the
 * new ranking, falling back to a random participant when no donor remains.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class RandomRaffleMode : IRaffleMode
{
	public string Pick<T>(List<T> participants, Func<T, string> toString)
	{
		// Range with int bounds excludes the upper bound, so any index from 0 to Count-1 can come
		// up; an empty list throws.
		return toString(participants[UnityEngine.Random.Range(0, participants.Count)]);
	}
}

public class FirstRaffleMode : IRaffleMode
{
	public string Pick<T>(List<T> participants, Func<T, string> toString)
	{
		return toString(participants[0]);
	}
}

public class CurrencyRaffleMode : IRaffleMode
{
	public readonly List<BitsDonated> ranking = new List<BitsDonated>();

	public CurrencyRaffleMode()
	{
		Events.Subscribe<E_OnBitsReceived>(GlobalUpdate.instance.gameObject, OnBitsReceived);

	}

	private void OnBitsReceived(E_OnBitsReceived obj)
	{
		// Contains also adds the bits to a donor it finds, so this one call both looks up and
		// updates.
		if(!Contains(obj))
			ranking.Add(new BitsDonated { username = obj.username, amount = obj.bitsUsed } );

		ranking.Sort();

		Events.Trigger(new E_UpdateRankDonators() { sortedDonators = ranking });
	}

	private bool Contains(E_OnBitsReceived obj)
	{
		for(int i = 0; i < ranking.Count; ++i)
		{
			if(ranking[i].username == obj.username)
			{
				ranking[i].amount += obj.bitsUsed;
				return true;
			}
		}

		return false;
	}

	public string Pick<T>(List<T> participants, Func<T, string> toString)
	{
		if (ranking.Count > 0)
		{
			var topDonor = ranking[0];
			ranking.RemoveAt(0);

			Events.Trigger(new E_UpdateRankDonators() { sortedDonators = ranking });

			return topDonor.username;
		}
		else if (participants.Count > 0)
		{
			return toString(participants[UnityEngine.Random.Range(0, participants.Count)]);
		}

		// Reached only with no donors and no participants.
		return null;
	}
}

public class BitsDonated : IEquatable<BitsDonated>, IComparable<BitsDonated>
{
	public string username;
	public int amount;

	/// <summary>
	/// Higher amounts sort first: 50 against 20 returns -1.
	/// </summary>
	public int CompareTo(BitsDonated other)
	{
		if(amount > other.amount)
			return -1;
		if (amount == other.amount)
			return 0;
		return 1;
	}

	public bool Equals(BitsDonated other)
	{
		return other != null && username == other.username && amount == other.amount;
	}
}
