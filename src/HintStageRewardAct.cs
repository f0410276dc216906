/*
 * Stores the reward in UserStorage.Hint at once while counting the label up from the old total,
 * blocking input until the count ends.
 */
using UnityEngine;

public class HintStageRewardAct : MonoBehaviour {
	[SerializeField] private NumberPlusActor hintNumActor;

	
	// Public Methods.
	public void Play(int _rewardNum) {
		GameManager.instance.OpenBlock();
		hintNumActor.Init(UserStorage.Hint);
		UserStorage.Hint += _rewardNum;
		hintNumActor.Plus(_rewardNum, () => {
			GameManager.instance.CloseBlock();
		});
	}
}
