/*
 * A one-shot switch that, when used, hides and shows scene objects, sends "Activate_" messages,
 * removes tilemap tiles, runs delegates and can delete a camera room. UseSwitch is reached from
 * the SwitchArea base or through Activate or Activate_. Because of Activate_, one ActivationArea
 * can set off another that it lists in itemsToSendActivateMessage. In the editor, gizmo lines link
 * the area to each object it affects.
 */
using Com.LuisPedroFonseca.ProCamera2D;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Tilemaps;

public class ActivationArea : SwitchArea
{
    public bool drawLines = false;

    public GameObject[] itemsToDeactivate;
    public GameObject[] itemsToActivate;
    public System.Action[] delegates;
    public GameObject[] itemsToSendActivateMessage;

    public List<Vector3Int> tilesToRemove;
    /// <summary>
    /// Index into the ProCamera2D rooms list, and any negative value leaves the rooms alone.
    /// RemoveAt moves every later room down one index, so areas that remove rooms by index depend
    /// on the order they fire in.
    /// </summary>
    public int roomToRemove = -1;

    protected override void UseSwitch()
    {
        // One-shot like every switch area, so a second entry or message removes nothing more.
        if (used)
            return;
        // Set before any action runs, so an Activate_ message that comes back to this object
        // during the loops below returns early.
        used = true;

        foreach (var item in itemsToDeactivate)
            if (item != null) item.SetActive(false);

        foreach (var item in itemsToActivate)
            if (item != null) item.SetActive(true);

        foreach (var gameObject in itemsToSendActivateMessage)
            if (gameObject != null) gameObject.SendMessage("Activate_");

        TilemapManager.RemoveTiles(tilesToRemove);

        if (delegates != null)
            foreach (var dele in delegates)
                dele();

        if (roomToRemove >= 0)
            ProCamera2D.Instance.GetComponent<ProCamera2DRooms>().Rooms.RemoveAt(roomToRemove);
    }

    /// <summary>
    /// Its name matches the string sent through SendMessage in UseSwitch, so it is the entry point
    /// for chained areas.
    /// </summary>
    public void Activate_()
    {
        UseSwitch();
    }

    public void Activate()
    {
        UseSwitch();
    }

    protected override void OnDrawGizmos()
    {
        base.OnDrawGizmos();

        if (drawLines)
        {
            DrawLines(itemsToActivate, Color.green);
            DrawLines(itemsToDeactivate, Color.red);
            DrawLines(itemsToSendActivateMessage, Color.yellow);
        }
    }

    private void DrawLines(GameObject[] gameObjects, Color color)
    {
        Gizmos.color = color;
        for (int i = 0; i < gameObjects.Length; i++)
            if (gameObjects[i] != null)
                Gizmos.DrawLine(transform.position, gameObjects[i].transform.position);
    }
}
