using UnityEngine;

public class transformWater : MonoBehaviour
{
    public float depth;                                         // The value of the depth to which the cylindrical water tower must be lowered.
    public Vector3 transformer;                                 // The rate of the 3dVector to which the water tower will need to be lowered.
    public bool transformComplete;                              // The boolean that checks if the completion of the drainage of the water tower has been completed.

    void Start()
    {

    }

    /// <summary>
    /// This steps by transformer once per frame, unscaled by time, so its y must be negative to
    /// descend. The flag makes TaskComplete fire once.
    /// </summary>
    void Update()
    {
        if (transform.position.y > depth)
        {
            transform.position += transformer;
        }
        if (transform.position.y <= depth && transformComplete == false)
        {
            GameManager.Instance.TaskComplete();
            transformComplete = true;
        }
    }
}
