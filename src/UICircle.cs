/*
 * An Image subclass that draws nothing, because OnPopulateMesh clears the mesh, yet still takes
 * raycasts and accepts a pointer only inside a circle of radius half the rect's shorter side.
 */
using UnityEngine;
using UnityEngine.UI;

public class UICircle : Image
{
    private RectTransform m_RectTransform;

    protected UICircle()
    {
    }

    protected override void OnPopulateMesh(VertexHelper vh)
    {
        vh.Clear();
    }

    /// <summary>
    /// 重写IsRaycastLocationValid方法，进行点击范围检测
    /// </summary>
    public override bool IsRaycastLocationValid(Vector2 screenPoint, Camera eventCamera)
    {
        if (m_RectTransform == null)
        {
            m_RectTransform = GetComponent<RectTransform>();
        }
        Vector2 localPoint;
        RectTransformUtility.ScreenPointToLocalPointInRectangle(m_RectTransform, screenPoint, eventCamera, out localPoint);
        float width = m_RectTransform.rect.width;
        float height = m_RectTransform.rect.height;
        float x = localPoint.x;
        float y = localPoint.y;
        float radius = Mathf.Min(width, height) / 2;
        // Measured from the pivot, so the circle is centred only with a middle pivot. For example,
        // a 100×80 rect gives radius 40, and local (30, 20) passes since 900+400 ≤ 1600.
        bool result = x * x + y * y <= radius * radius;
        Debug.Log(result);
        return result;
    }
}
