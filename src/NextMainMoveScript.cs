using UnityEngine;

public class NextMainMoveScript : MonoBehaviour
{
    float x;
    float y;
    float z;
    float lr;
    public bool toTop;
    // Start is called before the first frame update
    void Start()
    {
        x = transform.position.x;
        y = transform.position.y;
        z = transform.position.z;
        // The sign of the x scale sets direction, so a mirrored arrow bobs the other way.
        lr = transform.localScale.x > 0 ? 1 : -1;
    }

    // Update is called once per frame
    void Update()
    {
        if (!toTop)
        {
            // PingPong over 0.5 divided by 5 gives a bob of 0 to 0.1 units.
            transform.position = new Vector3(x + Mathf.PingPong(Time.time, 0.5f) / 5 * lr, y, z);
        }
        else
        {
            transform.position = new Vector3(x, y + Mathf.PingPong(Time.time, 0.5f) / 5 * lr, z);
        }
    }
}
