using UnityEngine;

/// <summary>
/// Marks the music object; callers set the volume of the AudioSource beside it.
/// </summary>
public class MusicController : MonoBehaviour {
}
