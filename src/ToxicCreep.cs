/*
 * Each physics step, pins the object to a stored position whose y rises 0.005 until y reaches 2.4.
 */
using UnityEngine;

public class ToxicCreep : MonoBehaviour
{
    private Vector2 pos;

    void Start()
    {
        pos = transform.position;
    }

    void FixedUpdate()
    {
        transform.position = pos;
        if (transform.position.y < 2.4f)
            pos.y += 0.005f;
    }
}
