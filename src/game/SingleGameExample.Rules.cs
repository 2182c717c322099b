using System.Collections;
using data;

namespace game {
	/// <summary>The level's punish and star rules (levelHash "punish" and "grade").</summary>
	public partial class SingleGameExample {
		/// <summary>A shot-count punish rule (IMMIT_TYPE.HIT_NUM) gives the shots the level allows.</summary>
		private void punishJudgeDetails() {
			if (!levelHash.ContainsKey("punish")) return;
			NoSortHashTable hash = (NoSortHashTable)levelHash["punish"];
			foreach (object key in hash.Keys) {
				PunishHitRuleData hitRule = hash[key] as PunishHitRuleData;
				if (hitRule != null) maxCue = hitRule.hitNum;
			}
		}

		/// <summary>
		/// Stars by the grade rule of kind starKind (START_TYPE): TIME judges the seconds taken,
		/// GAN_SHU the shots; 0 when the level has no such rule.
		/// </summary>
		private int numStarJudgeDetails(int starKind) {
			NoSortHashTable hash = (NoSortHashTable)levelHash["grade"];
			foreach (object key in hash.Keys) {
				GradeBaseRuleData gradeRule = (GradeBaseRuleData)hash[key];
				if (gradeRule.id == starKind) {
					int num = starKind == (int)EnumManager.START_TYPE.TIME ? timeTmpOther : GameStateControl.rodTimes;
					return gradeRule.judgeStar(num, starKind);
				}
			}
			return 0;
		}
	}
}
