/*
 * Five seconds after starting, destroys the topmost ancestor object and everything under it.
 */
using UnityEngine;

public class ZombieDestroyer : MonoBehaviour {
  void Start() {
    Invoke("DestroyMe", 5.0f);
  }
  
  void DestroyMe() {
    Destroy(transform.root.gameObject);
  }
}
