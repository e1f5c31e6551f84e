/*
 * Sets ComboManager's IsCombo while a collider with this trigger's side tag is inside, and clears
 * it when that collider leaves.
 */
using UnityEngine;

public class ComboTrigger : MonoBehaviour
{
	public TriggerType triggerType;

	private string comboTriggerName;
	
	void Awake()
	{
		// Only Front and Back get a tag name; any other TriggerType leaves comboTriggerName unset.
		switch (triggerType)
		{
			case TriggerType.Front:
				comboTriggerName = "ComboTrigger_Front";
				break;
			case TriggerType.Back:
				comboTriggerName = "ComboTrigger_Back";
				break;
		}
	}

    /// <summary>
    /// OnCombo - ComboManager.cs 에게 Combo 상태를 알려줌 중요!, leaveCombo - 콤보 끊기 체크
    /// </summary>
    /// <param name="other"></param>
	void OnTriggerEnter(Collider other)
	{
		if (other.CompareTag(comboTriggerName))
		{
            // During Play, an active boost blocks raising IsCombo, but exit still clears it.
            if (PlayManager.instance.mainState == MainState.Play && ComboManager.instance.state == BoostState.On) return;

			ComboManager.instance.IsCombo = true;
		}
	}

	void OnTriggerExit(Collider other)
	{
		if (other.CompareTag(comboTriggerName))
		{
			ComboManager.instance.IsCombo = false;
		}
	}
}
