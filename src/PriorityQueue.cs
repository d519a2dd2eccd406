/*
 * A minimum-priority queue backed by a list that is sorted again on every Enqueue. Dequeue returns
 * the lowest priority and throws when the queue is empty.
 */
using System.Collections.Generic;
using UnityEngine;

public class PriorityQueue<T>
{
    private List<System.Tuple<T, float>> elements = new List<System.Tuple<T, float>>();

    public int Count => elements.Count;

    public void Enqueue(T item, float priority)
    {
        elements.Add(new System.Tuple<T, float>(item, priority));
        // List.Sort is not stable, so items with equal priorities come out in no fixed order.
        elements.Sort((x, y) => x.Item2.CompareTo(y.Item2));
    }

    public T Dequeue()
    {
        if (elements.Count == 0)
        {
            throw new System.InvalidOperationException("PriorityQueue is empty");
        }

        T item = elements[0].Item1;
        elements.RemoveAt(0);

        return item;
    }
}
