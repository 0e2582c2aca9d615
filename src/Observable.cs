using System;

/// <summary>
/// A value that calls onValueChanged with the new value on every set.
/// </summary>
public class Observable<T>
{
    public Action<T> onValueChanged;
    private T value;

    public T Value
    {
        get => value;
        set
        {
            this.value = value;
            onValueChanged?.Invoke(value);
        }
    }

    public Observable() { }

    public Observable(T value)
    {
        this.value = value;
    }

    public static implicit operator T(Observable<T> observable) => observable.Value;
}
