using UnityEngine;

/// <summary>
/// Turns the lifetime meters into a level. Step i of the table is 1000 * (i + 1) meters, so level 1
/// comes at 1000 meters, level 2 at 2000, and the last level, 40, at 40000.
/// </summary>
public static class ProgController {

	public static int nextProgression;
	public static int currentProgression;

	// Table size, the game's 40 levels; numberOfGameLevels may still be 0 on the first call.
	const int LEVELS = 40;

	// Lifetime meters needed for step i (i = 0..39).
	static int step(int i){
		return 1000 * (i + 1);
	}

	/// <summary>
	/// The level is the number of steps reached. For example, 2500 meters gives level 2, current
	/// 2000 and next 3000.
	/// </summary>
	public static void CheckProgresionAndLevel(){
		int lvl = 0;
		while (lvl < LEVELS && globales.totalLifeMeters >= step(lvl)){
			lvl++;
		}
		globales.level = lvl;

		if (lvl == 0){
			currentProgression = 0;
		}
		else{
			currentProgression = step(lvl - 1);
		}

		// At the last level there is no next step, so no further level-up fires.
		if (lvl < LEVELS){
			nextProgression = step(lvl);
		}
		else{
			nextProgression = int.MaxValue;
		}
	}

	/// <summary>
	/// The stage follows the level, kept within 0 and numberOfGameLevels - 1.
	/// </summary>
	public static void WarmChallengeCheck(){
		int index = globales.level;
		if (index > globales.numberOfGameLevels - 1){
			index = globales.numberOfGameLevels - 1;
		}
		if (index < 0){
			index = 0;
		}
		globales.currentChallengeIndex = index;
	}
}
