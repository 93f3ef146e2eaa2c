/*
 * A trigger region that passes each entering or leaving collider to its Movable and then calls the
 * overridable OnWorkForceChanged hook. The area named goat-center also publishes its position for
 * Goat.
 */
using UnityEngine;

public class Area : MonoBehaviour {

	public string resource;
	public float harvestRate;

	public new string name;

	[HideInInspector]
	public float totalWorkForce;

	/// <summary>
	/// A null or empty resource means the area yields nothing on a work tick.
	/// </summary>
	public bool HasResources => resource != null && resource.Length > 0;

	protected virtual void Start () {

		if (name == "goat-center")
			Goat.goatCenter = transform.position;
	}

	void OnTriggerEnter2D (Collider2D other) {

		other.GetComponent<Movable>().OnEnterArea(this);

		OnWorkForceChanged();
	}

	void OnTriggerExit2D (Collider2D other) {

		other.GetComponent<Movable>().OnExitArea(this);

		OnWorkForceChanged();
	}

	public virtual  void OnWorkForceChanged () {}
}
