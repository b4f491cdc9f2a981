using UnityEngine;

public static class UnityInstancer
{
  /// <summary>
  /// Instantiates the prefab loaded from Resources at path under parent; null, with a warning,
  /// when there is no such prefab.
  /// </summary>
  public static GameObject NewInstance(string path, Transform parent)
  {
    var prefab = Resources.Load<GameObject>(path);
    if (prefab == null)
    {
      Debug.LogWarningFormat("Prefab not found: {0}", path);
      return null;
    }
    var instance = Object.Instantiate(prefab);
    instance.transform.SetParent(parent);
    return instance;
  }
}
