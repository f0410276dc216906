/*
 * Shows the current level and initializes the stage list; as a plain MonoBehaviour, it does
 * nothing until a caller runs Init.
 */
using UnityEngine;

public class PanelSelectStage : MonoBehaviour
{
	//-- Editor Property
	[SerializeField]
	private UILabel lblLevel = null;
	[SerializeField]
	private StageScrollView stageScrollView = null;

	public void Init()
	{
		lblLevel.text = GlobalData.CurLevel.ToString();
		stageScrollView.Init();
	}
}
