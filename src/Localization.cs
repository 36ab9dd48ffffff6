/*
 * Supplies the game's on-screen text in English, Korean, Chinese or Russian. It fills a large set
 * of public static string fields, the entries of Tips.instance.tipStrings and the title image
 * sprite. One frame after the component starts, English writes the defaults. Korean, Chinese and
 * Russian then each test Application.systemLanguage and, only on a match, overwrite the same
 * fields with their own text and pick their own title sprite. Other code reads the text either
 * straight from the static fields or through GetString on the static instance, which maps a
 * StaticTextKey to one field.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The component has to sit in a scene with titleImg and titleSprites assigned, and with a Tips
/// object reachable through Tips.instance by the time Start resumes. If any of these is missing,
/// the language methods throw partway through.
/// </summary>
public class Localization : MonoBehaviour {

    /// <summary>
    /// Awake sets this to the most recently awakened Localization, replacing any earlier one.
    /// GetString is an instance method, so callers reach it through this field, while the text
    /// fields themselves are static and need no instance.
    /// </summary>
    public static Localization instance; 
    
    /// <summary>
    /// The sprite of this Image is swapped to the title art of the chosen language. It is assigned
    /// before any text in each language method, so a missing Image stops that method before it
    /// writes a single string.
    /// </summary>
    public Image titleImg;
    /// <summary>
    /// Indexed by language: 0 English, 1 Korean, 2 Chinese, 3 Russian. The array needs four entries
    /// for every language to work. With only two entries, a Russian device runs English fully and
    /// then throws at index 3, so the English text and title stay.
    /// </summary>
    public Sprite[] titleSprites;


    /// <summary>
    /// All of these are static, so they start as null and keep whatever a language method last
    /// wrote, even when a new Localization replaces the old one. Several of them, such as
    /// objectives, paused and gameOver, have no case in GetString and can only be read directly.
    /// </summary>
    public static string level;
    public static string highscore;
    public static string coins;
    public static string options;
    public static string sound;
    public static string rateUs;
    public static string contactUs;
    public static string objectives;
    public static string freePlay;
    public static string paused;
    public static string gameOver;
    public static string levelUp;
    public static string tutorial;
    public static string spikes;
    public static string shield;
    public static string time;
    public static string score;
    public static string wave;
    public static string parafoxers;
    public static string helicopters;
    public static string spikesKill;
    public static string bombs;
    public static string planes;
    public static string kill;
    public static string surviveFor;
    public static string seconds;
    public static string destroy;
    public static string parafoxersUsingSpikes;
    public static string reachTotalScoreOf;
    public static string planeBombs;
    public static string bomb;
    public static string plane;
    public static string planeBomb;

    /// <summary>
    /// GetString returns this field for the key StaticTextKey.continu.
    /// </summary>
    public static string continu;
    public static string extralife;
    public static string reviveTankHealth;
    public static string watchAd;
    public static string skip;
    public static string newPowerupUnlocked;
    public static string newUpgradeUnlocked;
    public static string newTankUnlocked;
    public static string tank;
    public static string tankUpgrade;
    public static string platform;
    public static string newOpponentUnlocked;
    public static string combatBomber;
    public static string buy;
    public static string upgrade;
    public static string bonusCoins;
    public static string useSpikesPowerupToDestroyTheParafoxersWhoTryClimbingUpToYourPlatform;
    public static string useShieldToSafeguardYourTankFromIncomingFire;
    public static string buyYourselfANewTankWithHigherFirerateAndMoreHealth;
    public static string upgradeYourTankToIncreaseItsFirerateAndOverallHealth;
    public static string increaseTheHeightOfYourTankPlatform;
    public static string bewareOfTheseFighterJetsWhoWillTryToDestryYou;
    public static string previousUpgradeTierNotBoughtBuyItFirstFromShop;
    public static string unlocksAtLevel;
    public static string fullyUpgraded;
    public static string firerate;
    public static string health;
    public static string youDontHaveEnoughCoins;
    public static string cancel;
    public static string okay;
    public static string noAdAvailable;
    public static string tankHealthIsRevived;
    public static string contactingGooglePlaystore;
    public static string contactingITunesServer;
    public static string unableToConnect;
    public static string noads;
    public static string restorePurchases;
    public static string watchAdForFreeCoins;
    public static string inappPurchase;
    public static string milliSec;
    public static string ufo;
    public static string ufoInfo;
    public static string upgradeYourShieldPowerForItToLast;
    public static string notBoughtBuyItFirstFromShop;
    public static string congratulations;
    public static string gameCompleted;
    public static string gameCompleteInfo;
    public static string tip;
    public static string coinRewardInfo;
    public static string newtank;
    public static string removeAllAds;
    public static string restore;
    public static string combo;
    public static string tapToShoot;
    public static string shootTheParafoxersBeforeTheyLand;
    public static string platformHeight;


    /// <summary>
    /// In Korean, Chinese and Russian the singular and plural fields get identical text, so only
    /// the English strings tell them apart.
    /// </summary>
    public static string helicarrier;
    public static string helicarriers;
    public static string onlyNoAdsWillBeRestored;

    /// <summary>
    /// These three short lines are reached through GetString with keys of the same names.
    /// </summary>
    public static string healthInGameTutorial;
    public static string spikesInGameTutorial;
    public static string shieldInGameTutorial;

    /// <summary>
    /// Awake runs before any Start in the scene, so instance is usable by other scripts' Start
    /// methods. The text fields, however, are not filled until one frame later.
    /// </summary>
    void Awake(){
        instance = this;
    }

    /// <summary>
    /// Unity runs an IEnumerator Start as a coroutine. This lets it wait before writing any text,
    /// and the order of the calls after the wait decides which language wins.
    /// </summary>
    IEnumerator Start () {

        // The coroutine resumes on the next frame. Until then the static strings still hold their
        // previous values, which are null on a fresh launch, so anything that reads them during
        // the first frame sees no text.
        yield return null;
        // English runs unconditionally and lays down the baseline for every field, every tip entry
        // and the title sprite. It must come first, because the later methods only overwrite it.
        English();
        // Each of these three returns at once unless the device language matches it, and their
        // tests cover different languages, so at most one of them changes anything. Any field that
        // method leaves unset keeps its English text.
        Korean();
        Chinese();
        Russian();

    }

    /// <summary>
    /// Switches on the key and returns the current value of the matching static field. The result
    /// therefore follows whichever language ran last. A key with no case falls through to
    /// string.Empty, while a listed key whose field was never set returns null, for example a call
    /// made before Start resumes.
    /// </summary>
    public string GetString(StaticTextKey s) {
        switch(s) {

            case StaticTextKey.level:
                return level;

            case StaticTextKey.highscore:
                return highscore;

            case StaticTextKey.coins:
                return coins;

            case StaticTextKey.options:
                return options;

            case StaticTextKey.sound:
                return sound;

            case StaticTextKey.rateUs:
                return rateUs;

            case StaticTextKey.contactUs:
                return contactUs;
                
            case StaticTextKey.tutorial:
                return tutorial;

            case StaticTextKey.spikes:
                return spikes;

            case StaticTextKey.shield:
                return shield;

            case StaticTextKey.time:
                return time;

            case StaticTextKey.score:
                return score;
                                                                  
            case StaticTextKey.continu:
                return continu;

            case StaticTextKey.reviveTankHealth:
                return reviveTankHealth;

            case StaticTextKey.watchAd:
                return watchAd;

            case StaticTextKey.skip:
                return skip;

            case StaticTextKey.buy:
                return buy;

            case StaticTextKey.upgrade:
                return upgrade;

            case StaticTextKey.bonusCoins:
                return bonusCoins;

            case StaticTextKey.firerate:
                return firerate;

            case StaticTextKey.health:
                return health;

            case StaticTextKey.youDontHaveEnoughCoins:
                return youDontHaveEnoughCoins;

            // The case label and the field name differ here and in a few other cases below. When
            // adding or renaming a key, match it by the case label and the field it returns, not
            // by spelling.
            case StaticTextKey.cancle:
                return cancel;

            case StaticTextKey.okay:
                return okay;

            case StaticTextKey.noads:
                return noads;

            case StaticTextKey.restorePurchases:
                return restorePurchases;

            case StaticTextKey.watchAdForFreeCoins:
                return watchAdForFreeCoins;

            case StaticTextKey.inappPurchase:
                return inappPurchase;

            case StaticTextKey.milliSec:
                return milliSec;

            // The key extraLife maps to the field extralife, which differs only in letter case.
            case StaticTextKey.extraLife:
                return extralife;

            case StaticTextKey.tip:
                return tip;

            case StaticTextKey.removeAllAds:
                return removeAllAds;

            case StaticTextKey.restore:
                return restore;

            case StaticTextKey.combo:
                return combo;

            case StaticTextKey.tapToShoot:
                return tapToShoot;

            // The key omits "The" that the field name carries; both still refer to the same text.
            case StaticTextKey.shootParafoxersBeforeTheyLand:
                return shootTheParafoxersBeforeTheyLand;

            case StaticTextKey.platformHeight:
                return platformHeight;

            case StaticTextKey.onlyNoAdsWillBeRestored:
                return onlyNoAdsWillBeRestored;

            case StaticTextKey.healthInGameTutorial:
                return healthInGameTutorial;

            case StaticTextKey.spikesInGameTutorial:
                return spikesInGameTutorial;

            case StaticTextKey.shieldInGameTutorial:
                return shieldInGameTutorial;

        }

        // This is reached only for StaticTextKey values without a case, which yield an empty
        // string rather than null.
        return string.Empty;

    }

    /// <summary>
    /// Public, so calling it again later resets every field, every tip and the title sprite to
    /// English. That undoes any language chosen at start, because nothing re-runs the other
    /// language methods afterwards.
    /// </summary>
    public void English() {

        // Index 0 is the English title art. This line runs before any text is assigned, so a null
        // titleImg or an empty titleSprites array leaves every field unwritten.
        titleImg.sprite = titleSprites [0];

		// The tip label goes first, followed by the 21 tip entries, indices 0 to 20. Tips.instance
		// must already exist and its tipStrings array must hold at least 21 slots, or this method
		// throws partway through.
		tip = "TIP";
		Tips.instance.tipStrings [0] = "Shoot the Parafoxers before they land on the ground";
		Tips.instance.tipStrings [1] = "Complete Objectives in each level to progress higher";
		Tips.instance.tipStrings [2] = "Upgrade your Tank from the Shop";
		Tips.instance.tipStrings [3] = "Use Spikes to prevent Parafoxers from climbing up the platform";
		Tips.instance.tipStrings [4] = "Use Shield to safeguard your Tank from incoming fire";
		Tips.instance.tipStrings [5] = "Upgrade the height of the Tank's Platform to help you survive longer";
		// Numbers such as 30 levels, 5 power-ups, +100 score and 50 health points are literal
		// text, not read from any setting. Changing them means editing the matching tip in all
		// four language methods.
		Tips.instance.tipStrings [6] = "Total of 30 Levels with increasing difficulty and varying opponents";
		Tips.instance.tipStrings [7] = "Increase your Firerate by upgrading the Tank";
		Tips.instance.tipStrings [8] = "Increase your Health capacity by upgrading the Tank";
		Tips.instance.tipStrings [9] = "Your Health is automatically re-filled at the beginning of every game";
		Tips.instance.tipStrings [10] = "You can use a maximum of 5 Spikes / Shield Power-ups during a single game";
		Tips.instance.tipStrings [11] = "On completion of each game you are awarded Coins based on your score";
		Tips.instance.tipStrings [12] = "You are awarded a higher score if you hit the Parafoxer instead of the Parachute";
		Tips.instance.tipStrings [13] = "Get +100 Score by shooting down the Bomb";
		Tips.instance.tipStrings [14] = "Unlock the Freeplay mode once you complete all levels in Career mode";
		Tips.instance.tipStrings [15] = "Post your Highscore to the Online Leaderboard and compete with your friends";
		Tips.instance.tipStrings [16] = "All Objectives of the level is shown on the left side of the screen";
		Tips.instance.tipStrings [17] = "A Bomb hitting your tank reduces your health by 50 points";
		Tips.instance.tipStrings [18] = "Upgrade your Shield from the Shop to increase it's time duration";
		Tips.instance.tipStrings [19] = "Upgrade your Tank to help you fire more bullets per second";
		Tips.instance.tipStrings [20] = "Get a higher Combo by continuously shooting Parafoxers without a miss hit";

        // Menu and HUD labels in English are upper case. The sentence-style messages further down
        // keep mixed case.
        level = "LEVEL";
        highscore = "HIGH SCORE";
        coins = "COINS";
        options = "OPTIONS";
        sound = "SOUND";
        rateUs = "RATE US";
        contactUs = "CONTACT US";
        objectives = "OBJECTIVES";
        freePlay = "FREE PLAY";
        paused = "PAUSED";
        gameOver = "GAME OVER";
        levelUp = "LEVEL UP";
        tutorial = "TUTORIAL";
        spikes = "SPIKES";
        shield = "SHIELD";
        time = "TIME";
        score = "SCORE";
        wave = "WAVE";
        parafoxers = "PARAFOXERS";
        helicopters = "HELICOPTERS";
        spikesKill = "SPIKES KILL";
        bombs = "BOMBS";
        planes = "PLANES";
        kill = "KILL";
        surviveFor = "SURVIVE FOR";
        seconds = "SECONDS";
        destroy = "DESTROY";
        parafoxersUsingSpikes = "PARAFOXERS USING SPIKES";
        reachTotalScoreOf = "REACH TOTAL SCORE OF";
        planeBombs = "PLANE BOMBS";
        plane = "Plane";
        planeBomb= "Plane Bomb";
		bomb = "Bomb";
        continu = "CONTINUE";
        extralife = "EXTRA LIFE";
        // The \n breaks are part of the text and set where the message wraps. Each language places
        // its own breaks, and some translations have none.
        reviveTankHealth = "REVIVE TANK HEALTH TO CONTINUE.\nYOU CAN WATCH AN AD OR \nUSE COINS TO CONTINUE";
        watchAd = "WATCH AD";
        skip = "NO THANKS";
        newPowerupUnlocked = "NEW POWER-UP UNLOCKED";
        newUpgradeUnlocked = "NEW UPGRADE UNLOCKED IN THE SHOP";
        newTankUnlocked = "NEW TANK UNLOCKED IN THE SHOP";
        tank = "TANK";
        tankUpgrade = "TANK UPGRADE";
        platform = "PLATFORM";
        newOpponentUnlocked = "NEW OPPONENT UNLOCKED";
        combatBomber = "COMBAT BOMBER";
        buy = "BUY";
        upgrade = "UPGRADE";
        bonusCoins = "BONUS COINS";
        // These long tutorial and shop lines are stored under fields named after their English
        // wording. A field name does not change when its translation differs from that wording.
        useSpikesPowerupToDestroyTheParafoxersWhoTryClimbingUpToYourPlatform = "Use Spikes Power-up to destroy the Parafoxers who try climbing up to your Platform";
        useShieldToSafeguardYourTankFromIncomingFire = "Use Shield to safeguard your tank from incoming fire";
        buyYourselfANewTankWithHigherFirerateAndMoreHealth = "Buy yourself a New Tank with higher firerate and more health";
        upgradeYourTankToIncreaseItsFirerateAndOverallHealth = "Upgrade your Tank to increase it's fire rate and overall health";
        bewareOfTheseFighterJetsWhoWillTryToDestryYou = "Beware of these Fighter Jets who will drop Bombs at you!";
        increaseTheHeightOfYourTankPlatform = "Increase the height of your tank platform";
        previousUpgradeTierNotBoughtBuyItFirstFromShop = "Previous upgrade tier not bought! buy it first from shop?";
        unlocksAtLevel = "UNLOCKS AT LEVEL";
        fullyUpgraded = "FULLY UPGRADED";
        firerate = "FIRERATE";
        health = "HEALTH";
        youDontHaveEnoughCoins = "You do not have enough Coins to buy this.\nPlease buy some coins and try again.";
        cancel = "CANCEL";
        okay = "OKAY";
        noAdAvailable = "No Ad currently Available.\nPlease try again later.";
        tankHealthIsRevived = "Your Tank Health is revived!\nYou can now continue playing...";
        contactingGooglePlaystore = "Contacting Google PlayStore...";
        contactingITunesServer = "Contacting iTunes Server...";
        unableToConnect = "Unable to Connect.\nPlease check your internet connection";
        noads = "NO ADS";
        watchAdForFreeCoins = "Watch Ad For Free Coins";
        restorePurchases = "Restore Your Purchase";
        inappPurchase = "Buy any of the above Coin Packs";
        milliSec = "(Milli Sec.)";
        ufo = "FOX HELICARRIER";
        ufoInfo = "Parafoxers will keep dropping from the helicarrier untill you destroy it!";
        upgradeYourShieldPowerForItToLast = "Upgrade your shield power for it to last longer";
        notBoughtBuyItFirstFromShop = "not bought! Buy it first from shop?";
        congratulations = "Congratulations!";
        gameCompleted = "Game Completed";
        gameCompleteInfo = "You have completed all the levels and unlocked the Freeplay mode!";
		// The reward amount of 15 coins is written into the text. The other three languages repeat
		// the same figure in their own versions of this line.
		coinRewardInfo = "You are rewarded with 15 Coins";
        newtank = "NEW TANK";
        removeAllAds = "REMOVE ALL ADVERTISEMENTS";
        restore = "RESTORE";
        combo = "COMBO";
        tapToShoot = "TAP TO SHOOT";
        shootTheParafoxersBeforeTheyLand = "Shoot the parafoxers before they land";
        platformHeight = "Platform Height";

        helicarrier = "Helicarrier";
        helicarriers = "Helicarriers";
        onlyNoAdsWillBeRestored = "Only 'No Ads' can be restored";

        // The in-game tutorial lines come last. They are the final fields that GetString exposes
        // through their own keys.
        healthInGameTutorial = "You Lose when Tank Health reaches Zero";
        spikesInGameTutorial = "Use Spikes to kill the foxes near the Hill";
        shieldInGameTutorial = "Use Shield to Protect Tank from Incoming Fire";
    }

	/// <summary>
	/// Public, but calling it on a device whose language is not Korean does nothing, because of the
	/// guard. Forcing Korean text therefore needs the guard removed or the fields set some other
	/// way.
	/// </summary>
	public void Korean () {
		// Application.systemLanguage reports the device's language. Only an exact Korean match
		// goes on to overwrite the English values.
		if (Application.systemLanguage != SystemLanguage.Korean)
			return;

		// Index 1 is the Korean title, so titleSprites needs at least two entries on a Korean
		// device.
		titleImg.sprite = titleSprites [1];

		tip = "팁";
		// Korean writes all 21 tip entries, so no English tip survives into the Korean list.
		Tips.instance.tipStrings [0] = "파라폭서들이 지상에 다다르기 전에 쏘아 떨어뜨리세요";
		Tips.instance.tipStrings [1] = "각 레벨에서 목표를 완료하여 다음 레벨로 올라가세요";
		Tips.instance.tipStrings [2] = "상점에서 탱크를 업그레이드하세요";
		Tips.instance.tipStrings [3] = "스파이크를 사용하여 진지에 기어오르는 파라폭서들을 막으세요.";
		Tips.instance.tipStrings [4] = "방패를 사용하여 포화로부터 탱크를 보호하세요";
		Tips.instance.tipStrings [5] = "탱크 진지의 높이를 높여서 더 오래 살아있게 하세요";
		Tips.instance.tipStrings [6] = "총 30레벨로 난이도가 증가하고 새로운 적이 등장합니다";
		Tips.instance.tipStrings [7] = "탱크를 업그레이드하여 화력을 강화하세요";
		Tips.instance.tipStrings [8] = "탱크를 업그레이드하여 최대 생명을 늘리세요";
		Tips.instance.tipStrings [9] = "게임이 새로 시작되면 생명이 자동으로 재충전됩니다";
		Tips.instance.tipStrings [10] = "한 게임당 스파이크나 방패를 최대 5개까지만 사용할 수 있습니다";
		Tips.instance.tipStrings [11] = "매 게임이 완료되면 점수에 따라 코인을 받습니다";
		Tips.instance.tipStrings [12] = "낙하산 대신 파라폭서를 맞히면 높은 점수를 받습니다";
		Tips.instance.tipStrings [13] = "폭탄을 맞히면 100 이상의 점수를 받습니다";
		Tips.instance.tipStrings [14] = "커리어 모드에서 모든 레벨을 완료하면 자유 모드의 잠금이 해제됩니다";
		Tips.instance.tipStrings [15] = "최고 점수를 온라인 리더보드에 올리고 친구들과 경쟁하세요";
		Tips.instance.tipStrings [16] = "레벨의 모든 목표가 화면의 왼쪽에 나타납니다";
		Tips.instance.tipStrings [17] = "탱크가 폭탄에 맞으면 생명이 50포인트 줄어듭니다";
		Tips.instance.tipStrings [18] = "상점에서 방패를 업그레이드하여 시간을 연장하세요";
		Tips.instance.tipStrings [19] = "탱크를 업그레이드하여 초당 더 많은 탄알을 발사하세요";
		Tips.instance.tipStrings [20] = "파라폭서들을 실수 없이 연속으로 맞춰 높은 콤보를 받으세요";

		level = "레벨";
		highscore = "최고 점수";
		coins = "코인";
		options = "설정";
		sound = "소리";
		rateUs = "평가하기";
		contactUs = "문의";
		objectives = "목표";
		freePlay = "자유 모드";
		paused = "일시 정지";
		gameOver = "게임 종료";
		levelUp = "레벨 업";
		tutorial = "자습서";
		spikes = "스파이크";
		shield = "방패";
		time = "시간";
		score = "점수";
		wave = "웨이브";
		parafoxers = "파라폭서";
		helicopters = "헬리콥터";
		spikesKill = "스파이크로 죽이기:";
		bombs = "폭탄";
		planes = "비행기";
		kill = "죽이기";
		surviveFor = "생존하기";
		seconds = "초";
		destroy = "파괴하기";
		parafoxersUsingSpikes = "스파이크에 걸린 파라폭서";
		reachTotalScoreOf = "총 점수:";
		planeBombs = "비행기 폭탄";
		plane = "비행기";
		planeBomb = "비행기 폭탄";
		bomb = "폭탄";
		continu = "계속";
		extralife = "추가 생명";
		// Unlike the English version, this message has no \n breaks, so wrapping falls to the text
		// component alone.
		reviveTankHealth = "계속하려면 탱크의 생명을 채워야 합니다. 광고를 보거나 코인을 쓰세요.";
		watchAd = "광고 보기";
		skip = "안 볼래요";
		newPowerupUnlocked = "새 아이템 잠금 해제";
		newUpgradeUnlocked = "상점에서 새 업그레이드 잠금 해제";
		newTankUnlocked = "상점에서 새 탱크 잠금 해제";
		tank = "탱크";
		tankUpgrade = "탱크 업그레이드";
		platform = "진지";
		newOpponentUnlocked = "새로운 적 등장";
		combatBomber = "전투 포병";
		buy = "구매";
		upgrade = "업그레이드";
		bonusCoins = "보너스 코인";
		useSpikesPowerupToDestroyTheParafoxersWhoTryClimbingUpToYourPlatform = "스파이크를 사용하여 진지에 기어오르는 파라폭서들을 잡으세요";
		useShieldToSafeguardYourTankFromIncomingFire = "방패를 사용하여 포화로부터 탱크를 보호하세요";
		buyYourselfANewTankWithHigherFirerateAndMoreHealth = "화력이 세고 내구도가 높은 새 탱크를 구매하세요";
		upgradeYourTankToIncreaseItsFirerateAndOverallHealth = "탱크를 업그레이드하여 화력과 내구도를 늘리세요";
		bewareOfTheseFighterJetsWhoWillTryToDestryYou = "폭탄을 떨어뜨리는 전투기를 조심하세요!";
		increaseTheHeightOfYourTankPlatform = "탱크 진지의 높이를 높이세요";
		previousUpgradeTierNotBoughtBuyItFirstFromShop = "이전 업그레이드 등급을 구입하지 않았습니다! 상점에서 구매하시겠습니까?";
		unlocksAtLevel = "레벨 잠금 해제:";
		fullyUpgraded = "업그레이드 완료";
		firerate = "화력 ";
		health = "내구도";
		youDontHaveEnoughCoins = "구매할 수 있는 코인이 충분하지 않습니다. 코인을 구매하고 다시 시도해보세요.";
		cancel = "취소";
		okay = "확인";
		noAdAvailable = "지금은 볼 수 있는 광고가 없습니다.\n나중에 다시 시도해보세요.";
		tankHealthIsRevived = "탱크 내구도가 채워졌습니다!\n계속 플레이 하세요...";
		contactingGooglePlaystore = "Google Play 스토어에 연결 중…";
		contactingITunesServer = "iTune 서버에 연결 중…";
		unableToConnect = "연결할 수 없습니다. 인터넷 연결을 확인해보십시오.";
		noads = "광고 제거";
		watchAdForFreeCoins = "광고를 보고 무료 코인을 얻으세요";
		restorePurchases = "구매 복원";
		inappPurchase = "위의 코인 팩을 구매하세요";
		milliSec = "(밀리 초)";
		ufo = "폭스 헬리캐리어";
		ufoInfo = "헬리캐리어를 파괴하지 않으면 파라폭서들이 계속 내려옵니다!";
		upgradeYourShieldPowerForItToLast = "방패를 업그레이드하면 더 오래 방어할 수 있습니다";
		notBoughtBuyItFirstFromShop = "미구매 아이템입니다! 상점에서 구매하시겠습니까?";
		congratulations = "축하합니다!";
		gameCompleted = "게임을 완료하셨습니다";
		gameCompleteInfo = "모든 레벨을 완료하고 자유 모드의 잠금을 해제했습니다!";
		coinRewardInfo = "15코인을 받았습니다";
		newtank = "새 탱크";
		removeAllAds = "광고 제거하기";
		restore = "복원";
		combo = "콤보";
		tapToShoot = "탭하여 쏘세요";
		shootTheParafoxersBeforeTheyLand = "땅에 내리기 전에 파라폭서들을 쏘세요";
		platformHeight = "진지 높이";
        
        // Both fields get the same Korean word, so lines built from either one read alike.
        helicarrier = "헬리캐리어";
        helicarriers = "헬리캐리어";
        onlyNoAdsWillBeRestored = "'광고 없음'만 복원 가능";
        
        // These three lines overwrite the English in-game tutorial text shown through GetString.
        healthInGameTutorial= "탱크 건강이 0에 도달하면 패배";
        spikesInGameTutorial = "언덕 근처의 여우를 죽이기 위해 스파이크 사용";
        shieldInGameTutorial = "들어오는 불에서 탱크를 보호하기 위해 방패를 사용하십시오.";

    }

    /// <summary>
    /// Accepts either SystemLanguage.Chinese or SystemLanguage.ChineseSimplified. Any other Chinese
    /// value, such as ChineseTraditional, fails both tests and keeps the English text.
    /// </summary>
    public void Chinese() {
        if (Application.systemLanguage != SystemLanguage.Chinese && Application.systemLanguage != SystemLanguage.ChineseSimplified)
            return;

        // Index 2 is the Chinese title, so titleSprites needs at least three entries here.
        titleImg.sprite = titleSprites [2];

        // Chinese also fills all 21 tip slots. Several tips carry a \n to split them over two
        // lines.
        tip = "帮助";
		Tips.instance.tipStrings [0] = "在狐狸伞兵着陆之前射击它们";
		Tips.instance.tipStrings [1] = "完成每个等级的目标，提升等级";
		Tips.instance.tipStrings [2] = "从商店升级您的坦克";
		Tips.instance.tipStrings [3] = "使用尖刺，阻止狐狸伞兵爬上平台";
		Tips.instance.tipStrings [4] = "使用防护罩，保护您的坦克，抵御外来火力";
		Tips.instance.tipStrings [5] = "升级您的坦克平台的高度，帮助您存活更久";
		Tips.instance.tipStrings [6] = "一共有30个等级，难度从低到高，而且对手各不相同";
		Tips.instance.tipStrings [7] = "升级坦克，以便提升您的射速";
		Tips.instance.tipStrings [8] = "升级坦克，以便提高您的健康能力";
		Tips.instance.tipStrings [9] = "您的健康值在每次游戏开始时自动补充！";
		Tips.instance.tipStrings [10] = "在一次游戏中，您可以使用最多5次尖刺/防护罩威力升级。";
		Tips.instance.tipStrings [11] = "完成每次游戏后，您将根据您的得分获得金币奖励";
		Tips.instance.tipStrings [12] = "如果您射中狐狸伞兵而不是降落伞，您将获得更高的分数";
		Tips.instance.tipStrings [13] = "射下炸弹，获得100分";
		// The embedded \n here and in tips 15 and 17 splits the longer Chinese tips. These breaks
		// are not in the English or Korean versions.
		Tips.instance.tipStrings [14] = "一旦您完成职业模式的所有等级 \n即可解锁自由游戏模式";
		Tips.instance.tipStrings [15] = "将您的高分在线发布到选手积分榜 \n并与您的朋友竞争";
		Tips.instance.tipStrings [16] = "该等级的所有目标都显示在屏幕的左侧";
		Tips.instance.tipStrings [17] = "击中您的坦克的炸弹可以 \n将您的健康值降低50个点";
		Tips.instance.tipStrings [18] = "从商店升级您的防护罩，以延长其使用时间";
		Tips.instance.tipStrings [19] = "升级您的坦克，以帮助您每秒射出更多子弹";
		Tips.instance.tipStrings [20] = "通过连续精准击中狐狸伞兵，获得更高连击";

        // Chinese labels follow the same field order as English, so a field missing here would be
        // easy to spot by comparing the two blocks.
        level = "等级";
        highscore = "高分";
        coins = "金币";
        options = "选项";
        sound = "声音";
        rateUs = "为我们评分";
        contactUs = "联系我们";
        objectives = "目标";
        freePlay = "免费试玩";
        paused = "已暂停";
        gameOver = "游戏结束";
        levelUp = "等级上升";
        tutorial = "教程";
        spikes = "尖刺";
        shield = "盾牌";
        time = "用时";
        score = "得分";
        wave = "波次";
        parafoxers = "狐狸伞兵";
        helicopters = "直升机";
        spikesKill = "尖刺击杀";
        bombs = "炸弹";
        planes = "飞机";
        kill = "击杀";
        surviveFor = "存活时间";
        seconds = "秒";
        destroy = "破坏";
        parafoxersUsingSpikes = "狐狸伞兵使用尖刺";
        reachTotalScoreOf = "达到总分为";
        planeBombs = "飞机炸弹";
        plane = "飞机";
        planeBomb = "飞机炸弹";
		bomb = "炸弹";
        continu = "继续";
        extralife = "额外生命值";
        reviveTankHealth = "让坦克复活。\n您可以观看一个广告或使用金币继续";
        watchAd = "观看广告";
        skip = "不，谢谢";
        newPowerupUnlocked = "新的威力升级已被解锁";
        newUpgradeUnlocked = "商店内新的升级已被解锁";
        newTankUnlocked = "商店内新坦克已被解锁";
        tank = "坦克";
        tankUpgrade = "坦克升级";
        platform = "平台";
        newOpponentUnlocked = "新对手已被解锁";
        combatBomber = "战斗轰炸机";
        buy = "购买";
        upgrade = "升级";
        // Even this short label carries a \n, so it always shows on two lines wherever it appears.
        bonusCoins = "奖励\n的金币";
        useSpikesPowerupToDestroyTheParafoxersWhoTryClimbingUpToYourPlatform = "使用尖刺威力升级来消灭\n试图爬上你的平台的狐狸伞兵";
        useShieldToSafeguardYourTankFromIncomingFire = "使用防护罩保护您的坦克，\n抵御外来火力";
        buyYourselfANewTankWithHigherFirerateAndMoreHealth = "为您购买一辆射速更高 \n而且更耐用的坦克";
        upgradeYourTankToIncreaseItsFirerateAndOverallHealth = "升级您的坦克，以提高 \n其射速和整体耐用性";
        bewareOfTheseFighterJetsWhoWillTryToDestryYou = "当心这些战斗机，\n它们将向您投放炸弹！";
        increaseTheHeightOfYourTankPlatform = "提升您的坦克平台的高度";
        previousUpgradeTierNotBoughtBuyItFirstFromShop = "之前的升级等级并未购买！\n先从商店购买它？";
        unlocksAtLevel = "解锁等级";
        fullyUpgraded = "已完全升级";
        firerate = "射速";
        health = "耐用性";
        youDontHaveEnoughCoins = "您没有足够的金币来购买。\n请购买金币，然后再试。";
        cancel = "取消";
        okay = "好的";
        noAdAvailable = "当前无广告可看。\n请稍后再试。";
        tankHealthIsRevived = "您的坦克健康值已被恢复！";
        contactingGooglePlaystore = "正在联系 Google Play 商店...";
        contactingITunesServer = "正在联系 iTunes 服务器...";
        unableToConnect = "无法连接。\n请检查您的网络连接。";
        noads = "无广告";
        watchAdForFreeCoins = "观看广告，获得免费金币";
        restorePurchases = "恢复您的购买";
        inappPurchase = "购买以上金币包";
        milliSec = "（毫秒）";
        ufo = "狐狸直升机";
        ufoInfo = "狐狸伞兵将不断从直升机掉落，\n直到您消灭它们！";
        upgradeYourShieldPowerForItToLast = "升级您的防护罩威力，\n以便让其更耐久。";
        notBoughtBuyItFirstFromShop = "未购买！\n先从商店购买它？";
        congratulations = "恭喜！";
        gameCompleted = "游戏完成";
        gameCompleteInfo = "您已成功完成了所有等级，\n并且解锁了自由游戏模式！";
        coinRewardInfo = "您得到15个金币的奖励";
        newtank = "新坦克";
        removeAllAds = "去除所有广告";
        restore = "恢复";
        combo = "连击";
        tapToShoot = "轻击射击";
        shootTheParafoxersBeforeTheyLand = "在狐狸着陆之前射击它们";
        platformHeight = "平台高度";

        // Both fields get the same text as ufo in this language.
        helicarrier = "狐狸直升机";
        helicarriers = "狐狸直升机";
        onlyNoAdsWillBeRestored = "只能恢复'无广告'";

        // These three lines overwrite the English in-game tutorial text, just as the other
        // languages do.
        healthInGameTutorial = "当坦克健康达到零时你会失去";
        spikesInGameTutorial = "使用尖刺杀死靠近山丘的狐狸";
        shieldInGameTutorial = "使用护盾来保护坦克免受入火";
    }

    /// <summary>
    /// Runs only when Application.systemLanguage is Russian. It is the last call in Start, but
    /// since the guards exclude one another, its position among the non-English methods does not
    /// matter.
    /// </summary>
    public void Russian() {
        if (Application.systemLanguage != SystemLanguage.Russian)
            return;

        // Index 3 is the highest index used, so titleSprites needs all four entries on a Russian
        // device.
        titleImg.sprite = titleSprites [3];

        // Russian writes all 21 tip entries as well, indices 0 to 20.
        tip = "ПОДСКАЗКА";
		Tips.instance.tipStrings [0] = "Уничтожьте Паралисов до того, как они приземлятся";
		Tips.instance.tipStrings [1] = "Выполняйте задания на каждом уровне и увеличивайте прогресс ";
		Tips.instance.tipStrings [2] = "Улучшите свой танк в магазине";
		Tips.instance.tipStrings [3] = "Используйте шипы, чтобы не дать Паралисам вскарабкаться на платформу";
		Tips.instance.tipStrings [4] = "Используйте щит, чтобы защитить свой танк от огня";
		Tips.instance.tipStrings [5] = "Изменение высоты платформы танка поможет вам дольше выживать";
		Tips.instance.tipStrings [6] = "Всего 30 уровней с нарастающей сложностью и меняющимися противникми";
		Tips.instance.tipStrings [7] = "Увеличьте скорострельность своего танка в магазине ";
		Tips.instance.tipStrings [8] = "Улучшите свое Здоровье, прокачав танк";
		Tips.instance.tipStrings [9] = "Ваше здоровье автоматически восстанавливается в начале каждой игры";
		Tips.instance.tipStrings [10] = "Вы можете использовать максимум 5 шипов/щитов во время одной игры";
		Tips.instance.tipStrings [11] = "По окончании игры вам начисляются монеты в зависимости от набранных баллов";
		Tips.instance.tipStrings [12] = "При попадании в Паралиса вместо парашюта вы получаете больше баллов ";
		Tips.instance.tipStrings [13] = "Получите +100 баллов за сбитую бомбу";
		Tips.instance.tipStrings [14] = "Разблокируйте режим Бесплатной игры после прохождения всех уровней в режиме Карьера";
		Tips.instance.tipStrings [15] = "Публикуйте свои достижения  в онлайн-рейтинге и соревнуйтесь со своими друзьями";
		Tips.instance.tipStrings [16] = "Все задания уровня доступны в левой части экрана ";
		Tips.instance.tipStrings [17] = "Попадание бомбы в танк уменьшает ваше здоровье на 50 очков ";
		Tips.instance.tipStrings [18] = "Улучшите свои щит в магазине, чтобы увеличить время его действия";
		Tips.instance.tipStrings [19] = "Улучшите ваш танк, чтобы выпускать больше выстрелов в секунду";
		Tips.instance.tipStrings [20] = "Получите большой комбо, непрерывно стреляя в Паралисов без промахов";

        // Russian labels are upper case like the English ones, and they tend to be longer, which
        // matters for any fixed-width UI they fill.
        level = "УРОВЕНЬ";
        highscore = "РЕКОРД";
        coins = "МОНЕТЫ";
        options = "ОПЦИИ";
        sound = "ЗВУК";
        rateUs = "ОЦЕНИТЕ НАС";
        contactUs = "ОБРАТНАЯ СВЯЗЬ";
        objectives = "ЗАДАНИЯ";
        freePlay = "БЕСПЛАТНАЯ ИГРА";
        paused = "ПАУЗА";
        gameOver = "КОНЕЦ ИГРЫ";
        levelUp = "НОВЫЙ УРОВЕНЬ";
        tutorial = "ПЕРИОД ОБУЧЕНИЯ";
        spikes = "ШИПЫ";
        shield = "ЩИТ";
        time = "ВРЕМЯ";
        score = "БАЛЛЫ";
        wave = "ВОЛНА";
        parafoxers = "ПАРАЛИСЫ";
        helicopters = "ВЕРТОЛЕТЫ";
        // Here spikesKill holds the same text as spikes, so the two fields cannot be told apart on
        // screen in Russian.
        spikesKill = "ШИПЫ";
        bombs = "БОМБЫ";
        planes = "САМОЛЕТЫ";
        kill = "УБИТЬ";
        surviveFor = "ВЫЖИТЬ ЗА";
        seconds = "СЕКУНД";
        destroy = "УНИЧТОЖИТЬ";
        parafoxersUsingSpikes = "ПАРАЛИСОВ С ПОМОЩЬЮ ШИПОВ";
        reachTotalScoreOf = "НАБРАТЬ ВСЕГО БАЛЛОВ:";
        planeBombs = "БОМБЫ ДЛЯ САМОЛЕТА";
        plane = "САМОЛЕТ";
        planeBomb = "БОМБА ДЛЯ САМОЛЕТА";
		bomb = "БОМБА";
        continu = "ПРОДОЛЖИТЬ";
        extralife = "ДОПОЛНИТЕЛЬНАЯ ЖИЗНЬ";
        // Like the English version, this message keeps a \n to split it over two lines.
        reviveTankHealth = "ДЛЯ ПРОДОЛЖЕНИЯ НЕОБХОДИМО ВОССТАНОВИТЬ ЗДОРОВЬЕ ТАНКА.\nВЫ МОЖЕТЕ ПОСМОТРЕТЬ РЕКЛАМУ ИЛИ ИСПОЛЬЗОВАТЬ МОНЕТЫ";
        watchAd = "РЕКЛАМУ";
        skip = "НЕТ, СПАСИБО";
        newPowerupUnlocked = "РАЗБЛОКИРОВАНА НОВАЯ СПОСОБНОСТЬ";
        newUpgradeUnlocked = "РАЗБЛОКИРОВАНО НОВОЕ УЛУЧШЕНИЕ В МАГАЗИНЕ ";
        newTankUnlocked = "РАЗБЛОКИРОВАН НОВЫЙ ТАНК В МАГАЗИНЕ";
        tank = "ТАНК";
        tankUpgrade = "УЛУЧШЕНИЕ ТАНКА";
        platform = "ПЛАТФОРМА";
        newOpponentUnlocked = "РАЗБЛОКИРОВАН НОВЫЙ ПРОТИВНИК";
        combatBomber = "СРАЗИТЬСЯ С БОМБАРДИРОВЩИКОМ";
        buy = "КУПИТЬ";
        upgrade = "УЛУЧШИТЬ";
        bonusCoins = "БОНУСНЫЕ МОНЕТЫ";
        useSpikesPowerupToDestroyTheParafoxersWhoTryClimbingUpToYourPlatform = "Используйте улучшение для шипов, чтобы уничтожить Паралисов, которые взбираются на вашу платформу";
        useShieldToSafeguardYourTankFromIncomingFire = "Используйте щит, чтобы защитить свой танк от огня";
        buyYourselfANewTankWithHigherFirerateAndMoreHealth = "Купите новый танк с увеличенной жизнью и высокой  скорострельностью ";
        upgradeYourTankToIncreaseItsFirerateAndOverallHealth = "Улучшите свой танк, чтобы увеличить его скорострельность и запас здоровья";
        bewareOfTheseFighterJetsWhoWillTryToDestryYou = "Остерегайтесь этих истребителей, которые сбрасывают бомбы на вас!";
        increaseTheHeightOfYourTankPlatform = "Увеличьте высоту платформы своего танка";
        previousUpgradeTierNotBoughtBuyItFirstFromShop = "Предыдушее обновление не было куплено! Купить его сначала?";
        unlocksAtLevel = "РАЗБЛОКИРОВАНО НА УРОВНЕ";
        fullyUpgraded = "ПОЛНОСТЬЮ УЛУЧШЕН";
        firerate = "СКОРОСТРЕЛЬНОСТЬ";
        health = "ЗДОРОВЬЕ";
        youDontHaveEnoughCoins = "У вас недостаточно монет для покупки.\nПоалуйста, приобретите несколько монет и попробуйте снова.";
        cancel = "ОТМЕНИТЬ";
        okay = "ХОРОШО";
        noAdAvailable = "В настоящее время нет доступной рекламы.\nПожалуйста, попробуйте позже.";
        tankHealthIsRevived = "Здоровье вашего танка восстановлено!\nВы можете продолжать играть…";
        contactingGooglePlaystore = "Подключение к Google PlayStore…";
        contactingITunesServer = "Подключение к серверу iTunes…";
        unableToConnect = "Ошибка соединения.\nПожалуйста, проверьте свое интернет-соединение.";
        noads = "БЕЗ РЕКЛАМЫ";
        watchAdForFreeCoins = "Смотрите рекламу и получайте бесплатные монеты";
        restorePurchases = "ВОССТАНОВИТЬ ПОКУПКА";
        inappPurchase = "КУПИТЕ ВЫШЕУКАЗАННЫЙ ПАКЕТ МОНЕТ";
        milliSec = "(mилисек)";
        ufo = "ГЕЛИКАРРИЕР ЛИСА";
        ufoInfo = "Паралисы будут продолжать выпрыгивать из геликарриера до тех пор, пока вы его не уничтожите!  ";
        upgradeYourShieldPowerForItToLast = "Улучшите свой щит, чтобы увеличить время его действия";
        notBoughtBuyItFirstFromShop = "не куплен! Купить в магазине?";
        congratulations = "ПОЗДРАВЛЯЕМ!";
        gameCompleted = "ИГРА ОКОНЧЕНА";
        gameCompleteInfo = "Вы прошли все уровни и разблокировали режим Бесплатной игры!";
		coinRewardInfo = "Вам начислено 15 монет";
        newtank = "НОВЫЙ ТАНК";
        removeAllAds = "УБРАТЬ ВСЮ РЕКЛАМУ";
        restore = "ВОССТАНОВИТЬ";
        combo = "КОМБО";
        tapToShoot = "НАЖМИТЕ, ЧТОБЫ СТРЕЛЯТЬ";
        shootTheParafoxersBeforeTheyLand = "СТРЕЛЯЕТЕ ПО ПАРАЛИСАМИ, ПРЕЖДЕ ЧЕМ ОНИ ПРИЗЕМЛЯТСЯ";
        platformHeight = "ВЫСОТА ПЛАТФОРМЫ";

        // Singular and plural get the same text here, as in Korean and Chinese.
        helicarrier = "ГЕЛИКАРРИЕР";
        helicarriers = "ГЕЛИКАРРИЕР";
        onlyNoAdsWillBeRestored = "ТОЛЬКО «НЕТ РЕКЛАМЫ» МОЖНО ВОССТАНОВИТЬ";

        // These three lines close the Russian set. Any field not assigned in this method keeps the
        // English value written earlier.
        healthInGameTutorial = "ВЫ ТЕРЯЕТЕ, КОГДА ЗДОРОВЬЕ В ЦИКЛЕ ДОСТИГАЕТ НУЛЯ";
        spikesInGameTutorial = "ИСПОЛЬЗУЙТЕ ШИПЫ, ЧТОБЫ УБИТЬ ЛИСИЦ ВОЗЛЕ ХОЛМА";
        shieldInGameTutorial = "ИСПОЛЬЗУЙТЕ ЩИТ ДЛЯ ЗАЩИТЫ БАКА ОТ ВХОДЯЩЕГО ОГНЯ";
    }

}
