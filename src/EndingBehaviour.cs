/*
 * Places one ending's scene content on a grid so that the currently loaded ending sits at the
 * origin. When screamers are off in the options, it clears the scream clips. In the editor, the
 * object is renamed after its ending type and gizmos show its grid cell and the camera view.
 * AnimationCompleted only sets a public flag.
 */
using System;
using UnityEngine;

public class EndingBehaviour : MonoBehaviour
{
    public EndingData endingData;
    [NonSerialized]
    public bool animationCompleted;

    static readonly string screamSoundName = "Scream";
    static float spacing = 25;

    /// <summary>
    /// OnValidate also runs on prefab assets; the scene check limits renaming to objects placed in
    /// a scene.
    /// </summary>
    void OnValidate()
    {
        if (gameObject.scene.IsValid())
            RefreshEndingName();
    }

    void Start()
    {
        TryRemoveScreamerParts();
        UpdatePosition();
    }

    void TryRemoveScreamerParts()
    {
        if (!Bridavia.Core.Get<IMainDatabaseOptionsService>().ScreamersAllowed)
            RemoveScreamAudioSources();
    }

    void RemoveScreamAudioSources()
    {
        var audioSources = GetComponentsInChildren<AudioSource>(true);

        foreach (var audioSource in audioSources)
        {
            // A source with no clip has nothing to remove.
            if (audioSource.clip != null && audioSource.clip.name == screamSoundName)
                audioSource.clip = null;
        }
    }

    public void AnimationCompleted()
    {
        animationCompleted = true;
    }

    public void RefreshEndingName()
    {
        // For example, an ending type with value 7 gives "Ending007_" followed by the enum name.
        gameObject.name = "Ending" + ((int)endingData.endingType).ToString("000") + "_" + endingData.endingType.ToString();
    }

    private void UpdatePosition()
    {
        var index = (int)EndingDirector.currentLoadedEnding.Value;
        int myIndex = (int)endingData.endingType;

        var myPosition = GetPositionForIndex(myIndex);
        var currentPosition = GetPositionForIndex(index);

        // Positions are relative to the loaded ending, so that ending lands at zero and the others
        // sit in spacing-sized steps around it.
        transform.position = myPosition - currentPosition;
    }

    Vector3 GetPositionForIndex(int index)
    {
        // Value 1 maps to slot 0. With itemsPerRow 3, value 1 gives column 0, row 0, so (-25, 0).
        // Value 5 gives slot 4, column 1, row -1, so (0, -25).
        index -= 1;


        int ItemsPerRow = EndingDirector.instance.itemsPerRow;
        var column = Mathf.Abs(index) % ItemsPerRow;

        var row = -Mathf.FloorToInt((float)index / ItemsPerRow);

        return new Vector3(column - 1, row) * spacing;
    }

    void OnDrawGizmos()
    {
        Gizmos.color = Color.yellow;
        Gizmos.DrawWireCube(transform.position, new Vector3(spacing, spacing, 0.1f));

        Gizmos.color = Color.green * 0.75f;
        // The green box matches the main camera's orthographic view: twice orthographicSize tall
        // and aspect times that wide.
        Gizmos.DrawWireCube(transform.position, new Vector3(2 * Camera.main.orthographicSize * Camera.main.aspect, 2 * Camera.main.orthographicSize, 0.1f));
    }
}
