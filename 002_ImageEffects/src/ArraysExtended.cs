using UnityEngine;

/// <summary>
/// Array helpers. The object index functions skip empty (null) slots and return -1 when there
/// is no object at all.
/// </summary>
public static class ArraysExtended {

	// The highest index that holds an object: for { a, b, null } this is 1.
	public static int GetHighestObjectIndex(Transform[] objects) {
		for (int i = objects.Length - 1; i > -1; i--) {
			if (objects[i] != null) {
				return i;
			}
		}

		return -1;
	}

	// The lowest index that holds an object: for { null, a, b } this is 1.
	public static int GetLowestObjectIndex(Transform[] objects) {
		for (int i = 0; i < objects.Length; i++) {
			if (objects[i] != null) {
				return i;
			}
		}

		return -1;
	}
}
