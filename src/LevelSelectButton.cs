/*
 * Level-selection button that shows the cleared and total stage counts, or a lock when the level's
 * value exceeds UserStorage.OpenLevel. Init must run before Set so the level is known. A click
 * opens the lock-info popup or goes to stage selection, according to the lock computed at the last
 * Set.
 */
using UnityEngine;

public class LevelSelectButton : MonoBehaviour {
	[SerializeField] private UIButton btn;
	[SerializeField] private UILabel lblStage;
	[SerializeField] private GameObject lockObj;
	[SerializeField] private UISprite imgLevel;

	private Qualetro.Level level = Qualetro.Level.none;
	private bool isLock = false;


	// Public Methods.
	public void Init(Qualetro.Level _level) {
		level = _level;

		EventDelegate.Set(btn.onClick, OnClickBtn);
	}

	public void Set(int _clearedStageNum, int _stageNum) {
		lblStage.text = string.Format("{0}/{1}", _clearedStageNum, _stageNum);

		SetLockInfo();
	}



	private void SetLockInfo() {
		// For example, OpenLevel 2 locks the level with value 3 but not the one with value 2.
		isLock = UserStorage.OpenLevel < ((int)level);
		lockObj.SetActive(isLock);
		lblStage.gameObject.SetActive(!isLock);
	}
	
	private void OnClickBtn() {
		if (isLock) {
			PanelLockLevelInfo popup = GameManager.instance.OpenPopup(Qualetro.PopupType.lockLevelInfo) as PanelLockLevelInfo;
			popup.Set(level);
		}
		else {
			GameManager.instance.ChangeToSelectStage(level);
		}
	}
}
