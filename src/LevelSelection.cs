/*
 * Runs the level-select screen. On start it makes sure at least level 1 is unlocked, hides the
 * first child of each unlocked level's button, and resets the chosen level to 1. LoadLevel takes a
 * button's level name, stores its number in PlayerPrefs and loads that scene, but only if the
 * level is unlocked.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class LevelSelection : MonoBehaviour
{

    public GameObject[] Levels;
    public Button[] levelButton;

    public GameObject loading;

    public int pageNo;

    int unlockLevelNum;
    public int levelNum = 1;

    public AudioClip click;




    void Start()
    {
        // A value of 0 means nothing has been saved yet, so level 1 is stored as unlocked.
        if (PlayerPrefs.GetInt("UnlockedLevel") == 0)
        {
            PlayerPrefs.SetInt("UnlockedLevel", 1);
            unlockLevelNum = PlayerPrefs.GetInt("UnlockedLevel");
        }
        else
        {
            unlockLevelNum = PlayerPrefs.GetInt("UnlockedLevel");
        }

        pageNo = 1;
        levelNum = 1;
        unlockLevels(unlockLevelNum);
        setLevelDefault();

    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Maps a hit on button index i to level i + 1. It has no caller in this class.
    /// </summary>
    void buttonUpFunction(RaycastHit mhit)
    {
        for (int i = 0; i < levelButton.Length; i++)
        {

            if (mhit.collider.gameObject == levelButton[i].gameObject)
            {
                setLevelDefault();
                levelNum = i + 1;
                PlayerPrefs.SetInt("Level", levelNum);
                nextButtonFunction();
            }
        }
    }



    void nextButtonFunction()
    {

        Debug.Log("unlocked Level No = " + unlockLevelNum + " LevelNum = " + levelNum);
        // A locked level does nothing. In that case, the Level that was just written to
        // PlayerPrefs stays set.
        if (unlockLevelNum >= levelNum)
        {


            loading.SetActive(true);
            Application.LoadLevel("Level" + levelNum);


        }
        else
        {

            return;

        }
    }


    /// <summary>
    /// Stops at whichever is smaller, the unlocked count or the number of buttons, so a large
    /// UnlockedLevel does not index past the array.
    /// </summary>
    void unlockLevels(int num)
    {
        for (int i = 0; i < num && i < levelButton.Length; i++)
        {
            levelButton[i].transform.GetChild(0).gameObject.SetActive(false);
        }
    }

    void setLevelDefault()
    {
        // Called before each selection, so Level is reset to 1 before the chosen number replaces
        // it.
        PlayerPrefs.SetInt("Level", 1);
        for (int i = 0; i < levelButton.Length; i++)
        {
            levelButton[i].transform.localScale = Vector3.one;
        }
    }

    public void LoadLevel(string levelName)
    {
        ClickFun();
        setLevelDefault();
        Debug.Log("Level name" + levelName);

        string levelNumString;
        // Takes the last two characters when the name is longer than six, otherwise the last one.
        // For example, "Level12" becomes 12 and "Level5" becomes 5. int.Parse throws if those
        // characters are not digits.
        if (levelName.Length > 6)
        {
            levelNumString = "" + levelName[levelName.Length - 2] + levelName[levelName.Length - 1];
        }
        else
        {
            levelNumString = "" + levelName[levelName.Length - 1];
        }
        levelNum = int.Parse(levelNumString);
        Debug.Log("Level Number " + levelNum + " is Clicked ");

        PlayerPrefs.SetInt("Level", levelNum);

        nextButtonFunction();

    }

    public void BackButton()
    {
        ClickFun();
        SceneManager.LoadScene("MainMenu");
    }

    void ClickFun()
    {
        AudioSource.PlayClipAtPoint(click, transform.position);
    }
}
