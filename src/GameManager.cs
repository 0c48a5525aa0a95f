/*
 * Holds run-time game state in one lazily created object that is not a MonoBehaviour, so it stays
 * in memory across scene loads but not across launches. Screens write to it and later scenes read
 * it: gun selection sets GunSelected, level selection sets currentLevel and isMode2, and the main
 * menu reads and clears IsFirstTime. It also writes the remove-ads flag and starts a looping scale
 * tween.
 */
using UnityEngine;

public class GameManager 
{
    private static GameManager instance;

    // ------------ ----------- ----------
    public int GunSelected;
    public int LevelThreshold =100 ;
    public int PlayerHealth = 150;
    public bool isGameStart; 
    public bool isMode2;
    public bool isAttackPos = true;
    public int NoPassenger = 2;
    public float FuelValue = 250;
    public float WheelValue = 250;
    public float EnginValue = 250;
    public float ConstValue = 25;
    /// <summary>
    /// Starts at 2, so before any level is picked the level screen's even check passes and the gun
    /// screen's multiple-of-3 check fails.
    /// </summary>
    public int currentLevel = 2;
    public int selectedTrack = 1;
    public int selectedMode = 2;
    public int pessngertobeactive = 1;
	public int selectedCar = 1;

    public GameObject player;
    public int NumOfEnemiesHit;
    public int currentCamera;
    public Camera camera;
    public float steerAngle;
    public int timerTime;
    public int Money;
    public int mainMenuAdsCounter;
    public int finalSceneAdsCounter;
    public int numBoxes = 0;
    public int SelSceneAdsCounter;
    public int numoflevel;
    public bool isNextLevelLoaded = false;
    public bool IsFirstTimeADMob;
    public bool isTheifCaught = false;
    public bool ChangeVelocity;
    public bool isReqProduct;
    public bool levelwin = false;
    public int speedcar;
    public int chartboostCounter;
    public bool isChartBoostEnable;
    public int score = 0;
    GameObject gameSound;

    public float levelprogress = 0f;
    public float Assinglevelprogress = 0f;
	public int addCounter;
	public  bool restoreButtonClicked = false;

    public bool pauseStatus = false;
    public bool gameoverStatus = false;
    public bool startTimer = false;
    public bool countingStatus = false;
    public bool gameoverhitground = false;
    public int seconSceneAdsCounter;
    public int firstSceneAdsCounter;
    public int numofpessenger;
    public bool taskcomplete;
    public bool ispessangerloaded;
    public bool leveltrue;
    public bool pessengertrue = false;
    public bool left = false;
    public GameObject pessnger;
    public GameObject tutroil;
    public GameObject whitespot;
    public GameObject redspot;
    public GameObject pessngerinto;
    public int numofwhite = 1;
    public bool right = false;
    /// <summary>
    /// True only until the first main menu Start in a run; later visits show the rating prompt.
    /// </summary>
    public bool IsFirstTime = true;
    public bool helpEnable = true;
    public int taximodel = 1;
    public int Fuelrunning = 250;
    public bool isbreakenable = true;
    public int controlls = 1;
    public int MapChange = 1;
    public int dropdown = 1;
    public int Texturenum = 2;
    // ---------- ---------- --------- ---------------

    private GameManager()
    {
    }

    /// <summary>
    /// Created on first access; the private constructor leaves this property as the only way to get
    /// an instance.
    /// </summary>
    public static GameManager Instance
    {
        get {
            if (instance == null) 
			{
                instance = new GameManager();
            }

            return instance;
        }
    }

    public  void remove_ads()
    {

        // Writes the same key that MainMenuScript and SelectionScript read to skip their ads.
        PlayerPrefsX.SetBool(AppConstants.REMOVE_ADS, true);

    }

    // --------- Zoom In Zoom Out Method ------- //
    public void ZoomInOutModifier(GameObject pGameObject , float pTime , float pScaleValueX , float pScaleValueY , float pScaleValueZ)
    {
        // Scales toward the given values over pTime seconds and ping-pongs back, repeating until
        // the tween is stopped.
        iTween.ScaleTo(pGameObject, iTween.Hash("x", pScaleValueX, "y", pScaleValueY, "z", pScaleValueZ, "time", pTime, "loopType", iTween.LoopType.pingPong));
    }


}
