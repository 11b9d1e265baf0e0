using UnityEngine;

public class Darkness : MonoBehaviour {

    /// <summary>
    /// Moves onto the "RedBall"-tagged object each frame, if one exists.
    /// </summary>
    void LateUpdate() { 
        GameObject go = GameObject.FindWithTag("RedBall");

        if (go)
            transform.position = go.transform.position;
    }

}
