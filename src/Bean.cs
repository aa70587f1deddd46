using UnityEngine;

/// <summary>
/// A pooled cell dropped where an enemy dies. It drifts along direction, bouncing off the walls,
/// until a bomb, barrier, orbiter, harvester or a win sends it to the focus, where its value is
/// collected. A thief can grab it and carry it off.
/// </summary>
public class Bean : MonoBehaviour {

	public int value;
	public float driftSpeed = 30f;
	public float toFocusSpeed = 800f;
	public float collectDistance = 30f;

	[HideInInspector]
	public Vector2 direction;
	[HideInInspector]
	public bool sendToFocus;
	[HideInInspector]
	public bool cantTouchThis;
	[HideInInspector]
	public bool captured;
	[HideInInspector]
	public Harvester harvesterTarget;

	Rigidbody2D rigi;
	UIManager uiManager;
	Transform captor;
	bool firstLoad = true;

	void Awake() {
		rigi = GetComponent<Rigidbody2D>();
		uiManager = GameObject.FindGameObjectWithTag("UIManager").GetComponent<UIManager>();
	}

	void Start() {
		// The first Start hides the pooled copy; the pool activates it again when it drops.
		firstLoad = false;
		gameObject.SetActive(false);
	}

	void OnEnable() {
		if (!firstLoad) {
			sendToFocus = false;
			cantTouchThis = false;
			captured = false;
			harvesterTarget = null;
			direction = Random.insideUnitCircle.normalized;
			ArsenalSpawner.Beans.Add(this);
			// On a win every cell flies home.
			UIManager.OnWinBeans += GoToFocus;
		}
	}

	void OnDisable() {
		ArsenalSpawner.Beans.Remove(this);
		UIManager.OnWinBeans -= GoToFocus;
	}

	void FixedUpdate() {
		if (sendToFocus) {
			if (Vector2.Distance(transform.position, Focus.focusPos) < collectDistance) {
				Collect();
				return;
			}
			rigi.velocity = (Focus.focusPos - transform.position).normalized * toFocusSpeed;
		} else if (captured) {
			// Carried by its thief; a thief that dies lets it go.
			if (captor.gameObject.activeInHierarchy) {
				rigi.velocity = Vector2.zero;
				transform.position = captor.position;
			} else {
				captured = false;
			}
		} else {
			rigi.velocity = direction * driftSpeed;
		}
	}

	void OnTriggerEnter2D(Collider2D other) {
		// A tap collects the cell (the tutorial's "Tap to collect cells").
		if (other.GetComponent<TapCollider>() != null) {
			GoToFocus();
		}
	}

	public void GoToFocus() {
		sendToFocus = true;
	}

	public void GetCaptured(Transform t) {
		captor = t;
	}

	void Collect() {
		UIManager.beansThisPlay += value;
		// Cells still arriving after the level is won or lost don't decide it again.
		if (!UIManager.victory && !GameState.playerStats.focusDead) {
			uiManager.CheckCollectToWinState();
		}
		DespawnBean();
	}

	public void DespawnBean() {
		PoolManager.Instance.DespawnBean();
		gameObject.SetActive(false);
	}
}
