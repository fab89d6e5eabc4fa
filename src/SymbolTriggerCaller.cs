using UnityEngine;

/// <summary>
/// On a waypoint: prompts its symbol triggers one after another and moves the camera on after the
/// last one.
/// </summary>
public class SymbolTriggerCaller : MonoBehaviour
{
	[SerializeField] SymbolTrigger[] symbol_triggers;
	int current;

	public void callSymbol()
	{
		current = 0;
		symbol_triggers[current].promptSymbol();
	}

	//from the trigger whose symbol was drawn
	public void Continue()
	{
		current++;
		if (current < symbol_triggers.Length)
		{
			symbol_triggers[current].promptSymbol();
		}
		else
		{
			Camera.main.SendMessage("KeyMove");
		}
	}
}
