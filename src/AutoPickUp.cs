using UnityEngine;
using GameContent;

public class AutoPickUp : MonoBehaviour
{
    public PickUpTool p;
    // Use this for initialization
    void Start()
    {
        // Picks the tool up once at spawn, using the current mouse position, without needing a
        // click.
        p.PressDown(Input.mousePosition);
    }

}
