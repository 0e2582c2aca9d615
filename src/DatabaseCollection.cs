/*
 * An IList view over an ObservableCollection stored under one database key. Adding, removing,
 * replacing or clearing raises CollectionChanged, which writes the whole list back through
 * UpdateDatabase and persists it when persistable is set.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

public class DatabaseCollection<T, TDataBase> : DatabaseElement<ObservableCollection<T>, TDataBase>, IList<T> where TDataBase : IDataBase
{

    public bool IsReadOnly => false;

    public int Count => Data.Count;

    /// <summary>
    /// Assigning through the indexer also raises CollectionChanged, so it saves too.
    /// </summary>
    public T this[int index] { get => Data[index]; set => Data[index] = value; }

    /// <summary>
    /// The base class receives a null default, so a missing key rejects the load and logs an error.
    /// If a stored list loaded before this body ran, Data already holds it and initialValues is
    /// ignored.
    /// </summary>
    public DatabaseCollection(string key, List<T> initialValues = null, bool persistable = false) : base(key, null, persistable)
    {
        if (Data == null)
        {
            initialValues = initialValues ?? new List<T>();
            // The Data setter writes this initial list to the database at once.
            Data = new ObservableCollection<T>(initialValues);
        }
        // The handler is attached after the initial assignment, so that first write happens only
        // once.
        Data.CollectionChanged += (sender, e) =>
        {
            UpdateDatabase();
        };  
    }

    public int IndexOf(T item) => Data.IndexOf(item);

    public void Insert(int index, T item) => Data.Insert(index, item);
    public void RemoveAt(int index) => Data.RemoveAt(index);
    public void Add(T item) => Data.Add(item);

    public void Clear() => Data.Clear();

    public bool Contains(T item) => Data.Contains(item);

    public void CopyTo(T[] array, int arrayIndex) => Data.CopyTo(array, arrayIndex);

    public bool Remove(T item) => Data.Remove(item);

    public IEnumerator<T> GetEnumerator() => Data.GetEnumerator();

    System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() => Data.GetEnumerator();
    /// <summary>
    /// Returns a snapshot array, which later changes to the collection do not affect.
    /// </summary>
    public T[] ToArray()
    {
        T[] copy = new T[Count];
        CopyTo(copy, 0);
        return copy;
    }
}
