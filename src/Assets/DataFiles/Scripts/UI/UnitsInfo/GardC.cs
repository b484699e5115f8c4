/*
 * Computes a guard's next state on each GoRule call: the unit never moves, and on every second
 * call it faces the opposite way. A private flag alternates between calls and toggles TurnTag.Pos
 * so it is active when the next call will turn.
 */
using UnityEngine;

public class GardC : Gard
{
	/// <summary>
	/// Starts false, so the first call keeps the direction and the second reverses it.
	/// </summary>
	private bool turnBack;

	public override UnitsData GoRule ()
	{
		int x = DataManager.instant.currentUnitsData [this].x;
		int y = DataManager.instant.currentUnitsData [this].y;
		int direction = DataManager.instant.currentUnitsData [this].direction;
		int type = DataManager.instant.currentUnitsData [this].type;
		int level = DataManager.instant.currentUnitsData [this].level;
		int isUpdate = DataManager.instant.currentUnitsData [this].isUpdate;
		int isRest = DataManager.instant.currentUnitsData [this].isRest;
		int useSkin = DataManager.instant.currentUnitsData [this].useSkin;

		int newX, newY, newDir;

		newDir = direction;

		// Opposites pair 0↔2 and 1↔3, e.g. facing 1 with the flag set yields 3.
		if (turnBack) {
			switch (direction) {
			case 0:
				newDir = 2;
				break;
			case 1:
				newDir = 3;
				break;
			case 2:
				newDir = 0;
				break;
			case 3:
				newDir = 1;
				break;
			default:
				newDir = direction;
				break;
			}
		}
		turnBack = !turnBack;
		TurnTag.Pos.SetActive (turnBack);

		newX = x;
		newY = y;

		UnitsData unitsD = new UnitsData ();
		// Only the direction can differ from the current entry; onlyId is carried over unchanged.
		unitsD.Init (newX, newY, newDir, type, level, isUpdate, isRest, DataManager.instant.currentUnitsData [this].onlyId, useSkin, false);
		return unitsD;
	}
}
