using UnityEngine;

public class ZombieCrawler : MonoBehaviour {
  private CharacterController controller;
  
  void Awake() {
    controller = GetComponent <CharacterController>();
  }
  
  void Update() {
    // Move takes a displacement, so this pushes down up to 9.8 units each frame.
    controller.Move(new Vector3 (0.0f, -9.8f, 0.0f));
  }
}
