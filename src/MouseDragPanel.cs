/*
 * Lets the user drag a UI panel with the pointer by moving its RectTransform by the pointer
 * movement between drag events. OnBeginDrag records the start point, and each OnDrag moves the
 * panel by the change since the last recorded point and then records the new point.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class MouseDragPanel : MonoBehaviour, IDragHandler, IBeginDragHandler, IEndDragHandler
{
    private Vector2 lastMousePosition;

    public void OnBeginDrag(PointerEventData eventData)
    {
        lastMousePosition = eventData.position;
    }

    public void OnDrag(PointerEventData eventData)
    {
        Vector2 newMousePosition = eventData.position;

        // Example: a last point of (100,50) and a new point of (110,45) give a delta of (10,-5),
        // so (10,-5,0) is added to the position.
        Vector2 delta = newMousePosition - lastMousePosition;
        RectTransform thisRectTransform = gameObject.GetComponent<RectTransform>();
        // Only x and y move; z is kept.
        Vector3 newPosition = thisRectTransform.position + new Vector3(delta.x, delta.y, 0f);

        thisRectTransform.position = newPosition;

        lastMousePosition = newMousePosition;
    }

    public void OnEndDrag(PointerEventData eventData)
    {

    }

    /// <summary>
    /// Returns true only when all four world corners fall inside the rectangle from (0,0) to the
    /// screen width and height. A single corner outside gives false.
    /// </summary>
    bool IsRectTransformInsideSreen(RectTransform rectTransform)
    {
        bool isInside = false;
        Vector3[] corners = new Vector3[4];
        rectTransform.GetWorldCorners(corners);
        int visibleCorners = 0;
        Rect rect = new Rect(0, 0, Screen.width, Screen.height);
        foreach (Vector3 corner in corners)
        {
            if (rect.Contains(corner))
            {
                visibleCorners++;
            }
        }
        if (visibleCorners == 4)
        {
            isInside = true;
        }
        return isInside;
    }

}
