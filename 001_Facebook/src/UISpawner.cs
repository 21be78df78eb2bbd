using UnityEngine;

/// <summary>
/// Spawns UI prefabs under a parent. The copy keeps its prefab's local scale and rotation under
/// the parent and is placed at the given local or world position.
/// </summary>
public static class UISpawner
{
  public enum PositioningType
  {
    Local,
    World
  }

  public static GameObject CreateComponent(GameObject prefab, Transform parent, Vector3 position, PositioningType positioning)
  {
    GameObject newObject = Object.Instantiate(prefab);
    newObject.transform.SetParent(parent, false);
    if (positioning == PositioningType.Local)
      newObject.transform.localPosition = position;
    else
      newObject.transform.position = position;
    return newObject;
  }
}
