using UnityEngine;

public class ZombieCrawler : MonoBehaviour {
  private CharacterController controller;
  
  void Awake() {
    controller = GetComponent <CharacterController>();
  }
  
  void Update() {
    // Move takes a displacement, so the 9.8 units a second are scaled by the frame's time.
    controller.Move(new Vector3 (0.0f, -9.8f, 0.0f) * Time.deltaTime);
  }
}
