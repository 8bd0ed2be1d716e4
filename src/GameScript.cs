using UnityEngine;

public class GameScript : MonoBehaviour
{
	/// <summary>
	/// How many cards one draw from the stock turns over; GamePrefs keeps it in step with the saved
	/// setting.
	/// </summary>
	public int CardsToDraw { get; set; }
}
