using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GameManager : MonoBehaviour
{
    public static GameManager instance { get; set; }

    public GameObject uiPanel;
    public Text       txtSouls;             //Text show so linh da an duoc trong luot choi
    public Text       txtBest;              //Text so linh best

    public GameObject gameoverPanel;
    public Text       txtScore_gameover;
    public Text       txtBest_gameover;

    public GameObject pausePanel;


    public Animator aniCoinFlash;

    public int score;

    public float lengDelta; // khoang cach luon can bang giua 2 vat can

    float[] vatcanleng;     // Vi tri vat can gan nhat
    public float    distanceToSpawn;    // Khoang cach tu nguoi choi
    float           lastSpawnPos;       // Noi cuoi cung spawn

    public bool isGameover;
    bool applyGameover;
    float dieTimer;
    float dieDelay = 1f;

    public bool isGameComplete;

    public int currentLevel;

    public SpriteRenderer sptrBG;

    public Transform playerPos;  //Lay vi tri cua hero de tinh vat can gan hero nhat
    GameObject[] vatcanPrefab;   //Luu lai cac prefab vat can
    int vatcanIndex;             //0->ha hguwor, 1->co gac xuong, 2->co re ra
                                 // Khi play game se chon pre fab de hien thi
    private void Awake()
    {
        instance = this;
    }

    // Start is called before the first frame update
    void Start()
    {
        // Layer 10 collides with no layer among 0 and 8 to 11.
        Physics2D.IgnoreLayerCollision(8, 8);   // khong the va cham voi no

        Physics2D.IgnoreLayerCollision(10, 0);
        Physics2D.IgnoreLayerCollision(10, 8);
        Physics2D.IgnoreLayerCollision(10, 9);
        Physics2D.IgnoreLayerCollision(10, 10);
        Physics2D.IgnoreLayerCollision(10, 11);

        lastSpawnPos = 0;

        txtSouls.text = "0";


        txtBest.text = "Best: " + PlayerPrefs.GetInt("best").ToString();

        vatcanIndex = 0;
        ApplyLevel();

        tinhLengVatCan();
    }

    void FixedUpdate()
    {
        taoVatCan();
        activeGameOver();
    }


    

    //So sanh xem level nao
    void ApplyLevel()
    {
        currentLevel = 1;

        //Background
        int _indexBG = Random.Range(0, LevelManager.instance.myLevelList[currentLevel - 1].sprBG.Length);
        sptrBG.sprite = LevelManager.instance.myLevelList[currentLevel - 1].sprBG[_indexBG];

        //Get Obstacle prefab
        vatcanPrefab = LevelManager.instance.myLevelList[currentLevel - 1].obstaclePrefab;
    }

    /// <summary>
    /// Keeps spawning while the last obstacle's far edge is less than distanceToSpawn ahead of the
    /// hero.
    /// </summary>
    void taoVatCan()
    {
        float _temp = lastSpawnPos - playerPos.position.x;
        if (_temp < distanceToSpawn)
        {
            // Obstacles sit end to end with a gap of lengDelta. Example: last edge 10, gap 2,
            // width 4 gives center 14 and a new edge of 16.
            float _newPos = lastSpawnPos
                + lengDelta
                + vatcanleng[vatcanIndex] / 2;

            Vector3 _posSpawn = new Vector3(_newPos, 0, 0);

            GameObject _obstacle = Instantiate(vatcanPrefab[vatcanIndex], _posSpawn, Quaternion.identity);
            _obstacle.transform.parent = transform;

            lastSpawnPos = _newPos + vatcanleng[vatcanIndex] / 2;

            // Upper bound is exclusive, so index 0 is only used for the first spawn.
            vatcanIndex = Random.Range(1, vatcanPrefab.Length); //0 in here is stone's level, no created because it's unable to show out
        }
    }

    /// <summary>
    /// Widths come from each prefab's first child sprite bounds, so every obstacle prefab needs a
    /// SpriteRenderer on child 0.
    /// </summary>
    void tinhLengVatCan()
    {
        vatcanleng = new float[vatcanPrefab.Length]; // luu tru lengvcanleng 0->ha hguwor, 1->co gac xuong, 2->co re ra




        for (int i = 0; i < vatcanPrefab.Length; i++)
        {
            vatcanleng[i] = vatcanPrefab[i].transform.GetChild(0).GetComponent<SpriteRenderer>().bounds.size.x;
        }
    }



    public void resetGame()
    {
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
    }

    public void addSouls()
    {
        SoundManager.instance.soundNewRecord();
        aniCoinFlash.Play("flash");
        this.score++;
        txtSouls.text = score.ToString();
    }

    /// <summary>
    /// Waits dieDelay seconds after isGameover is set; applyGameover makes gameOver run only once.
    /// </summary>
    void activeGameOver()
    {
        if (!isGameover || applyGameover)
            return;

        dieTimer += Time.deltaTime;
        if (dieTimer >= dieDelay)
        {
            applyGameover = true;
            gameOver();
        }
    }

    void gameOver()
    {
        GameObject.Find("SoundManager").transform.GetChild(0).GetComponent<AudioSource>().Stop();
        SoundManager.instance.soundGameover();

        uiPanel.SetActive(false);
        gameoverPanel.SetActive(true);
        txtScore_gameover.text = score.ToString();
        // The old best is shown before it is updated, so a new record shows the earlier best here.
        txtBest_gameover.text = PlayerPrefs.GetInt("best").ToString();

        // Only a strictly higher score saves a new best and opens the leaderboard entry.
        if (PlayerPrefs.GetInt("best") < score)
        {
            PlayerPrefs.SetInt("best", score);       
            Submit_Leaderboard.instance.Panel_Input.SetActive(true);
        }

        Camera.main.GetComponent<GoogleMobileAdsDemoScript>().doPopupShow();
    }

    public void gameComplete()
    {
        GameObject.Find("SoundManager").transform.GetChild(0).GetComponent<AudioSource>().Stop();
        SoundManager.instance.soundVictory();
        uiPanel.SetActive(false);
        this.isGameComplete = true;
        PlayerControl.instance.myAni.Play("idle");
        PlayerControl.instance.myAni.SetFloat("V", 0);
    }
    public void pauseGame()
    {
        Time.timeScale = 0;
        uiPanel.SetActive(false);
        pausePanel.SetActive(true);

    }

    public void resumeGame()
    {
        Time.timeScale = 1;
        uiPanel.SetActive(true);
        pausePanel.SetActive(false);
    }
}
