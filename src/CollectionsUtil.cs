/*
 * Adds an in-place list shuffle extension that swaps each slot with a random slot at or after it,
 * then returns the same list.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public static class CollectionsUtil {
  public static IList<T> Suffle<T>(this IList<T> list) {
    for (int i = 0; i < list.Count; i++) {
      int newIndex = UnityEngine.Random.Range(i, list.Count);
      T aux = list[i];
      list[i] = list[newIndex];
      list[newIndex] = aux;
    }
    return list;
  }
}
