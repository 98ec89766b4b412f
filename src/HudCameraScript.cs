/*
 * Runs the in-level timer and the HUD. Awake applies the saved quality setting. Start reads the
 * level's time limit and enables the skip button. Each frame, gameCalculation counts the time
 * down, updates the remaining fraction and the earning tier, and decides the result. That result
 * is written to the PlayerPrefs keys Earning, Time and GameOver, and then the "Game Over" scene
 * loads. A level completes when another script sets endPosition. gameOver, set outside this class,
 * means a crash. Pause, resume, restart, skip and menu handlers are meant for UI buttons.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class HudCameraScript : MonoBehaviour
{

    public Text timeText;
    public GameObject pauseMenu;
    public GameObject Vehicle;
    public GameObject loading;

    [HideInInspector]
    public float levelTime;
    public bool isPause;
    public bool gameOver;
    public bool startposition;
    public bool endPosition;
    bool isSirenOn = false;
    public float mytime;
    public float timeBarValue;
    public float totalTime;
    public int earning;
    public GameObject skipbtn;
    public AudioClip click;
    void Awake()
    {

        // Only the saved values 0, 1 and 2 change the quality level. Any other value keeps the
        // project's current quality.
        if (PlayerPrefs.GetInt("Settings") == 0)
        {
            QualitySettings.SetQualityLevel(0);
        }
        if (PlayerPrefs.GetInt("Settings") == 1)
        {
            QualitySettings.SetQualityLevel(1);
        }
        if (PlayerPrefs.GetInt("Settings") == 2)
        {
            QualitySettings.SetQualityLevel(2);
        }
    }

    // Use this for initialization
    void Start()
    {
        // Resets the time scale, because pauseFunction leaves it almost at zero and a scene can be
        // left from the pause menu.
        Time.timeScale = 1;
        if (PlayerPrefs.GetInt("Level") < 20)
        {
            skipbtn.SetActive(true);
        }
        else
        {
            skipbtn.SetActive(false);
        }

        setLevelValues();
        // totalTime keeps the starting limit, so timeBarValue can be worked out as the fraction of
        // time left. For a level number outside 0 to 20, the limit is whatever mytime already
        // held.
        totalTime = mytime;
        timeBarValue = 1;
        startposition = true;

    }

    // Update is called once per frame
    void Update()
    {
        gameCalculation();
        // The custom format rounds to a whole number and treats the colon as a literal character.
        // For example, 125.4 is shown as "01:25".
        timeText.text = mytime.ToString("00:00");
    }

    public void gameCalculation()
    {
        // The clock runs only while the level is not paused and startposition is set, which
        // happens in Start.
        if (!isPause && startposition)
        {
            mytime = mytime - Time.deltaTime;
            if (!gameOver)
            {
                // For example, with totalTime 200, mytime 100 and deltaTime 0.02, the result is
                // 99.98 / 200, which is about 0.4999.
                timeBarValue = (mytime - (Time.deltaTime)) / totalTime;
            }
        }

        // endPosition is set by MudController. Earning keeps the tier set by earlier frames, and
        // Time stores the seconds left with the fraction cut off.
        if (startposition && endPosition && !gameOver)
        {
            PlayerPrefs.SetInt("Earning", earning);
            PlayerPrefs.SetInt("Time", (int)mytime);
            PlayerPrefs.SetString("GameOver", "LevelComplete");
            Application.LoadLevel("Game Over");
        }
        // This check comes after the completion check. If both fire in the same call, the later
        // SetString replaces the result with "TimeUp".
        if (timeBarValue <= 0)
        {
            gameOver = true;
            PlayerPrefs.SetInt("Earning", 0);
            PlayerPrefs.SetInt("Time", 0);
            PlayerPrefs.SetString("GameOver", "TimeUp");
            Application.LoadLevel("Game Over");

        }
        else if (gameOver)
        {

            PlayerPrefs.SetInt("Earning", 0);
            PlayerPrefs.SetInt("Time", 0);
            PlayerPrefs.SetString("GameOver", "Crash");
            Application.LoadLevel("Game Over");
        }
        // The bands overlap at their edges, and the later test wins. For example, 0.5 gives 120
        // and 0.3 gives 90. Above 0.9, earning keeps its earlier value.
        if (timeBarValue <= 0.9f && timeBarValue >= 0.5f)
        {
            earning = 150;
        }
        if (timeBarValue <= 0.5f && timeBarValue >= 0.3f)
        {
            earning = 120;
        }

        if (timeBarValue <= 0.3f && timeBarValue >= 0.000f)
        {
            earning = 90;
        }
    }

    public void pauseFunction()
    {
        ClickFun();
        // A tiny scale rather than zero. The isPause flag is what actually stops the countdown.
        Time.timeScale = 0.000001f;
        isPause = true;
        pauseMenu.SetActive(true);


    }
    void setLevelValues()
    {

        // Each case sets the limit in seconds for that level number.
        switch (PlayerPrefs.GetInt("Level"))
        {

            case 0:
                mytime = 160;
                break;

            case 1:
                mytime = 200;
                break;

            case 2:
                mytime = 200;
                break;

            case 3:
                mytime = 200;
                break;

            case 4:
                mytime = 160;
                break;

            case 5:
                mytime = 170;
                break;

            case 6:
                mytime = 170;
                break;

            case 7:
                mytime = 200;
                break;
            case 8:
                mytime = 200;
                break;
            case 9:
                mytime = 110;
                break;
            case 10:
                mytime = 230;
                break;
            case 11:
                mytime = 210;
                break;

            case 12:
                mytime = 250;
                break;

            case 13:
                mytime = 240;
                break;

            case 14:
                mytime = 270;
                break;

            case 15:
                mytime = 260;
                break;

            case 16:
                mytime = 290;
                break;

            case 17:
                mytime = 260;
                break;

            case 18:
                mytime = 310;
                break;

            case 19:
                mytime = 260;
                break;

            case 20:

                mytime = 340;
                break;

        }
    }

    public void HelpFun()
    {
    }
    public void MenuFun()
    {
        ClickFun();
        loading.SetActive(true);
        SceneManager.LoadScene("MainMenu");
    }

    public void RestartFun()
    {
        ClickFun();
        Time.timeScale = 1f;
        loading.SetActive(true);
        if (PlayerPrefs.GetInt("Purchasing") == 1)
        {
            Application.LoadLevel("Level" + PlayerPrefs.GetInt("Level"));
        }
        else
        {
            StartCoroutine(waitforLevelLoad());
        }

    }

    public void ResumeFun()
    {
        ClickFun();
        Time.timeScale = 1;
        isPause = false;
        pauseMenu.SetActive(false);


    }

    public void LevelSkip()
    {
        ClickFun();
        AdsHandler.Instance.ShowRewardedAd();
        PlayerPrefs.SetInt("Earning", 0);
        PlayerPrefs.SetInt("Time", 0);
        PlayerPrefs.SetString("GameOver", "LevelSkipped");
        SceneManager.LoadScene("Game Over");
    }
    IEnumerator waitforLevelLoad()
    {
        yield return new WaitForSeconds(2f);
        AdsHandler.Instance.LoadAd();
        Application.LoadLevel("Level" + PlayerPrefs.GetInt("Level"));
        StopCoroutine(waitforLevelLoad());


    }

    void ClickFun()
    {
        AudioSource.PlayClipAtPoint(click, transform.position);
    }
}
