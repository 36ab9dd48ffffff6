/*
 * Runs the pause panel that offers health back for coins or an ad, and the revive countdown once
 * health has hit zero. OnClickHealth opens the panel and pauses time, and when health is zero it
 * starts RunTimer. That countdown ends the run unless a button clears timerOn first. The coin, ad
 * and quit buttons each clear timerOn, and OnClickClose unpauses.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class BulletsHealth : MonoBehaviour
{
	public static BulletsHealth instance;
	public GameObject healthPanel;

	public GameObject backButton;
	public GameObject quitButton;

	public Text healthInfoText;

	[Header("Timer")]
	public bool timerOn;
	public Text timerText;

	public int reviveCost=100;
	public float timer = 5f;

	void Awake()
	{
		instance = this;
	}

	void OnEnable()
	{
		healthPanel.SetActive(false);
		timerText.text = string.Empty;
		timerOn = false;
	}

	/// <summary>
	/// Does nothing while the tank is dead, after a win, or while the panel is already open, so
	/// repeated taps never restart the countdown.
	/// </summary>
	public void OnClickHealth()
	{
		if (TankHealth.instance.isDead || InGameObjectives.instance.gameWin)
			return;

		if (healthPanel.activeInHierarchy)
			return;

		UIManager.instance.menuObjects[0].SetActive(true);

		if (TankHealth.instance.currentHealth<=0)
		{
			healthInfoText.text = Localization.reviveTankHealth;
			backButton.SetActive(false);
			quitButton.SetActive(true);

			if(!timerOn)
				StartCoroutine(RunTimer());
		}
		else
		{
			healthInfoText.text = "Regain health";
			backButton.SetActive(true);
			quitButton.SetActive(false);
		}

		// Pauses gameplay. RunTimer reads unscaledDeltaTime, so the countdown still advances at
		// timeScale 0.
		Time.timeScale = 0;
		healthPanel.SetActive(true);
	}

	public void OnClickClose()
    {
		UIManager.instance.menuObjects[0].SetActive(false);
		timerOn = false;
		Time.timeScale = 1;
		healthPanel.SetActive(false);
        AudioManager.instance.buttonClickSound.Play();
    }

	public void OnClickCoinsRevive()
	{
		// Without enough coins only the coins popup appears and the panel stays open, but the
		// lines after this branch still stop the countdown.
		if (SaveManager.Instance.state.coins >= reviveCost)
		{
			SaveManager.Instance.state.coins -= reviveCost;
			SaveManager.Instance.UpdateState();

			TankManager.instance.OnReviveHealth();
			OnClickClose();
		}
		else
		{
			PopupManager.instance.ShowCoinsPopup();
		}

		timerOn = false;
		timerText.text = string.Empty;
        AudioManager.instance.buttonClickSound.Play();
	}

	public void OnClickAdHealth()
	{
		AdManager.instance.HealthAd();
		timerOn=false;
		timerText.text = string.Empty;
        AudioManager.instance.buttonClickSound.Play();
	}

	public void OnHealthAdComplete()
	{
		UIManager.instance.menuObjects[0].SetActive(false);

		TankManager.instance.OnReviveHealth();
		healthPanel.SetActive(false);
	}

	public void OnClickQuit()
	{
		timerOn = false;
		TankHealth.instance.OnDead();
		GameOver.instance.OnQuit();
        AudioManager.instance.buttonClickSound.Play();
	}

	public IEnumerator RunTimer()
	{
		timerOn = true;

		timer = 5f;
		// Format f0 rounds, so 4.6 seconds left shows as 5.
		timerText.text = timer.ToString("f0");

		while (timer > 0 && timerOn)
		{
			timer -= Time.unscaledDeltaTime;
			timerText.text = timer.ToString("f0");

			yield return null;
		}

		// timerOn is still set only if no button cleared it during the countdown, so expiry kills
		// the tank and ends the run.
		if (timerOn)
		{
			TankHealth.instance.OnDead();
			GameOver.instance.OnQuit();
		}
	}

	void OnDisable()
	{
		StopAllCoroutines();
	}
}
