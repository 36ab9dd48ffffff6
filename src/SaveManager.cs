/*
 * Keeps the whole player state as one XML string in PlayerPrefs under the key "pt". SaveHelper's
 * generic extensions turn any XmlSerializer-compatible object into XML and back. SaveManager keeps
 * the first instance alive across scenes and loads state in Awake. UpdateState writes the state,
 * reads it back, then tells other singletons to refresh their values.
 */
using System;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using System.IO;
using UnityEngine;

public static class SaveHelper
{
    public static string Serialize<T>(this T toSerialize)
    {
        //Seri Forma hazırlaıyor
        XmlSerializer xmlSerializer = new XmlSerializer(typeof(T));
        StringWriter textWriter = new StringWriter();
         
        xmlSerializer.Serialize(textWriter, toSerialize);
        //String hali aşağıya gönderiyor
        return textWriter.ToString();
    }


    public static T Deserialize<T>(this string toDeserialize)
    {
        XmlSerializer xmlSerializer = new XmlSerializer(typeof(T));
        StringReader textReader = new StringReader(toDeserialize);

        XmlReaderSettings readerSettings = new XmlReaderSettings();
        // A document containing a DOCTYPE throws instead of being processed.
        readerSettings.DtdProcessing = DtdProcessing.Prohibit;
        // With no resolver, no external resources are fetched while reading.
        readerSettings.XmlResolver = null;

        using (XmlReader xmlReader = XmlReader.Create(textReader, readerSettings))
        {
            return (T)xmlSerializer.Deserialize(xmlReader);
        }
    }



}


public class SaveManager : MonoBehaviour {

    public static SaveManager Instance { get; set; }
    public SaveState state;


    void Awake()
    {
        // The first copy persists through scene loads; any later copy destroys its own object.
        if (Instance == null)
        {
            Instance = this;
            DontDestroyOnLoad(gameObject);
        }
        else
        {
            Destroy(gameObject);
        }
        Load();
        
    }
    void Start()
    {
        Application.targetFrameRate = 60;
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.D))
        {
            Reset();
        }

        if (Input.GetKeyDown(KeyCode.I))
        {
            // Each key press goes through UpdateState, so the change is stored and shown at once.
            state.playerLevel += 1;

            UpdateState();
        }

        if (Input.GetKeyDown(KeyCode.C))
        {
            state.coins += 1000;

            UpdateState();
        }
    }

    public void Save()
    {
        PlayerPrefs.SetString("pt", state.Serialize());
    }
    public void Load()
    {
        if (PlayerPrefs.HasKey("pt"))
        {
            // Replaces the whole state object; a malformed stored string throws from Deserialize.
            state = PlayerPrefs.GetString("pt").Deserialize<SaveState>();
        }
        else
        {
            // With no saved key, the values come from SaveState's field initializers.
            state = new SaveState();
        }
        
  
    }

    public void UpdateState()
    {
        Save();
        // Reading back right after writing leaves state as a copy freshly parsed from storage.
        Load();

        // These singletons must already exist, or this line and the ones after it fail.
        SetPlayerValues.instance.UpdateValues();
        TankManager.instance.SetValues();
        ShopManager.instance.SetValues();
        Background.instance.SetBackground();
    }

    public void Reset()
    {
        // Reset only clears storage and memory; other managers keep their old values until the
        // next UpdateState.
        if (PlayerPrefs.HasKey("pt"))
        {
            PlayerPrefs.DeleteKey("pt");
        }
        state = new SaveState();
    }
}



[Serializable]
public class SaveState
{
    public int playerLevel = 1;
    public int coins;
    public int careerHighscore;

    /// <summary>
    /// Five tanks, and only the first is unlocked at the start; tankUpgradeLev also holds five
    /// entries.
    /// </summary>
    public bool[] tankUnlocked = new bool[] { true, false, false, false, false };
    public int[] tankUpgradeLev = new int[5];
    public int tankSelected;

    public int platformLevel;

    //Power Ups
    public float firerate = 0.15f;   
    public float health = 50f;
    public int bullets = 50;
    public int spikesCount = 5;

    public int shieldCount = 5;
    public float shieldTime = 5f;
    public int shieldTimeUpLev;


    //Music Sound
    public bool soundOn = true;

  
    //Google machine
    public bool googleSignIn = true;

    //Ad and IAP Disable
    public bool removeAds;

    //Tutorial
    public bool shieldTutorial;
    public bool spikesTutorial;
    public bool healthTutorial;

}
