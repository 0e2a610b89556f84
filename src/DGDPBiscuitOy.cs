/*
 * Makes a UI element draggable on a canvas. While it is dragged, it is dimmed and lets raycasts
 * pass through, so drop targets underneath receive OnDrop. Each finished drag adds one to the
 * shared BagComplete counter.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class DGDPBiscuitOy : MonoBehaviour, IPointerDownHandler, IBeginDragHandler, IEndDragHandler, IDragHandler, IDropHandler

{
    [SerializeField] private Canvas canvas;
    private CanvasGroup canvasGroup;
    private RectTransform rectTransform;
    public BagComplete Bag;

    void Start()
    {
        rectTransform = GetComponent<RectTransform>();
        canvasGroup = GetComponent<CanvasGroup>();
    }

    // Update is called once per frame
    void Update()
    {
        
    }

  

    public void OnBeginDrag(PointerEventData eventData)
    {
        Debug.Log("begin");
        canvasGroup.alpha = .6f;
        canvasGroup.blocksRaycasts = false;

    }

    public void OnDrag(PointerEventData eventData)
    {
        Debug.Log("OnDrag");
        // Dividing by the canvas scale factor turns the screen-pixel delta into canvas units: at
        // scale 2, a 10 pixel move shifts the element by 5.
        rectTransform.anchoredPosition += eventData.delta/canvas.scaleFactor;
    }

    public void OnEndDrag(PointerEventData eventData)
    {

        Bag.BagCount = Bag.BagCount + 1;
        Debug.Log("Done");
        canvasGroup.alpha = 1f;
        canvasGroup.blocksRaycasts = true;
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        Debug.Log("OnPointerDown");
    }

    public void OnDrop(PointerEventData eventData)
    {
    }
}
