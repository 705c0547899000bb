using UnityEngine;

public class PhysicsObjectScript : MonoBehaviour
{
    // Update is called once per frame
    void Update()
    {
        // Keeps the object upright and on the ground plane each frame: only yaw is kept and y is
        // forced to 0.
        transform.eulerAngles = new Vector3(0, transform.eulerAngles.y, 0);
        transform.position = new Vector3(transform.position.x, 0, transform.position.z);
    }
}
