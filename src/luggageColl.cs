/*
 * Ends the game with crash code 1 when a luggage-tagged collider on this object touches terrain,
 * by sending SetGameOverWithCrash to the object tagged GamePlay. Enter checks only the game-over
 * flag; Stay also skips once the game is completed and fires at most once through collided.
 */
using UnityEngine;

public class luggageColl : MonoBehaviour {
	private bool temp =false;
	public static bool rotateCam = false;
	public GameObject mainCamera;
	public GamePlayScript gamePlay;
	AudioClip crash;
	bool collided;

	void Awake() {
		gamePlay = mainCamera.GetComponent<GamePlayScript>();
	}

	void Start () {
		collided = false;
		crash = (AudioClip)Resources.Load("Sounds/crash", typeof(AudioClip));
		// The crash clip goes into a new AudioSource, fetched again below to turn off play on
		// awake.
		transform.gameObject.AddComponent<AudioSource>().clip = crash;
		transform.gameObject.GetComponent<AudioSource>().playOnAwake = false;
		transform.gameObject.GetComponent<AudioSource>().rolloffMode = AudioRolloffMode.Linear;
		temp = false;
	}
	
	// Update is called once per frame
	void Update () {
	}

	void OnCollisionEnter(Collision coll)  {
		// A collision with several matching contacts sends the message once per contact.
		foreach (ContactPoint contact in coll.contacts) {
			if (contact.thisCollider.tag == "luggage" && contact.otherCollider.tag == "terrain" && !GamePlayScript.isGameOver) {
				GameObject gamePlayObj = GameObject.FindGameObjectWithTag("GamePlay");
				gamePlayObj.SendMessage ("SetGameOverWithCrash", 1);
			}
		}
	}

	void OnCollisionStay(Collision coll) {
		if (!collided && !GamePlayScript.isGameOver) {
			foreach (ContactPoint contact in coll.contacts) {
				if (contact.thisCollider.tag == "luggage" && contact.otherCollider.tag == "terrain" && !GamePlayScript.gameCompleted) {
					GameObject gamePlayObj = GameObject.FindGameObjectWithTag("GamePlay");
					gamePlayObj.SendMessage ("SetGameOverWithCrash", 1);
					collided = true;	
					break;
				}
			}
		}
	}
}
