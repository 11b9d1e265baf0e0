/*
 * Reload restarts the level by loading the active scene again by its name.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

[AddComponentMenu("2D Toolkit/Demo/tk2dDemoReloadController")]
public class tk2dDemoReloadController : MonoBehaviour {
	void Reload()
  {
    SceneManager.LoadScene(SceneManager.GetActiveScene().name);
  }
}
