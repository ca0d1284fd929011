/*
 * Player-side components. A tile shows a random sprite when enabled, switches listed objects on or
 * off at once and after a delay, and restores their original states when disabled. A root keeps
 * its start position. Spike and wall colliders turn Unity collision callbacks into reused event
 * objects raised through EventsManager for listeners such as CharacterController2D. A powerup
 * hides itself when the player's layer enters it and returns once the player is dead.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Constants;
using System.Constants.Enums;
using System.Events;
using System.Managers;
using Assets.Scripts.System.Constants;
using DarkTonic.MasterAudio;
using UnityEngine;

public class PlayerRandomTile : MonoBehaviour {

  /// <summary>
  /// The Immediate arrays switch in OnEnable, and the Delayed arrays switch delay seconds later.
  /// </summary>
  [SerializeField] GameObject[] ImmediateDisableWhenThisIsEnabled;
  [SerializeField] GameObject[] ImmediateEnabledWhenThisIsEnabled;
  
  [SerializeField] GameObject[] DelayedDisableWhenThisIsEnabled;
  [SerializeField] GameObject[] DelayedEnabledWhenThisIsEnabled;
  
  [SerializeField] float delay = 0.05f;
  /// <summary>
  /// Holds the activeSelf of every listed object, captured in Awake, which runs before the first
  /// OnEnable changes anything. An object listed twice, in one array or across arrays, makes Add
  /// throw.
  /// </summary>
  Dictionary<GameObject, bool> previousStates;
  /// <summary>
  /// Must be non-empty. The int Random.Range excludes its upper bound, so three ids give indices 0
  /// to 2.
  /// </summary>
  [SerializeField] int[] possibleTilesIds;
  tk2dSprite sprite;
  Player player;
	[SerializeField] GameScreen gameOverScreen = null;

  void Awake() {
    sprite = GetComponent<tk2dSprite>();
    player = FindObjectOfType<Player>();
    previousStates = new Dictionary<GameObject, bool>();
    var allGos = new GameObject[][]
    {
      DelayedDisableWhenThisIsEnabled,
      DelayedEnabledWhenThisIsEnabled,
      ImmediateDisableWhenThisIsEnabled,
      ImmediateEnabledWhenThisIsEnabled,
    }.SelectMany(a => a);
    foreach (var go in allGos) {
      previousStates.Add(go, go.activeSelf);
    }
  }

  void OnEnable() {
    // Turns off this object's collider each time it is enabled.
    gameObject.GetComponent<Collider>().enabled = false;
    var randomSpriteId = possibleTilesIds[UnityEngine.Random.Range(0, possibleTilesIds.Length)];
    if (GlobalDebugSwitches.DebugInfoEnabled)
      Debug.Log("changing random sprite to " + randomSpriteId + " from " + sprite.spriteId);
    sprite.SetSprite(randomSpriteId);

    foreach (var go in ImmediateDisableWhenThisIsEnabled) {
      go.SetActive(false);
    }
    foreach (var go in ImmediateEnabledWhenThisIsEnabled) {
      go.SetActive(true);
    }
    // The delayed group is switched after delay seconds, unless this object was disabled in the
    // meantime and OnDisable has restored it.
    global::System.Managers.TaskManager.TaskManager.WaitFor(delay).Then(() => {
      if (!isActiveAndEnabled) return;
      foreach (var go in DelayedDisableWhenThisIsEnabled) {
        go.SetActive(false);
      }
      foreach (var go in DelayedEnabledWhenThisIsEnabled) {
        go.SetActive(true);
      }
    });
  }

  void OnDisable() {
    var allGos = new GameObject[][]
    {
      DelayedDisableWhenThisIsEnabled,
      DelayedEnabledWhenThisIsEnabled,
      ImmediateDisableWhenThisIsEnabled,
      ImmediateEnabledWhenThisIsEnabled,
    }.SelectMany(a => a);
    foreach (var go in allGos) {
      // Returns each object to the state it had at Awake, not to its state just before this
      // enable.
      go.SetActive(previousStates[go]);
    }
  }

}



/// <summary>
/// Stores its position in Awake so that ResetPosition can put it back there later.
/// </summary>
public class PlayerRoot : MonoBehaviour {

	[HideInInspector] public Vector3 InitialPlayerRootPosition;

	void Awake() {
		InitialPlayerRootPosition = transform.position;
	}
	
	public void ResetPosition() {
		transform.position = InitialPlayerRootPosition;
	}
}

/// <summary>
/// Reuses a single event object whose fields are overwritten on every callback, so listeners must
/// read it during Raise.
/// </summary>
public class PlayerSpikesCollider : MonoBehaviour {
  public Side ColliderSide;
  OnPlayerCollideWithSpike onPlayerCollideWithSpike;
  Player player;
  Rigidbody rigidbody;

  void Awake() {
    // ColliderSide is read once here, so later changes to it do not reach the event.
    onPlayerCollideWithSpike = new OnPlayerCollideWithSpike(null, ColliderSide);
    rigidbody = GetComponent<Rigidbody>();
  }

  void Start() {
    player = FindObjectOfType<Player>();
  }

  void FixedUpdate() {
      // Schedules one more 0.2 s wait on each physics step while the body stays kinematic. Each
      // wait sets isKinematic to player.Dead, so the body becomes movable about 0.2 s after it
      // first turns kinematic with the player alive.
      if (rigidbody.isKinematic) {
        global::System.Managers.TaskManager.TaskManager.WaitFor(0.2f).Then(() => rigidbody.isKinematic = player.Dead);
      }
  }

  void OnCollisionEnter(Collision collision) {
    onPlayerCollideWithSpike.Entering = true;
    onPlayerCollideWithSpike.Collision = collision;
    global::System.Managers.EventsManager.Raise(onPlayerCollideWithSpike);
  }

  void OnCollisionExit(Collision collision) {
    onPlayerCollideWithSpike.Entering = false;
    onPlayerCollideWithSpike.Collision = collision;
    global::System.Managers.EventsManager.Raise(onPlayerCollideWithSpike);
  }

  void OnCollisionStay(Collision collision) {
    // Enter and Exit here leave CollisionStay as it is, so once set it stays true for later
    // raises.
    onPlayerCollideWithSpike.CollisionStay = true;
    onPlayerCollideWithSpike.Entering = false;
    onPlayerCollideWithSpike.Collision = collision;
    global::System.Managers.EventsManager.Raise(onPlayerCollideWithSpike);
  }
}

/// <summary>
/// Works like the spike collider but uses trigger callbacks, and its event carries no collision
/// data.
/// </summary>
public class PlayerWallCollider : MonoBehaviour {
  public Side ColliderSide;
  OnPlayerCollideWithWall onPlayerCollideWithWall;

  void Awake() {
    onPlayerCollideWithWall = new OnPlayerCollideWithWall(ColliderSide);
  }

  void OnTriggerEnter(Collider col) {
    onPlayerCollideWithWall.Entering = true;
    global::System.Managers.EventsManager.Raise(onPlayerCollideWithWall);
  }

  void OnTriggerExit(Collider col) {
    onPlayerCollideWithWall.Entering = false;
    global::System.Managers.EventsManager.Raise(onPlayerCollideWithWall);
  }

  void OnTriggerStay(Collider col) {
    onPlayerCollideWithWall.TriggerStay = true;
    onPlayerCollideWithWall.Entering = false;
    global::System.Managers.EventsManager.Raise(onPlayerCollideWithWall);
  }

}

public class PlayerWallMainTrigger : MonoBehaviour {
}

public class Powerup : MonoBehaviour {
  Rigidbody rigidbody;
  Player player;

  void Awake() {
    rigidbody = GetComponent<Rigidbody>();
    player    = FindObjectOfType<Player>();
  }

  void OnTriggerEnter(Collider col) {
    // Only objects on Misc.PlayerLayer, which is 20, collect the powerup.
    if (col.gameObject.layer != Misc.PlayerLayer)
      return;

    if (GlobalDebugSwitches.DebugInfoEnabled)
      Debug.Log("Powerup collected!");
    // Deactivates itself before waiting. The wait runs in TaskManager rather than on this inactive
    // object, and it reactivates the powerup once player.Dead becomes true.
    gameObject.SetActive(false);
    MasterAudio.PlaySoundAndForget("fx_player_orbget");
 
    global::System.Managers.TaskManager.TaskManager.WaitUntil(x => {
      return player.Dead;
    }).Then(() => {
      gameObject.SetActive(true);
    });
  }
}
