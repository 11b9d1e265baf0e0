/*
 * Each frame, moves the line's second point onto the child "RopeEndLoc".
 */
using UnityEngine;

public class Bridge : MonoBehaviour
{
    void Start()	{

    }

    void Update()	{
        Vector3 bridgeEnd = transform.Find("RopeEndLoc").position;
        GetComponent<LineRenderer>().SetPosition(1, bridgeEnd);
    }
}
