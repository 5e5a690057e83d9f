using UnityEngine;
[System.Serializable]

public class moveTowards : MonoBehaviour {

    public Transform target;
    public float speed;
    /// <summary>
    /// A static flag is shared by all instances, so a single write starts every walker at once.
    /// </summary>
    public static bool startWalk = false;

    // Update is called once per frame
    void Update()
    {
        if (startWalk)
        {
            float step = speed * Time.deltaTime; // calculate distance to move
            // MoveTowards never overshoots, so the object stops exactly on the target.
            transform.position = Vector3.MoveTowards(transform.position, target.position, step);
        }
    }
}
