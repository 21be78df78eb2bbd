using UnityEngine;
using UnityEngine.UI;

#if UNITY_EDITOR
using UnityEditor;
#endif

/// <summary>
/// Auto 옵션을 키면 Layout의 모든 자식을 감안하여, 
/// Column상태 설정값을 기점으로 RectTransform의 Width Height를 재계산한다. 
/// </summary>
[ExecuteInEditMode]
[AddComponentMenu("Layout/Auto Grid Layout Group", 152)]
public class AutoGridLayout : GridLayoutGroup
{
    [SerializeField]
    bool m_IsColumn = false;
    [SerializeField]
    int m_Column = 1;
    [SerializeField]
    int m_Row = 1;

    /// <summary>
    /// align이 의미가 없는 상태 그러나 코스트가 큰것 같지는 않으니 이대로 
    /// </summary>
    public override void CalculateLayoutInputHorizontal()
    {
        base.CalculateLayoutInputHorizontal();

        float columnCount = -1;
        float rowCount = -1;

        if (m_IsColumn)
        {
            columnCount = m_Column;
            if(columnCount <= 0)
            {
                columnCount = 1;
            }

            rowCount = Mathf.CeilToInt(transform.childCount / columnCount);
        }
        else
        {
            rowCount = m_Row;
            if (rowCount <= 0)
            {
                rowCount = 1;
            }

            columnCount = Mathf.CeilToInt(transform.childCount / rowCount);
        }
         
        float cHeight = rectTransform.rect.height - ((rowCount - 1) * spacing.y + (padding.top + padding.bottom));
        float cWidth = rectTransform.rect.width - ((columnCount - 1) * spacing.x + (padding.right + padding.left));

        cellSize = new Vector2(cWidth / columnCount, cHeight / rowCount);


    }
}
