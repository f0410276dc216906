/*
 * Game screen: Init and Enter drive the GameController, and Exit clears the blocks. While the
 * screen is entered, a return from pause raises ApplicationResume.
 */
using UnityEngine;
using Qualetro;

public class SceneGame : SceneBase {
    [SerializeField] private GameController gameController = null;

    // ľ¦Ŕ» łŞ°ˇ´Â ŔĚşĄĆ®ŔÇ şÎŔĎ ¶§ą®żˇ µżŔĎ ŔĚşĄĆ®¸¦ ¸Ţľĺ µÎąř Ăł¸®ÇĎ´Â ąö±×°ˇ ąß»ýÇŃ´Ů.
    // ąöĆ°ŔĚ Ăł¸®µÇ±â Ŕü żáÁö OnApplicationPause Ăł¸®°ˇ ŔĚÂĘ ľŔżˇĽ­ µű¶óżÂ´Ů.
    // ŔĚ·± »óČ˛ŔĚ ąß»ýÇĎÁö ľĘµµ·Ď ľÖ ˝ÇÇŕÇĎ´Â ˝Ă°ŁżˇĽ­şÎĹÍ łŞ°ˇµµ·Ď play»óĹÂ¸¦ ĂĽĹ©ÇŃ´Ů.
    private bool enter = false;

    public override void Init() {
        base.Init();
        gameController.Init();
    }

    public override void Enter() {
        base.Enter();
        // Runs after base.Enter, so it overrides the system setting and keeps the screen awake
        // during play.
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        gameController.Set();
        EventBusSystem.EventBus.Dispatch<GameEventType>(GameEventType.ChangeScene, SceneType.Game);
        // Set last in Enter and cleared in Exit; OnApplicationPause dispatches only while it is
        // true.
        enter = true;
    }

    public override void Exit() {
        base.Exit();
        GameManager.instance.ClearBlocks();
        enter = false;
    }

    private void Update() {
        // Each frame, touch input is turned off while GameManager reports a popup opening.
        TouchChecker.instance.SetActive(!GameManager.instance.IsPopupOpening());
    }

    // Ç˙µĺ ąöĆ° Ć÷ÇÔ ¸đµç żÜşÎŔÇ żµÇâŔ¸·Î ŔŻŔú°ˇ °ÔŔÓŔ¸·Î µąľĆżĂ ¶§ ŔĚşĄĆ®
    void OnApplicationPause(bool _pause) {
        if (enter && !_pause) {
            EventBusSystem.EventBus.Dispatch(GameEventType.ApplicationResume);
        }
    }
}
