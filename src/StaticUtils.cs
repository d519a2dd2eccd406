using System;
using System.Collections.Generic;
using UnityEngine;

public static class StaticUtils
{
    /// <summary>
    /// Switch places on a value.
    /// </summary>
    public static void Swap<T>(this ref T src, ref T dst) where T : struct
    {
        T tmp = src;
        src = dst;
        dst = tmp;
    }

    /// <summary>
    /// Switch places on a value.
    /// </summary>
    public static void SwapList<T>(this List<T> list, int src, int dst)
    {
        // Indices are not checked; an out-of-range index throws from the List indexer.
        T tmp = list[src];
        list[src] = list[dst];
        list[dst] = tmp;
    }

    /// <summary>
    /// 리스트 요소의 순서를 바꿉니다. 바뀐 순서대로 TrainCar.carIndex를 변경합니다.
    /// </summary>
    public static void MoveTo(this List<TrainCar> list, int sourceIndex, int destinationIndex)
    {
        // The explicit type argument selects the generic overload. Without it, this call resolves
        // to this method again and recurses.
        list.MoveTo<TrainCar>(sourceIndex, destinationIndex);
        int index = 0;
        // Renumbers every car 0..n-1 in list order, even when the move was rejected.
        list.ForEach((car) =>
        {
            car.carIndex = index++;
        });
    }

    /// <summary>
    /// 리스트 요소의 순서를 바꿉니다.
    /// </summary>
    public static void MoveTo<T>(this List<T> list, int sourceIndex, int destinationIndex)
    {
        if (sourceIndex < 0 || sourceIndex >= list.Count || destinationIndex < 0 || destinationIndex >= list.Count)
        {
            Debug.Log("인덱스가 범위를 벗어났습니다.");
            return;
        }

        // The destination counts positions after removal: [A,B,C,D] moving 0 to 2 gives [B,C,A,D].
        T item = list[sourceIndex];
        list.RemoveAt(sourceIndex);
        list.Insert(destinationIndex, item);
    }
}
