/*
 * Inherits DummyModProvider unchanged and calls WarningWrongService when constructed.
 */
using Bridavia.Services.Bootstrapper;
using Bridavia.Services;
using UnityEngine;

public class SteamModProvider : DummyModProvider
{
    public SteamModProvider()
    {
        Utils.WarningWrongService<SteamModProvider, DummyModProvider>();
    }
}
