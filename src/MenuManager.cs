/*
 * Runs the menu scene. On Start it chooses the main or level panel from the "param_level" pref
 * left by GameManager, loads saved progress, and marks each level button as locked, next or
 * finished with its best stars. LoadLevel stores the chosen level and loads the game scene only if
 * that level is unlocked. Panels are hidden by moving them off-screen rather than deactivating
 * them.
 */
using UnityEngine;
using UnityEngine.UI;

public class MenuManager : MonoBehaviour
{   
    public RectTransform MainMenu, LevelMenu;
    public Sprite blocked;
    public Sprite[] star;
    /// <summary>
    /// Each button needs children named "Image" and "Text". star needs five sprites: entries 0..3
    /// for star counts and entry 4 for a locked level.
    /// </summary>
    public GameObject[] lvlButton;
    public GameObject textLoading;

    /// <summary>
    /// LevelMax is never loaded from PlayerPrefs, so its value comes from the inspector and caps
    /// the playable levels.
    /// </summary>
    public PlayerData playerInfo;

        [System.Serializable]
        public struct PlayerData
        {
            public int LevelCurrent;
            public int LevelEnded;
            public int LevelMax;
            public int Score;
        }

        void Start()
        {
            HidePanel(LevelMenu);
            
            // The flag is reset once it has been read, so the next visit to the menu opens the
            // main panel.
            if (PlayerPrefs.HasKey("param_level") && PlayerPrefs.GetInt("param_level") == 1) {
                ShowPanel(LevelMenu);
                HidePanel(MainMenu);
                PlayerPrefs.SetInt("param_level", 0);
            }

            LoadPlayerData();
            UpdateStars(lvlButton.Length);
        }
        
        void LoadPlayerData()
        {
            if (PlayerPrefs.HasKey("LevelCurrent"))
            {
                playerInfo.LevelCurrent = PlayerPrefs.GetInt("LevelCurrent");
            }
            if (PlayerPrefs.HasKey("LevelEnded"))
            {
                playerInfo.LevelEnded = PlayerPrefs.GetInt("LevelEnded");                
            }
            if (PlayerPrefs.HasKey("Score"))
            {
                playerInfo.Score = PlayerPrefs.GetInt("Score");
            }
        }
        void SavePlayerData()
        {
            PlayerPrefs.SetInt("LevelCurrent", playerInfo.LevelCurrent);
            PlayerPrefs.SetInt("LevelEnded", playerInfo.LevelEnded);
            PlayerPrefs.SetInt("Score", playerInfo.Score);
            PlayerPrefs.Save();
        }

        #region PANEL CONTROL
        public void ShowPanel(RectTransform panelRect)
        {
            panelRect.anchoredPosition = Vector2.zero;
        }
        public void HidePanel(RectTransform panelRect)
        {
            // The panel stays active and merely moves 10000 units aside, out of view.
            panelRect.anchoredPosition = new Vector2(10000, 0);
        }
        #endregion

        public void LoadLevel(int levelID)
        {
            // For example, with LevelEnded 2 and LevelMax 5, levels up to 3 load and level 4 is
            // silently refused.
            if (levelID <= playerInfo.LevelEnded + 1 && levelID <= playerInfo.LevelMax)
            {
                playerInfo.LevelCurrent = levelID;
                SavePlayerData();

                
                textLoading.GetComponent<Text>().enabled = true;
                Debug.Log("Level " + levelID.ToString() + " loaded");
                Application.LoadLevel("game");
                
            }
        }
           
         void UpdateStars(int n)
        {
            int stars;
            string key;
            for (int i = 0; i < n; i++)
            {
                // Button i stands for level i + 1. With LevelEnded 2, buttons 0 and 1 show the
                // saved stars of levels 1 and 2, button 2 is the next level with zero stars, and
                // buttons 3 and up are locked.
                if (i > playerInfo.LevelEnded || i < 0 || playerInfo.LevelMax <= i)
                {                    
                    lvlButton[i].transform.FindChild("Image").GetComponent<Image>().sprite = star[4];
                    lvlButton[i].transform.FindChild("Text").GetComponent<Text>().enabled = false;
                    lvlButton[i].GetComponent<Image>().sprite = blocked;                   
                }
                else if (i == playerInfo.LevelEnded)
                {                    
                    lvlButton[i].transform.FindChild("Image").GetComponent<Image>().sprite = star[0];
                }
                else
                {
                    stars = 0;
                    key = "lvl" + (i+1).ToString();
                    if (PlayerPrefs.HasKey(key))
                    {
                        stars = PlayerPrefs.GetInt(key);
                    }
                    // A saved count outside 0..3 leaves the button's sprite unchanged.
                    if (stars >= 0 && stars < 4)
                    {
                        lvlButton[i].transform.FindChild("Image").GetComponent<Image>().sprite = star[stars];
                    }
                }
            }  
        }
    }
