using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Wires a UI object's click to a callback that is given that object's Transform.
/// </summary>
public class NewEventInterface : MonoBehaviour, IPointerClickHandler {
    System.Action<Transform> onClick;

    public static void AddOnEvent(Transform tr, System.Action<Transform> callback, string eventName) {
        tr.gameObject.AddComponent<NewEventInterface>().onClick = callback;
    }

    public void OnPointerClick(PointerEventData eventData) {
        onClick(transform);
    }
}
