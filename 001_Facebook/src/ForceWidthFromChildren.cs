using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Rendering;

[ExecuteInEditMode]
[RequireComponent(typeof(ContentSizeFitter))]
public class ForceWidthFromChildren : MonoBehaviour {

    LayoutElement le;

    private void Awake()
    {
        StartCoroutine(Wait());
    }

    /// <summary>
    /// Two end-of-frame waits give the layout system time to size the children before their widths
    /// are read.
    /// </summary>
    IEnumerator Wait()
    {
        yield return new WaitForEndOfFrame();
        yield return new WaitForEndOfFrame();
        SetWidth();
    }

    public void SetWidth()
    {
        if(!le) le = GetComponent<LayoutElement>();

        float w = 0;
        foreach (Transform t in transform)
        {
            // Inactive children are counted too; each child needs a RectTransform.
            w += t.GetComponent<RectTransform>().rect.width;
        }

        // No children, or all still zero width, leaves the current minimum as it is.
        if (w == 0) return;

        // Example: children 100 and 50 wide give a minimum of 160, 10 units of margin.
        le.minWidth = w + 10;
    }

}
