/*
 * Shows the life count in a TextMeshPro label. It follows the life service's current value and its
 * change events, or, when useSpoofedValue is set before Awake, shows the service's SpoofedLife
 * once at Start.
 */
using TMPro;
using UnityEngine;
[RequireComponent(typeof(TextMeshProUGUI))]
public class LifeCount : MonoBehaviour
{
    ILifeService LifeService => Bridavia.Core.Get<ILifeService>();
    public int Life
    {
        get => life;
        set
        {
            life = value;
            text.text = value.ToString();
        }
    }
    private TextMeshProUGUI text;
    private int life;
    /// <summary>
    /// Checked in Awake to decide whether to subscribe and again on every change event. Setting it
    /// later therefore stops updates but never starts them.
    /// </summary>
    public bool useSpoofedValue;
    private void Awake()
    {
        text = GetComponent<TextMeshProUGUI>();

        if(!useSpoofedValue)
        {
            LifeService.OnChanged += OnChanged;
        }
    }

    private void OnDestroy()
    {
        LifeService.OnChanged -= OnChanged;
    }

    private void Start()
    {
        if (!useSpoofedValue)
        {
            Life = LifeService.Current;
        }
        else
        {
            Life = LifeService.SpoofedLife;
        }
    }

    private void OnChanged(LifeData data)
    {
        if (!useSpoofedValue)
        {
            Life = data.current;
        }
    }
}
