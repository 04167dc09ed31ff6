/*
 * An item that compares against its own type and stores its position, heapIndex, within a heap.
 */
using System;

public interface IHeapItem<T> : IComparable<T>
{
    int heapIndex
    {
        get;
        set;
    }
}
