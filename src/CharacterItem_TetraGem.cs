/*
 * A character item that adds nothing to the base CharacterItem behaviour.
 */
using UnityEngine;

public class CharacterItem_TetraGem : CharacterItem
{

}
