/*
 * A breakable bridge that, on the first Break, deploys its TrapDoor with a 0.5 second fall; Shake
 * fires a camera shake event only while Hero.instance.isSuperLonk is set.
 */
using UnityEngine;

public class HeadbuttDropBridge : MonoBehaviour, IBreakable
{
	private TrapDoor trapdoor;
	private bool broken;

	public Com.LuisPedroFonseca.ProCamera2D.ShakePreset bridgeDropPreset;

	public void Break()
	{
        // The broken flag makes repeat Break calls do nothing.
        if (!broken)
        {
            trapdoor.fallTime = 0.5f;
            trapdoor.Deploy();
            broken = true;
        }
	}

    public void Shake()
    {
        if (Hero.instance.isSuperLonk)
        {
            Bridavia.Core.Get<IEventService>().Trigger(new E_CameraShake() { shakePreset = bridgeDropPreset });
        }
    }


    void Start()
	{
		trapdoor = GetComponent<TrapDoor>();
	}
}
