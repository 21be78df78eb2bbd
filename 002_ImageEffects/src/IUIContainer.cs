/*
 * Extends two interfaces with paired add and remove methods for child and subject GameObjects.
 */
using UnityEngine;

public interface IUIContainer : IEZDragDrop, IUIObject {
	
	void AddChild(GameObject go);
	void RemoveChild(GameObject go);
	
	void AddSubject(GameObject go);
	void RemoveSubject(GameObject go);

}
