/*
 * Singleton component that tracks the player's death and a timer for free-mode ads. Start
 * subscribes to the player's Health death event, which logs the death source and shows the "lose"
 * display. In the "game" scene, Update moves the lastFreeModeAds timestamp forward once 150
 * seconds have passed since the last stamp and the player has taken no damage for 10 seconds. In
 * mission mode, freeModeOnly turns this check off.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class AdsControl : MonoBehaviour
{
    [Header("Использовать рекламу с условием по последнему урону")]
    [SerializeField]
    private bool useLastDamageAds = true;

    [SerializeField]
    private bool freeModeOnly = true;

    [Header("Использовать рекламу 'Каждый K проигрыш (но, если уровень длится дольше N секунд - показ по окончанию, независимо от этой схемы)'")]
    [SerializeField]
    private bool everyNLose = true;

    [SerializeField]
    private int requiredKLoseCount = 2;

    [SerializeField]
    private float secondsN = 180;

    private int countPauses = 0;
    private int countUpgrades = 0;

    /// <summary>
    /// Stored in PlayerPrefs, so the count persists between sessions; it reads 0 when the key has
    /// never been set.
    /// </summary>
    private int CountWinLose { get { return PlayerPrefs.GetInt("countWinLose"); } set { PlayerPrefs.SetInt("countWinLose", value); } }

    #region Singletone
    private static AdsControl _instance;

    /// <summary>
    /// Lazy lookup: uses an AdsControl already in the scene, or else creates a new GameObject
    /// carrying one.
    /// </summary>
    public static AdsControl Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<AdsControl>();

                if (_instance == null)
                {
                    _instance = new GameObject("AdsControl", typeof(AdsControl)).GetComponent<AdsControl>();
                }
            }

            return _instance;
        }
    }
    #endregion

    private float startUnscaledTime;
    public static float lastFreeModeAds = 0;

    /// <summary>
    /// The first instance claims the singleton, and later duplicates deactivate their own
    /// GameObject. Every Awake still resets the static timestamp.
    /// </summary>
    void Awake()
    {
        if (_instance == null)
        {
            _instance = this;
        }
        else if (_instance != this)
        {
            gameObject.SetActive(false);
        }
        lastFreeModeAds = Time.realtimeSinceStartup;
    }

    private Health playerHealth;

    private void Start()
    {
        startUnscaledTime = Time.unscaledTime;
        // Requires Player.Instance and its Health ability to exist by Start.
        playerHealth = Player.Instance.GetAbility<Health>();
        playerHealth.Death += OnPlayerDeath;
    }

    public void Update()
    {
        if (useLastDamageAds)
        {
            if (SceneManager.GetActiveScene().name.Equals("game"))
            {
                // Turns the check off for good for this component, not just for this frame.
                if (freeModeOnly && MissionManager.Instance != null && MissionManager.Instance.missionMode)
                {
                    useLastDamageAds = false;
                    return;
                }
                // Example: lastFreeModeAds 100, now 260, lastDamage 245; 250 < 260 and 255 < 260,
                // so the stamp becomes 260.
                if (lastFreeModeAds + 150 < Time.realtimeSinceStartup && playerHealth.lastDamage + 10 < Time.realtimeSinceStartup)
                {
                    lastFreeModeAds = Time.realtimeSinceStartup;
                }
            }
        }
    }

    private void OnPlayerDeath(Health health, string source)
    {
        LANRIDORFlurry.Instance.pSetEventKeyVal("Death", source);
        GBNHZshow.Instance.Show("lose");
    }
}
