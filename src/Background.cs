/*
 * Shows the scenery for the selected tank: on Start, the backdrop, ground and three elevation
 * images each take the sprite at the saved tankSelected index of their own array.
 */
using UnityEngine;
using UnityEngine.UI;

public class Background : MonoBehaviour
{
	public static Background instance;

	public Image bgImage;
	public Sprite[] bgSprites;

	public Image ground;
	public Sprite[] groundSprites;
	public Image elevation1;
	public Sprite[] elevation1Sprites;
	public Image elevation2;
	public Sprite[] elevation2Sprites;
	public Image elevation3;
	public Sprite[] elevation3Sprites;

	void Awake()
	{
		instance = this;
	}

	void Start()
	{
		SetBackground();
	}

	/// <summary>
	/// Every one of the five sprite arrays needs an entry at index tankSelected. Being public, this
	/// can be called again to refresh the images after the selection changes.
	/// </summary>
	public void SetBackground()
	{
		bgImage.sprite = bgSprites[SaveManager.Instance.state.tankSelected];

		ground.sprite = groundSprites[SaveManager.Instance.state.tankSelected];
		elevation1.sprite = elevation1Sprites[SaveManager.Instance.state.tankSelected];
		elevation2.sprite = elevation2Sprites[SaveManager.Instance.state.tankSelected];
		elevation3.sprite = elevation3Sprites[SaveManager.Instance.state.tankSelected];
	}
}
