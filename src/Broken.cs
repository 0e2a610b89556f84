/*
 * Acts as a UI drop slot: any dragged UI element dropped on it is snapped to this slot's anchored
 * position.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class Broken : MonoBehaviour, IDropHandler 
{

    public void OnDrop(PointerEventData eventData)
   {
       Debug.Log("dropOnslot");
       if(eventData.pointerDrag != null)
       {
           eventData.pointerDrag.GetComponent<RectTransform>().anchoredPosition = GetComponent<RectTransform>().anchoredPosition; 
       }
   }
}
