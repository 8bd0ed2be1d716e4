using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The settings screen: its toggles, and the images that show the chosen card back, table, card
/// frame and card front. Numbers count from 1, as GamePrefs saves them.
/// </summary>
public class GUIController : MonoBehaviour
{
	[SerializeField] Toggle vegasToggle;
	[SerializeField] Toggle rightHandToggle;
	[SerializeField] Toggle[] cardBackToggleList;
	[SerializeField] Toggle[] tableImageToggleList;
	[SerializeField] Toggle[] cardFrontToggleList;

	[SerializeField] Image cardBackImage;
	[SerializeField] Image tableImage;
	[SerializeField] Image cardFrameImage;
	[SerializeField] Image cardFrontImage;

	[SerializeField] Sprite[] cardBacks;
	[SerializeField] Sprite[] tableImages;
	[SerializeField] Sprite[] cardFrames;
	[SerializeField] Sprite[] cardFronts;

	public void vegasToggles(bool isOn)
	{
		vegasToggle.isOn = isOn;
	}

	public void rightHandToggles(bool isOn)
	{
		rightHandToggle.isOn = isOn;
	}

	public void cardBackToggles(int number)
	{
		selectToggle(cardBackToggleList, number);
	}

	public void tableImageToggles(int number)
	{
		selectToggle(tableImageToggleList, number);
	}

	public void cardFrontToggles(int number)
	{
		selectToggle(cardFrontToggleList, number);
	}

	public void setCardBack(int number)
	{
		cardBackImage.sprite = cardBacks[number - 1];
	}

	public void setTableImage(int number)
	{
		tableImage.sprite = tableImages[number - 1];
	}

	public void setCardFrame(int number)
	{
		cardFrameImage.sprite = cardFrames[number - 1];
	}

	public void setCardFront(int number)
	{
		cardFrontImage.sprite = cardFronts[number - 1];
	}

	/// <summary>
	/// Switches on the number-th toggle of the list and the others off.
	/// </summary>
	void selectToggle(Toggle[] toggles, int number)
	{
		for (int i = 0; i < toggles.Length; i++)
		{
			toggles[i].isOn = i == number - 1;
		}
	}
}
