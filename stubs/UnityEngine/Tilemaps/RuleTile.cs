// Stand-in for 2D Tilemap Extras' RuleTile: plain stand-in, a tile asset whose sprite would follow
// its neighbours; nothing is drawn, so it holds only its name.
namespace UnityEngine
{
    public class RuleTile : Tilemaps.TileBase
    {
    }
}
