/*
 * Runs a bundle that creates a hidden centre pellet as its child in Awake. When pooled, the bundle
 * hides itself on its first Start unless startsActive is set. On later enables it shows the pellet
 * and rotates the whole bundle so its local up points at the focus.
 */
using UnityEngine;

public class BulletBundle : MonoBehaviour {

  public bool startsActive = false;
  public GameObject pelletPrefab;
  public ShotgunPellet[] pelletArray;
  public Vector3 [] startingPosArray;
  private GameObject centerPellet;
  private Vector2 startPoint;
  private Vector2 endPoint;
  private float angle;
  private Quaternion rotation;
  private bool firstLoad = true;

  void Awake () {
    centerPellet = Instantiate (pelletPrefab);
    centerPellet.SetActive (false);
    centerPellet.transform.parent = gameObject.transform;
    // Placed at the bundle's position, so turning the bundle turns the pellet with it.
    centerPellet.transform.position = transform.position;
    centerPellet.name = "Pellet0";
  }

  void OnEnable () {
    if (!firstLoad || startsActive) {
      centerPellet.SetActive (true);
      FaceFocus ();
    }
  }

  void Start () {
    // With startsActive set, firstLoad stays true, but OnEnable still passes because it also
    // checks startsActive.
    if (firstLoad && !startsActive) {
      firstLoad = false;
      gameObject.SetActive (false);
    }
  }

  void FaceFocus () {
    startPoint = transform.position;
    endPoint = Focus.focusPos;
    // The same -90 offset as Bullet, so local up faces the focus.
    angle = Mathf.Atan2 (endPoint.y - startPoint.y, endPoint.x - startPoint.x) * Mathf.Rad2Deg - 90;
    rotation = Quaternion.Euler (0.0f, 0.0f, angle);
    transform.rotation = rotation;
  }
}
