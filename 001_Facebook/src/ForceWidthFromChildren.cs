/*
 * Sets this object's LayoutElement minimum width to the sum of its direct children's rect widths
 * plus 10. The width is computed after two end-of-frame waits following Awake, and a zero sum
 * leaves minWidth as it was.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Rendering;

[ExecuteInEditMode]
[RequireComponent(typeof(ContentSizeFitter))]
public class ForceWidthFromChildren : MonoBehaviour {

    LayoutElement layoutElement;

    private void Awake()
    {
        StartCoroutine(Wait());
    }

    IEnumerator Wait()
    {
        yield return new WaitForEndOfFrame();
        yield return new WaitForEndOfFrame();
        SetWidth();
    }

    public void SetWidth()
    {
        if(!layoutElement) layoutElement = GetComponent<LayoutElement>();

        float width = 0;
        foreach (Transform t in transform)
        {
            width += t.GetComponent<RectTransform>().rect.width;
        }

        if (width == 0) return;

        // Example: children 120 and 80 wide give a minWidth of 210.
        layoutElement.minWidth = width + 10;
    }

}
