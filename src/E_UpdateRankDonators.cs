/*
 * Payload carrying a list of BitsDonated entries held as sorted donators.
 */
using System.Collections.Generic;

public struct E_UpdateRankDonators
{
    public List<BitsDonated> sortedDonators;
}
