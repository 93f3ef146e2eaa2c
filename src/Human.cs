/*
 * A villager that players steer. Entering an area other than IGNORE records it as currArea and
 * adds workForce to the area's total, and leaving undoes both. On each tick, WorkTick harvests
 * workForce times the area's harvestRate into Game's stock and shows an icon.
 */
using UnityEngine;

public class Human : Movable {

	bool selected;
	public bool Selected {
		get { return selected; }
		set {
			selected = value;
			OnSelectedChange();
		}
	}

	public Transform selectedArrow;

	public Area currArea;

	public float workForce = 1;

	protected override void Start () {
		base.Start();

		OnSelectedChange();
	}

	bool InRitual => currArea != null && currArea.name == "ritual";

	public void UpdateDance () {

		// Called on ritual enter and exit and on every bonfire change, so the human dances only
		// inside the ritual while the fire burns.
		anim.SetBool("Dancing", InRitual && Game.instance.ritualArea.BonfireOn);
	}

	public override void OnEnterArea (Area area) {

		// IGNORE areas are skipped on both enter and exit, so the area totals stay balanced.
		if (area.resource == "IGNORE")
			return;

		currArea = area;
		area.totalWorkForce += workForce;

		if (area.name == "ritual")
			UpdateDance();
		if (area.name == "goats") {
			Game.PlaySfx("goats");
		}
		   else if (area.name == "well") {
			Game.PlaySfx("well");
		}
		else if (area.name == "wheat") {
			Game.PlaySfx("wheat");
		}

	}

	public override void OnExitArea (Area area) {

		if (area.resource == "IGNORE")
			return;

		currArea = null;
		area.totalWorkForce -= workForce; 

		if (area.name == "ritual")
			UpdateDance();
	}

	public void OnSelectedChange () {

		selectedArrow.gameObject.SetActive(selected);
	}

	public void WorkTick () {

		if (currArea == null || !currArea.HasResources)
			return;

		var amount = workForce * currArea.harvestRate;

		Game.instance.Harvest(currArea.resource, amount);
		// Example: workForce 1 with harvestRate 3 yields 3, which shows the large icon.
		icon.Show(currArea.resource, amount >= 3);
	}
}
