/*
 * Lets a UI plank be dragged while the point first pressed stays under the pointer. OnPointerDown
 * records where the press landed in the plank's own space. Each OnDrag then places the plank at
 * the pointer's position in the parent's space, minus that stored offset.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class DraggablePlank : MonoBehaviour, IPointerDownHandler, IDragHandler, IPointerUpHandler
{
    private RectTransform rectTransform;
    private Vector2 offset;
    private Canvas canvas;

    void Awake()
    {
        rectTransform = GetComponent<RectTransform>();
        canvas = GetComponentInParent<Canvas>();
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        // Use eventData.pressEventCamera; when Canvas is Overlay, it will be null, which is correct.
        RectTransformUtility.ScreenPointToLocalPointInRectangle(
            rectTransform,
            eventData.position,
            eventData.pressEventCamera,
            out offset
        );
    }

    public void OnDrag(PointerEventData eventData)
    {
        if (rectTransform == null || canvas == null) return;

        // Convert screen position to local position in parent
        Vector2 localPos;
        if (RectTransformUtility.ScreenPointToLocalPointInRectangle(
                rectTransform.parent as RectTransform,
                eventData.position,
                eventData.pressEventCamera,
                out localPos))
        {
            // Example: pressing 10 units right of the pivot stores (10, 0); with the pointer at
            // (200, 50) in the parent, the plank moves to (190, 50).
            rectTransform.localPosition = localPos - offset;
        }
    }

    public void OnPointerUp(PointerEventData eventData)
    {
    }
}
