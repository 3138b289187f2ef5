using UnityEngine;

public partial class plane {
	/// <summary>
	/// Walks hitBoxList. A box with isdanger (it touched something that is not a bullet) is a crash at
	/// that box. A box with only ishit took a bullet: that costs one hp, shown on hpbar, and hp 0 is a
	/// crash at that box too.
	/// </summary>
	void IsHitSomeThing(out bool ishit, out Vector3 position) {
		ishit = false;
		position = Vector3.zero;
		for (int i = 0; i < hitBoxList.Length; i++) {
			if (!hitBoxList[i].isdanger && hitBoxList[i].ishit) {
				hitBoxList[i].ishit = false;
				hp--;
				hpbar.SetHp((float)hp / maxhp);
			}
			if (hitBoxList[i].isdanger || hp <= 0) {
				ishit = true;
				position = hitBoxList[i].transform.position;
				return;
			}
		}
	}
}
