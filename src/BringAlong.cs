/*
 * On each physics step, moves WhoToBring onto this object's position.
 */
using UnityEngine;

public class BringAlong : MonoBehaviour {

  public GameObject WhoToBring;

  void FixedUpdate() {
    WhoToBring.transform.position = transform.position;
  }
}
