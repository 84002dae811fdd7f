using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Destroys the assigned desTar object when this UI element is clicked.
/// </summary>
public class UIClickToDes : MonoBehaviour , IPointerClickHandler {
    public GameObject desTar;
    public void OnPointerClick(PointerEventData eventData) {
        Destroy(desTar);
    }
}
